using System;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Helpers shared by the views: spending and awarding currency, tips and prompts, icon and name
/// lookups, button wiring, tweens and fly effects.
/// </summary>
public class ViewTools
{
    #region Currency and rewards

    /// <summary>
    /// Adds num of type (a negative num spends). callBack gets whether it went through: spending
    /// more than the player has fails. id names the role for CurrencyType.Role.
    /// </summary>
    public static void DoConsumption(int num, CurrencyType type, Action<bool> callBack = null, int id = 0)
    {
        bool enough = IsenoughConsumption(type, num, id);
        if (enough)
        {
            GameDataModule gameData = ZModuleManager.GetGameDataModule();
            switch (type)
            {
                case CurrencyType.star:
                    gameData.SetStarCount(gameData.StarCount + num);
                    break;
                case CurrencyType.Diamonds:
                    gameData.ChangeDiamond(num);
                    break;
                case CurrencyType.Role:
                    ZModuleManager.GetRoleDataModule().GetRoleAsID(id).DoUnlock_Role();
                    break;
            }
        }
        if (callBack != null)
        {
            callBack(enough);
        }
    }

    /// <summary>
    /// Whether the player has enough of type to add num (a negative num spends).
    /// </summary>
    public static bool IsenoughConsumption(CurrencyType type, int num, int id)
    {
        switch (type)
        {
            case CurrencyType.star:
                return ZModuleManager.GetGameDataModule().StarCount + num >= 0;
            case CurrencyType.Diamonds:
                return ZModuleManager.GetGameDataModule().GetDiamond() + num >= 0;
        }
        return true;
    }

    /// <summary>
    /// Gives num of award type; id names the role for role pieces.
    /// </summary>
    public static void DoAward(AwardType type, int num, int id = 0)
    {
        switch (type)
        {
            case AwardType.Star:
                DoConsumption(num, CurrencyType.star);
                break;
            case AwardType.Diamonds:
                DoConsumption(num, CurrencyType.Diamonds);
                break;
            case AwardType.Rolepiece:
                ZModuleManager.GetRoleDataModule().GetRoleAsID(id).AddPiece(num);
                break;
        }
    }

    /// <summary>
    /// Keeps box boxID as a won box in the first free slot of the chest column (none when full).
    /// </summary>
    public static void SaveBoxData(int boxID)
    {
        BoxDataModule boxes = ZModuleManager.GetGameDataModule().BoxDM;
        BoxDataInfo slot = Array.Find(boxes.boxColumnDatas, b => !b.isExist);
        if (slot != null)
        {
            slot.boxID = boxID;
            slot.isExist = true;
            boxes.SaveBoxColumnData();
        }
    }

    /// <summary>
    /// Records which view started a purchase, so that only that view reacts to its result.
    /// </summary>
    public static void SetFlyForType(Type viewType)
    {
        m_lastFlyForType = viewType;
    }

    public static Type GetLastFlyForType()
    {
        return m_lastFlyForType;
    }

    private static Type m_lastFlyForType;

    /// <summary>
    /// The award table's row of award type: its ID is the type's number, and role pieces show as
    /// the first role's pieces (row 11).
    /// </summary>
    private static Z_Item_Award AwardItem(AwardType type)
    {
        return ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Item_AwardModelInstance().GetElementById(type == AwardType.Rolepiece ? 11 : (int)type);
    }

    #endregion

    #region Prompts and tips

    private static GameObject m_prompt;

    /// <summary>
    /// Shows text as a short prompt. The prompt is one label: a new text replaces the shown one and
    /// its time starts again.
    /// </summary>
    public static void ShowPromptText(string text)
    {
        if (m_prompt != null)
        {
            UnityEngine.Object.Destroy(m_prompt);
        }
        m_prompt = new GameObject("PromptText");
        m_prompt.transform.SetParent(ZGameLauncher.instance.m_uiRoot.transform, false);
        m_prompt.AddComponent<UILabel>().text = text;
        UnityEngine.Object.Destroy(m_prompt, 2f);
    }

