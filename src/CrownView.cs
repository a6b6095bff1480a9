/*
 * Runs a three-stage timed crown challenge during level matches. InitView, a no-op outside level
 * matches, binds widgets from a name map, parses crownParams as semicolon-separated cumulative
 * times with every stage starting complete, and reveals the three crowns one by one. After
 * StartTimer, Update counts GameTimer down and drains a time bar while an effect turns along an
 * arc. When a stage runs out, its crown flips to failed, the bar refills and the next stage's
 * share of time begins. After the last stage, a failure text replaces the timer. CrownItem and its
 * subclass fill crown descriptions and play show tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The order matches the index CrownItem.Init reads from crownDescribe and crownParams: 0, 1 and 2.
/// </summary>
public enum CrownType
{
    MachineBattle, //战斗机波次
    ReviveCount, //复活次数
    GameTimer, //游戏时间
}

public class CrownItem : MonoBehaviour
{
    public UISprite picCrownIcon;
    public UISprite picCrownIconBg;
    public UILabel lblDes;
    public CrownType crownType;
    protected LocalModels.Bean.Z_Cannon_level data;

    void Start()
    {
    }

    /// <summary>
    /// Picks the semicolon-separated crownDescribe entry for crownType and parses it as a language
    /// ID. For ReviveCount and GameTimer, "XXXX" is replaced by the matching crownParams entry.
    /// Example: crownDescribe "101;102;103" and crownParams "60;90;120" give GameTimer the text for
    /// ID 103 with "120" inserted. A missing entry throws IndexOutOfRangeException, and a
    /// non-integer entry throws FormatException.
    /// </summary>
    protected void Init()
    {
        if (string.IsNullOrEmpty(data.crownDescribe))
        {
            return;
        }
        string[] desParams = data.crownDescribe.Split(new char[] { ';' });

        if (lblDes != null)
        {
            int desID;
            if (crownType == CrownType.MachineBattle)
            {
                desID = int.Parse(desParams[0]);
                lblDes.text = ZLanguageManager.GetInfoByID(desID);
            }
            else if (crownType == CrownType.ReviveCount)
            {
                desID = int.Parse(desParams[1]);
                string param = string.Empty;
                if (!string.IsNullOrEmpty(data.crownParams))
                {
                    param = data.crownParams.Split(new char[] { ';' })[1];
                }
                lblDes.text = ZLanguageManager.GetInfoByID(desID).Replace("XXXX", param);
            }
            else if (crownType == CrownType.GameTimer)
            {
                desID = int.Parse(desParams[2]);
                string param = string.Empty;
                if (!string.IsNullOrEmpty(data.crownParams))
                {
                    param = data.crownParams.Split(new char[] { ';' })[2];
                }
                lblDes.text = ZLanguageManager.GetInfoByID(desID).Replace("XXXX", param);
            }
        }
    }

    /// <summary>
    /// data is replaced even when null, but Init runs only for non-null data, so the label keeps
    /// its earlier text.
    /// </summary>
    public void SetItemActivity(bool isShow, LocalModels.Bean.Z_Cannon_level data = null)
    {
        this.data = data;
        picCrownIcon.gameObject.SetActive(isShow);
        if (data != null)
        {
            Init();
        }

        if (isShow)
        {
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, transform, TweentriggerType.NON, 0);
            ViewTools.PlayForwardAsType(tween, transform,TweentriggerType.NON, 0);
        }
    }
}

public class CrownPlayItem : MonoBehaviour
{
    public UISprite picCrownIcon;
    public UISprite picFailIcon;

    /// <summary>
    /// Shows exactly one of the crown and fail icons and plays tween type 12 or 13 on this item.
    /// </summary>
    public void SetCrown(bool isComplete)
    {
        picCrownIcon.gameObject.SetActive(isComplete);
        picFailIcon.gameObject.SetActive(!isComplete);

        TweenElement tween = null;
        if (isComplete)
        {
            tween = ViewTools.ResetTweenElement(tween, transform, TweentriggerType.NON, 12);
            tween.PlayForwardAsType(TweentriggerType.NON, 12);

        }
        else
        {
            tween = ViewTools.ResetTweenElement(tween, transform, TweentriggerType.NON, 13);
            tween.PlayForwardAsType(TweentriggerType.NON, 13);
        }
    }

    public void CloseAllIcon()
    {
        picCrownIcon.gameObject.SetActive(false);
        picFailIcon.gameObject.SetActive(false);
    }
}

public class CrownScoreItem : CrownItem
{
    public GameObject effect;
    /// <summary>
    /// Overloads the base method with a different signature. The effect and tween appear only on
    /// the first show, while the icon follows isShow.
    /// </summary>
    public void SetItemActivity(bool isShow, bool isFirstShow)
    {
        if (isFirstShow)
        {
            effect.SetActive(true);
        }
        else
        {
            effect.SetActive(false);
        }

        picCrownIcon.gameObject.SetActive(isShow);

        if (isFirstShow)
        {
            TweenElement tween = null;
            tween = ViewTools.ResetTweenElement(tween, transform, TweentriggerType.NON, 10);
            ViewTools.PlayForwardAsType(tween, transform,TweentriggerType.NON,10);
        }
    }
}

public class CrownView : MonoBehaviour
{
    /// <summary>
    /// Three slots filled in InitView from CrownItem1 to CrownItem3. A condition's index selects
    /// its slot.
    /// </summary>
    CrownPlayItem[] crownItemArray = new CrownPlayItem[3];

    /// <summary>
    /// Conditions in crownParams order. Times are cumulative: "30;60;90" gives three 30-second
    /// stages.
    /// </summary>
    List<CrownCondition> listGameCrownTime = new List<CrownCondition>();

    public const string CrownReviveKey = "Crown_Revive_IsComplete_";

    public const string CrownGameTimerKey = "Crown_GameTimer_IsComplete_";

    public const string CrownLevelKey = "Crown_Level_IsComplete_";

    public const string LevelCrownCountKey = "Level_Crown_Count";//每一关达成任务数量

    public const string AllCrownCounKey = "All_Crown_Count";//所有关达成任务数量

    private UILabel lblCrownTimer;

    private GameObject objTimeIcon;

    private TweenElement tween;

    public const string FirstLevelCrownCount = "First_Level_Crown_Count_";

    private float gameTimer;

    /// <summary>
    /// Every assignment refreshes the label with the whole seconds. At zero or below, the current
    /// stage is marked failed, its crown shows the fail icon, and PlayProgressAni runs.
    /// </summary>
    public float GameTimer
    {
        get
        {
            return gameTimer;
        }

        set
        {
            gameTimer = value;
            lblCrownTimer.text = ((int)gameTimer).ToString();

            if (gameTimer <= 0.0f)
            {
                NowCrownCondition.isComplete = false;
                crownItemArray[NowCrownCondition.index].SetCrown(false);
                PlayProgressAni();
            }
        }
    }

    private bool isTimePause;

    /// <summary>
    /// Ignored outside level matches. Pausing saves the animation state and whether the countdown
    /// runs, and resuming restores both.
    /// </summary>
    public bool IsTimePause
    {
        get
        {
            return isTimePause;
        }

        set
        {
            if (!GetMathchTypeIsLevel)
            {
                return;
            }

            isTimePause = value;
            if (isTimePause)
            {
                effect.gameObject.SetActive(false);
                lastIsStartTimer = isStartTimer;
                isStartTimer = false;
                lastAniState = aniState;
                aniState = 0;
            }
            else
            {
                effect.gameObject.SetActive(true);
                aniState = lastAniState;
                isStartTimer = lastIsStartTimer;
            }
        }
    }

    /// <summary>
    /// Reads the controller's match type on every access.
    /// </summary>
    public bool GetMathchTypeIsLevel
    {
        get
        {
            bool isLevel = ZModuleManager.GetGameController.m_mathchType == MatchType.Level;
            return isLevel;
        }
    }

    private Transform effect;

    private UILabel lblCrownFailed;

    private UISprite picTimeProgress;

    private UISprite picProgress;

    private CrownCondition nowCrownCondition;

    private LocalModels.Bean.Z_Cannon_level data;

    /// <summary>
    /// 0 means idle, 1 means filling picProgress, and 2 means draining picTimeProgress.
    /// </summary>
    private int aniState = 0;

    private int lastAniState = 0;

    /// <summary>
    /// Number of frames the current bar animation should take at the current frame time.
    /// </summary>
    private float frameCount;

    /// <summary>
    /// True only for the fill right after InitView. That fill lasts 0.3 s and does not advance the
    /// stage; later refills last 0.2 s and do.
    /// </summary>
    private bool isInit;

    private bool isStartTimer = false;

    private bool lastIsStartTimer = false;

    private float lastTime;

    /// <summary>
    /// The countdown gets the stage's share of time. With "30;60;90", stage 0 gets 30 - 0 = 30 and
    /// stage 1 gets 60 - 30 = 30. Because this assigns GameTimer, a zero or negative difference
    /// fails the stage at once.
    /// </summary>
    private CrownCondition NowCrownCondition
    {
        get
        {
            return nowCrownCondition;
        }

        set
        {
            float previousTime = 0;
            if (nowCrownCondition != null)
            {
                previousTime = nowCrownCondition.time;
            }
            nowCrownCondition = value;
            GameTimer = nowCrownCondition.time - previousTime;
        }
    }

    /// <summary>
    /// Every named object must be in the map. crownParams must hold at least one number, or
    /// listGameCrownTime stays empty and reading element 0 throws ArgumentOutOfRangeException.
    /// </summary>
    public void InitView(Dictionary<string, GameObject> dicGameObject, LocalModels.Bean.Z_Cannon_level data)
    {
        if (!GetMathchTypeIsLevel)
        {
            return;
        }

        crownItemArray[0] = dicGameObject["CrownItem1"].GetComponent<CrownPlayItem>();
        crownItemArray[1] = dicGameObject["CrownItem2"].GetComponent<CrownPlayItem>();
        crownItemArray[2] = dicGameObject["CrownItem3"].GetComponent<CrownPlayItem>();
        lblCrownTimer = dicGameObject["lblCrownTime"].GetComponent<UILabel>();
        effect = dicGameObject["GroupEffect"].GetComponent<Transform>();
        lblCrownFailed = dicGameObject["lblCrownFailed"].GetComponent<UILabel>();
        effect.gameObject.SetActive(false);
        this.data = data;
        picTimeProgress = dicGameObject["picTimeProgress"].GetComponent<UISprite>();
        picProgress = dicGameObject["picProgress"].GetComponent<UISprite>();
        objTimeIcon = dicGameObject["picTimeIcon"];

        listGameCrownTime.Clear();

        for (int i = 0; i < crownItemArray.Length; i++)
        {
            crownItemArray[i].CloseAllIcon();
        }

        // Crowns appear after 0.2 s and then one every 0.3 s, while the code below continues right
        // away.
        StartCoroutine(YieldInitCrownItem());

        if (!string.IsNullOrEmpty(data.crownParams))
        {
            string[] times = data.crownParams.Split(new char[] { ';' });
            for (int i = 0; i < times.Length; i++)
            {
                CrownCondition condition = new CrownCondition();
                condition.time = float.Parse(times[i]);
                condition.isComplete = true;
                condition.index = i;
                listGameCrownTime.Add(condition);
            }
        }
        // The countdown stays off until StartTimer. aniState 1 with isInit true only fills the
        // bar.
        isStartTimer = false;
        LabelChange(true);
        NowCrownCondition = listGameCrownTime[0];
        picTimeProgress.gameObject.SetActive(false);
        picProgress.gameObject.SetActive(true);
        picTimeProgress.fillAmount = 1f;
        isInit = true;
        aniState = 1;
    }

    IEnumerator YieldInitCrownItem()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < crownItemArray.Length; i++)
        {
            yield return new WaitForSeconds(0.3f);
            crownItemArray[i].SetCrown(true);
        }
    }

    /// <summary>
    /// Conditions start complete and flip only when their time runs out. With three stages and the
    /// first one failed, this returns 2.
    /// </summary>
    public int GetCrownCount()
    {
        int count = 0;

        for (int i = 0; i < listGameCrownTime.Count; i++)
        {
            if (listGameCrownTime[i].isComplete)
            {

                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Swaps the fill bar for a full time bar, which Update drains in state 2.
    /// </summary>
    public void StartTimer()
    {
        if (!GetMathchTypeIsLevel)
        {
            return;
        }

        effect.gameObject.SetActive(true);
        isStartTimer = true;
        aniState = 2;
        picTimeProgress.gameObject.SetActive(true);
        picProgress.gameObject.SetActive(false);
        picTimeProgress.fillAmount = 1f;
    }

    /// <summary>
    /// Stops the crown reveal coroutine, any bar animation and the countdown. The field is cleared
    /// directly, bypassing the setter.
    /// </summary>
    public void GameOver()
    {
        StopAllCoroutines();
        aniState = 0;
        isStartTimer = false;
        nowCrownCondition = null;
    }
    IEnumerator OnGameTimer()
    {
        while (this.GameTimer > 0)
        {
            yield return new WaitForSeconds(0.1f);
            GameTimer -= 0.1f;
        }
    }

    /// <summary>
    /// If another stage follows, the bar refills in state 1 with isInit false, and Update advances
    /// the stage when it is full. Otherwise the timer is replaced by localized failure text and the
    /// effect is hidden.
    /// </summary>
    void PlayProgressAni()
    {
        if (NowCrownCondition.index + 1 < listGameCrownTime.Count)
        {
            effect.gameObject.SetActive(true);
            LabelChange(true);
            picProgress.fillAmount = 0;
            picProgress.gameObject.SetActive(true);
            picTimeProgress.gameObject.SetActive(false);
            aniState = 1;
            isInit = false;
        }
        else
        {
            LabelChange(false);
            lblCrownFailed.text = ZLanguageManager.GetInfoByID(1229);
            effect.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (aniState == 1)
        {
            if (isInit)
            {
                // frameCount is the number of frames in 0.3 seconds. At 60 fps it is about 18, so each
                // frame adds 1/18.
                frameCount = 0.3f / Time.deltaTime;
            }
            else
            {
                // Refills after a failed stage take 0.2 seconds.
                frameCount = 0.2f / Time.deltaTime;
            }
            picProgress.fillAmount = picProgress.fillAmount + 1f / frameCount;
            // Fill 1 gives a z angle of -1 and fill 0 gives -179, so the effect follows the bar's
            // edge.
            effect.localRotation = Quaternion.Euler(new Vector3(0f, 0f, (1f - picProgress.fillAmount) * -178 - 1f));
            if (picProgress.fillAmount >= 1f)
            {
                aniState = 0;
                if (!isInit)
                {
                    NowCrownCondition = listGameCrownTime[NowCrownCondition.index + 1];
                    StartTimer();
                }
            }
        }
        else if (aniState == 2)
        {
            // The drain lasts the stage's whole seconds: stage 0 uses its own time, later stages
            // the difference from the previous one. With 60 and 30, that is 30 s, so at 60 fps
            // each frame removes 1/1800.
            if (NowCrownCondition.index == 0)
            {
                frameCount = (int)NowCrownCondition.time / Time.deltaTime;
            }
            else
            {
                frameCount = ((int)NowCrownCondition.time - (int)listGameCrownTime[NowCrownCondition.index - 1].time) / Time.deltaTime;
            }
            picTimeProgress.fillAmount = picTimeProgress.fillAmount - 1f / frameCount;
            float drainedFraction = 1f - picTimeProgress.fillAmount;
            effect.localRotation = Quaternion.Euler(new Vector3(0f, 0f, drainedFraction * -178 - 1f));
            if (picTimeProgress.fillAmount <= 0f)
            {
                aniState = 0;
            }
        }
        // Clearing isStartTimer after the first non-positive value means the GameTimer setter's
        // failure branch runs once per stage.
        if (isStartTimer)
        {
            GameTimer -= Time.deltaTime;
            if (GameTimer <= 0)
            {
                isStartTimer = false;
            }
        }

        // Every half second of game time, asks the IronSource agent to load a bottom banner.
        if (Time.time - lastTime >= 0.5f)
        {
            lastTime = Time.time;
            IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
        }
    }

    /// <summary>
    /// Shows either the timer label and icon, or the failure label alone.
    /// </summary>
    void LabelChange(bool showTimer)
    {
        if (showTimer)
        {
            lblCrownTimer.gameObject.SetActive(true);
            objTimeIcon.SetActive(true);
            lblCrownFailed.gameObject.SetActive(false);
        }
        else
        {
            lblCrownTimer.gameObject.SetActive(false);
            lblCrownFailed.gameObject.SetActive(true);
            objTimeIcon.SetActive(false);
        }
    }

    /// <summary>
    /// index is the position in crownParams and the crown slot, time is the cumulative limit in
    /// seconds, and isComplete is cleared when the stage runs out.
    /// </summary>
    class CrownCondition
    {
        public int index;
        public float time;
        public bool isComplete;
    }
}