    /// <summary>
    /// Without a network connection, shows the tip that one is needed and returns true.
    /// </summary>
    public static bool ShowConnectTips()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return false;
        }
        ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        return true;
    }

    /// <summary>
    /// Shows text as a floating tip and returns the tip.
    /// </summary>
    public static Transform Tips_NormalTxt(string text, bool flag)
    {
        Transform tip = PoolManager.instance.poolEffect.DoSpawn("UIEffect_NormalTxt", ZGameLauncher.instance.m_uiRoot.transform);
        tip.Find("lbl_Txt").GetComponent<UILabel>().text = text;
        PlayTweenElement_Once(null, tip, TweentriggerType._onOpen, flag ? 1 : 0);
        return tip;
    }

    public static Transform Tips_NormalTxt_Effect1(string text)
    {
        return Tips_NormalTxt(text, true);
    }

    /// <summary>
    /// Flies the icon of ladder rank ladder from from to to.
    /// </summary>
    public static void Tips_StarLadder(Z_Ladder_Ladder ladder, Vector3 from, Vector3 to)
    {
        Tips_StarLadder_Effect(ladder, from, to, "UIEffect_StarLadder");
    }

    public static void Tips_StarLadder2(Z_Ladder_Ladder ladder, Vector3 from, Vector3 to)
    {
        Tips_StarLadder_Effect(ladder, from, to, "UIEffect_StarLadder");
    }

    public static void Tips_StarLadder_Effect(Z_Ladder_Ladder ladder, Vector3 from, Vector3 to, string effectName)
    {
        Transform eff = PoolManager.instance.poolEffect.DoSpawnNew(effectName, ZGameLauncher.instance.m_uiRoot.transform, 0.5f);
        eff.GetComponent<UISprite>().spriteName = ladder.icon;
        eff.position = from;
        iTween.MoveTo(eff.gameObject, iTween.Hash("position", to, "time", 0.5f));
    }

    /// <summary>
    /// Shows ladder task step step with text after delay seconds; callBack gets the player's
    /// answer.
    /// </summary>
    public static void Ladder_TaskStep(string text, int step, float delay, Action<bool> callBack)
    {
        KEngine.KAsync.Start().Coroutine(TaskStep(text, step, delay, callBack));
    }

    #endregion

    #region Names and icons

    public static string GetAwardTypeName(AwardType type)
    {
        return ZLanguageManager.GetInfoByID(AwardItem(type).nameIndex);
    }

    /// <summary>
    /// Sprite name of the currency of award type.
    /// </summary>
    public static string currencyIcon(AwardType type)
    {
        return AwardItem(type).icon;
    }

    /// <summary>
    /// Sprite name of award type.
    /// </summary>
    public static string AwardIcon(AwardType type)
    {
        return AwardItem(type).icon;
    }

    public static string GetPropName(PropsDataModule.PropType type)
    {
        return ZLanguageManager.GetInfoByID(PropsDataModule.GetInstance.GetNameID(type));
    }

    public static string GetPropIconName(PropsDataModule.PropType type)
    {
        return PropsDataModule.GetInstance.GetIcon(type);
    }

    /// <summary>
    /// How many of prop type a video gives.
    /// </summary>
    public static int GetAddPropOnVideo(PropsDataModule.PropType type)
    {
        return PropsDataModule.GetInstance.GetTimes(type);
    }

    /// <summary>
    /// Sprite name of the arrow of a ladder result.
    /// </summary>
    public static string GetLadderTypeIcon(LadderReportType type)
    {
        return "RankUI_Arrow_" + type;
    }

    /// <summary>
    /// Text of a ladder ranking, as "1st", "2nd", ...
    /// </summary>
    public static string GetLadderThInfo(int ranking)
    {
        int last = ranking % 10;
        bool teen = ranking % 100 / 10 == 1;
        return ranking + (teen || last == 0 || last > 3 ? "th" : last == 1 ? "st" : last == 2 ? "nd" : "rd");
    }

    #endregion

    #region Objects and buttons

    /// <summary>
    /// Every object under gameobject (itself included), by name.
    /// </summary>
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject gameobject)
    {
        Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
        foreach (Transform t in gameobject.GetComponentsInChildren<Transform>(true))
        {
            dic[t.name] = t.gameObject;
        }
        return dic;
    }

    public static void setGameObjectActive(GameObject gameObject, bool show)
    {
        if (gameObject != null && gameObject.activeSelf != show)
        {
            gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Runs callBack when the button on go is clicked.
    /// </summary>
    public static void subscribeButtonEvent(GameObject go, EventDelegate callBack)
    {
        EventDelegate.Add(go.GetComponent<UIButton>().onClick, callBack);
    }

    /// <summary>
    /// Calls action with obj when go is tapped.
    /// </summary>
    public static void SetBtnFun(GameObject go, Action<object> action, object obj = null)
    {
        UIEventListener.Get(go).onClick = delegate { action(obj); };
    }

    #endregion

    #region Boxes

    /// <summary>
    /// Shows box boxID on texture, rendered by renderTex under parent.
    /// </summary>
    public static void ShowBox(UITexture texture, Transform parent, int boxID, Camera_RenderTex renderTex)
    {
        Z_Box_Sheet1 element = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(boxID);
        renderTex.transform.SetParent(parent);
        renderTex.LoadBox(Camera_RenderTex.boxPath, element.icon);
        texture.mainTexture = renderTex.RenderTex;
    }

    /// <summary>
    /// Opens the box opening view on box boxID; flag false shows it without granting it.
    /// </summary>
    public static void OpenBoxView(bool flag, int boxID)
    {
        OpenBoxViewModule.m_isGet = flag;
        ZModuleManager.GetGameDataModule().BoxDM.showBoxID = boxID;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
    }

    /// <summary>
    /// Opens the box window with text.
    /// </summary>
    public static void OpenBoxWindUI(string text)
    {
        UIBoxWindowView.m_text = text;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.BoxWindowUI);
    }

    #endregion

    #region Widgets, tweens and fly effects

    /// <summary>
    /// Resizes texture from size from to size to over duration seconds after delay seconds.
    /// </summary>
    public static void ChangeWidget(UITexture texture, Vector2 from, Vector2 to, bool flag, float duration, float delay)
    {
        KEngine.KAsync.Start().WaitForSeconds(delay).Coroutine(Over(duration, f =>
        {
            Vector2 v = Vector2.Lerp(from, to, f);
            texture.width = (int)v.x;
            texture.height = (int)v.y;
        }));
    }

    /// <summary>
    /// Fades sprite from alpha from to alpha to over duration seconds.
    /// </summary>
    public static void ChangeAlpha(UISprite sprite, float from, float to, bool flag, float duration, int index)
    {
        KEngine.KAsync.Start().Coroutine(Over(duration, f => sprite.alpha = Mathf.Lerp(from, to, f)));
    }

    /// <summary>
    /// Counts label up from from to to.
    /// </summary>
    public static void ShowChangeProcess(UILabel label, int from, int to)
    {
        KEngine.KAsync.Start().Coroutine(Over(0.5f, f => label.text = ((int)Mathf.Lerp(from, to, f)).ToString()));
    }

    /// <summary>
    /// Flies the icons of effect type from from to to.
    /// </summary>
    public static void CreateFlyEffect(Vector3 from, Vector3 to, FlyEffType type, FlyEffNumType num = FlyEffNumType.Normal)
    {
        GameObject go = NGUITools.AddChild(ZGameLauncher.instance.m_uiRoot);
        go.name = "Fly_" + type;
        go.AddComponent<UISprite>().spriteName = type.ToString();
        go.transform.position = from;
        iTween.MoveTo(go, iTween.Hash("position", to, "time", 0.5f));
        UnityEngine.Object.Destroy(go, 0.5f);
    }

    /// <summary>
    /// Plays the tweens of transform of trigger type and group (tween is made from transform when
    /// null) and returns them.
    /// </summary>
    public static TweenElement PlayTweenElement(TweenElement tween, Transform transform, TweentriggerType type = TweentriggerType.NON, int group = 0)
    {
        tween = tween ?? new TweenElement(transform);
        tween.Play(type, group, false);
        return tween;
    }

    /// <summary>
    /// As PlayTweenElement, from the start and once.
    /// </summary>
    public static TweenElement PlayTweenElement_Once(TweenElement tween, Transform transform, TweentriggerType type = TweentriggerType.NON, int group = 0)
    {
        tween = tween ?? new TweenElement(transform);
        tween.Play(type, group, true);
        return tween;
    }

    public static TweenElement PlayForwardAsType(TweenElement tween, Transform transform, TweentriggerType type, int group)
    {
        return PlayTweenElement_Once(tween, transform, type, group);
    }

    /// <summary>
    /// Puts the tweens of transform of trigger type and group back to their start.
    /// </summary>
    public static TweenElement ResetTweenElement(TweenElement tween, Transform transform, TweentriggerType type = TweentriggerType.NON, int group = 0)
    {
        tween = tween ?? new TweenElement(transform);
        tween.Reset(type, group);
        return tween;
    }

    public static TweenElement ClearTweenElement(TweenElement tween, Transform transform, TweentriggerType type, int group)
    {
        tween = ResetTweenElement(tween, transform, type, group);
        tween.StopTweenAll();
        return tween;
    }

    public static TweenElement StopTween(TweenElement tween, Transform transform, TweentriggerType type, int group)
    {
        tween = tween ?? new TweenElement(transform);
        tween.StopTweenAll();
        return tween;
    }

    private static System.Collections.IEnumerator TaskStep(string text, int step, float delay, Action<bool> callBack)
    {
        // Real time: the game is paused while a step waits for the player.
        for (float end = Time.realtimeSinceStartup + delay; Time.realtimeSinceStartup < end;)
        {
            yield return null;
        }
        GameObject tip = NGUITools.AddChild(ZGameLauncher.instance.m_uiRoot, Resources.Load<GameObject>("Prefabs/UIWindow/UILadderTaskStep"));
        tip.name = "UILadderTaskStep" + step;
        tip.transform.Find("lbl_TaskStep").GetComponent<UILabel>().text = text;
        UIEventListener.Get(tip).onClick = go =>
        {
            UnityEngine.Object.Destroy(tip);
            callBack(true);
        };
    }

    /// <summary>
    /// Calls step with 0..1 over duration seconds of game time.
    /// </summary>
    static System.Collections.IEnumerator Over(float duration, Action<float> step)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            step(t / duration);
            yield return null;
        }
        step(1f);
    }

    #endregion
}
