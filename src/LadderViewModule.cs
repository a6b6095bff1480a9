/*
 * Builds and drives the ladder ranking window. ViewInit instantiates the prefab, caches its
 * widgets by name, subscribes to three dispatcher events and immediately fills the title and
 * ranking list from the ladder data module. DeployList builds the ranking list from pooled bar and
 * player rows placed in a UIGrid, and rebuilds it on every ranking refresh or language change.
 * When the data module holds a pending reward, ViewOpen also shows a result panel with promotion,
 * stay or drop visuals and a chest preview, and OnClick_GetReward hands that chest to the box view
 * and clears the pending reward. The per-second event keeps the countdown label current, and
 * ViewDestory removes the listeners that ViewInit added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LocalModels.Bean;

/// <summary>
/// Implements the view lifecycle (ViewInit, ViewOpen, ViewDestory), receives language changes
/// through OperateEvent, and keeps the widgets it updates in the fields below.
/// </summary>
public class LadderViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    /// <summary>
    /// Root of the instantiated window; it stays null until ViewInit runs, and OperateEvent uses
    /// that to ignore events that arrive earlier.
    /// </summary>
    private GameObject m_gameobject;
    /// <summary>
    /// Every child object of the window keyed by its name, as collected by
    /// ViewTools.collectAllGameObjects; all widget lookups index into it by name, so a renamed
    /// prefab child makes the lookup throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameObject> m_gameobjectDic;
    private UILabel pic_Main_Ladder_Icon;
    private UISprite pic_Main_Ladder_IconBG;
    private UISprite pic_Main_Ladder_Type;
    private UISprite pic_Result_Rank_Rank_Icon;
    private UILabel pic_Result_Rank_Rank_Lvl;
    private UISprite pic_Result_Rank_Rank_Icon_up;
    private UILabel pic_Result_Rank_Rank_Lvl_up;
    private UISprite pic_Result_Rank_Rank_Icon_down;
    private UILabel pic_Result_Rank_Rank_Lvl_down;
    private UILabel lbl_Main_Ladder_Name;
    private UILabel lbl_Main_Ladder_Rank;
    private UILabel lbl_Main_Ladder_Time;
    /// <summary>
    /// Reassigned by each DeployBar call to the chest texture of the bar being built, so it refers
    /// to the last bar drawn with a chest.
    /// </summary>
    private UITexture RankUI_Bar_Chest;
    private GameObject Group_GetReward;
    private UISprite pic_Reward_LadderType;
    private UILabel lbl_Reward_Gold;
    private UILabel lbl_Reward_Diamond;
    private UITexture pic_Reward_Box;
    private UITexture pic_ResultReward_Box;
    private GameObject group_Result_Up;
    private GameObject group_Result_Stay;
    private GameObject group_Result_Down;
    private GameObject group_Result_Surpreme_cur;
    private GameObject group_Result_Surpreme_up;
    private GameObject group_Result_Surpreme_down;
    private UILabel lbl_Result_Surpreme_cur;
    private UILabel lbl_Result_Surpreme_up;
    private UILabel lbl_Result_Surpreme_down;
    private GameObject group_Rank_current;
    private GameObject group_Rank_up;
    private GameObject group_Rank_down;
    private GameObject Rank_Title_Supreme;
    private UILabel Rank_Title_Supreme_Num;
    private GameObject group_Rank_Window_Chest;
    /// <summary>
    /// Set by DeplyPlayer to the row whose player ID is "-1", the row drawn with the current role's
    /// icon; ViewOpen centers the scroll view on it.
    /// </summary>
    private UICenterOnClick centerClick;
    private UIScrollView ScrollView;
    private UIPanel panelView;
    /// <summary>
    /// Chest ID of the reward shown in the result panel, taken by ViewOpen from the up, stay or
    /// down reward; 0 hides the chest preview and makes OnClick_GetReward skip opening the box
    /// view.
    /// </summary>
    private int showBoxID;
    private UIGrid uiGrid;

    public LadderViewModule()
    {

    }

    #region IView

    public string GetName()
    {
        return ViewNames.LadderUI;
    }

    /// <summary>
    /// Removes the three dispatcher listeners added in ViewInit; each listener added there needs a
    /// matching removal here.
    /// </summary>
    public void ViewDestory()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
    }

    /// <summary>
    /// Every bar and player row spawned by the last DeployList, in grid order; ClearList returns
    /// them all to the pool before a rebuild.
    /// </summary>
    List<Transform> listPlayer = new List<Transform>();
    /// <summary>
    /// Render textures for chest previews keyed by chest ID; an entry is created the first time a
    /// chest ID is drawn and is reused for that ID afterwards, by both the list bars and the result
    /// panel.
    /// </summary>
    Dictionary<int, Camera_RenderTex> box_renderTexDic = new Dictionary<int, Camera_RenderTex>();

    public GameObject ViewInit()
    {
        m_gameobject = UnityEngine.Object.Instantiate(
            ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UILadderUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        m_gameobjectDic["Rank_Btn_Close"].
            GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_Close));

        pic_Main_Ladder_Icon = m_gameobjectDic["Rank_Title_Icon_Lv"].GetComponent<UILabel>();
        pic_Main_Ladder_IconBG = m_gameobjectDic["Rank_Title_Icon"].GetComponent<UISprite>();
        lbl_Main_Ladder_Name = m_gameobjectDic["Rank_Title_Text"].GetComponent<UILabel>();
        lbl_Main_Ladder_Time = m_gameobjectDic["Rank_Title_TimeText"].GetComponent<UILabel>();

        m_gameobjectDic["Rank_BtnReceive"].
            GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_GetReward));

        pic_Reward_LadderType = m_gameobjectDic["pic_Reward_LadderType"].GetComponent<UISprite>();
        lbl_Reward_Gold = m_gameobjectDic["Rank_Window_StarNum"].GetComponent<UILabel>();
        lbl_Reward_Diamond = m_gameobjectDic["Rank_Window_DiamondNum"].GetComponent<UILabel>();
        pic_Reward_Box = m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();
        // Looks up the same child as pic_Reward_Box; ViewOpen draws the result chest through this
        // field.
        pic_ResultReward_Box = m_gameobjectDic["Rank_Window_ChestIcon"].GetComponent<UITexture>();

        ScrollView = m_gameobjectDic["UIScrollView"].GetComponent<UIScrollView>();
        panelView = m_gameobjectDic["UIScrollView"].GetComponent<UIPanel>();

        Rank_Title_Supreme = m_gameobjectDic["Rank_Title_Supreme"];
        Rank_Title_Supreme_Num = m_gameobjectDic["Rank_Title_Supreme_Num"].GetComponent<UILabel>();

        group_Rank_Window_Chest = m_gameobjectDic["Rank_Window_Chest"];

        Group_GetReward = m_gameobjectDic["Rank_Result"];

        group_Result_Up = m_gameobjectDic["Rank_Promotion"];
        group_Result_Stay = m_gameobjectDic["Rank_Grading"];
        group_Result_Down = m_gameobjectDic["Rank_Drop"];

        group_Rank_current = m_gameobjectDic["Rank_Rank"];
        group_Rank_up = m_gameobjectDic["Rank_Rank_up"];
        group_Rank_down = m_gameobjectDic["Rank_Rank_down"];

        uiGrid = m_gameobjectDic["UIGrid"].GetComponent<UIGrid>();

        // The listeners are added only after uiGrid and the title widgets are cached. The calls
        // that follow run the handlers at once to fill the view with the data module's current
        // ranking list and ladder element, so these widgets must already be set.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_Ladder_PerSecond, e_Ladder_PerSecond);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderRanking, e_RefreshLadderRanking);
        e_RefreshLadderRanking(ZModuleManager.GetLadderDataModule().listPlayer);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshLadderID, e_RefreshLadderID);
        e_RefreshLadderID(ZModuleManager.GetLadderDataModule().LadderElement);

        // The result-panel rank widgets are cached after the initial refresh because only ViewOpen
        // reads them.
        pic_Result_Rank_Rank_Icon = m_gameobjectDic["Rank_Rank_Icon"].GetComponent<UISprite>();
        pic_Result_Rank_Rank_Lvl = m_gameobjectDic["Rank_Rank_Lvl"].GetComponent<UILabel>();
        pic_Result_Rank_Rank_Icon_up = m_gameobjectDic["Rank_Rank_Icon_up"].GetComponent<UISprite>();
        pic_Result_Rank_Rank_Lvl_up = m_gameobjectDic["Rank_Rank_Lvl_up"].GetComponent<UILabel>();
        pic_Result_Rank_Rank_Icon_down = m_gameobjectDic["Rank_Rank_Icon_down"].GetComponent<UISprite>();
        pic_Result_Rank_Rank_Lvl_down = m_gameobjectDic["Rank_Rank_Lvl_down"].GetComponent<UILabel>();

        group_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme"];
        group_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_up"];
        group_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_down"];
        lbl_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
        lbl_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
        lbl_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();

        return m_gameobject;
    }

    /// <summary>
    /// Shows the result panel when GetShowReward returns a pending reward and hides it otherwise.
    /// In both cases it then resets the scroll view, centers it on the local player's row and
    /// clears the main red point.
    /// </summary>
    public void ViewOpen()
    {
        Z_Ladder_Reward reward = ZModuleManager.GetLadderDataModule().GetShowReward();
        if (reward != null)
        {
            Group_GetReward.SetActive(true);
            // ShowRewardType is cast to LadderReportType both for this arrow icon and for the
            // switch below that picks the promotion, stay or drop visuals.
            pic_Reward_LadderType.spriteName = ViewTools.GetLadderTypeIcon(
                (LadderReportType)ZModuleManager.GetLadderDataModule().ShowRewardType);
            lbl_Reward_Gold.text = string.Format("×{0}", reward.gold.ToString());
            lbl_Reward_Diamond.text = string.Format("×{0}", reward.diamond.ToString());

            // All three result headers and the up and down rank groups start hidden, with the
            // current rank group visible; each switch case turns on only what it needs.
            group_Result_Up.SetActive(false);
            group_Result_Stay.SetActive(false);
            group_Result_Down.SetActive(false);

            group_Rank_current.SetActive(true);
            group_Rank_up.SetActive(false);
            group_Rank_down.SetActive(false);

            // mElement is the ladder element tied to the shown reward and is drawn as the other
            // side of a promotion or drop, while LadderElement is the current one; the Up and Down
            // cases skip the second rank when mElement is null.
            LadderDataElement mElement = ZModuleManager.GetLadderDataModule().GetShowRewardElement();
            group_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme"];
            group_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_up"];
            group_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_down"];
            lbl_Result_Surpreme_cur = m_gameobjectDic["Rank_Rank_Surpreme_Num"].GetComponent<UILabel>();
            lbl_Result_Surpreme_up = m_gameobjectDic["Rank_Rank_Surpreme_Num_up"].GetComponent<UILabel>();
            lbl_Result_Surpreme_down = m_gameobjectDic["Rank_Rank_Surpreme_Num_down"].GetComponent<UILabel>();
            switch ((LadderReportType)ZModuleManager.GetLadderDataModule().ShowRewardType)
            {
                // The up slot shows the current LadderElement, and the current slot shows mElement
                // with one star fewer. For example, LadderStar 4 shows ×4 in the up slot and ×3 in
                // the other. The current group is hidden 0.7 s later, so both ranks are visible
                // briefly.
                case LadderReportType.Up:
                    showBoxID = ZModuleManager.GetLadderDataModule().LadderElement.GetUpReward.chest;
                    group_Result_Up.SetActive(true);

                    group_Rank_up.SetActive(true);
                    KEngine.KAsync.Start().WaitForSeconds(0.7f).Then(() =>
                    {
                        group_Rank_current.SetActive(false);
                    });

                    pic_Result_Rank_Rank_Icon_up.spriteName =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    pic_Result_Rank_Rank_Lvl_up.text =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_up.SetActive(
                        ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_up.text = string.Format("×{0}", 
                        ZModuleManager.GetLadderDataModule().LadderStar);

                    if (mElement != null)
                    {
                        pic_Result_Rank_Rank_Icon.spriteName = mElement.LadderData.icon;
                        pic_Result_Rank_Rank_Lvl.text = mElement.LadderData.icon_lv;
                        group_Result_Surpreme_cur.SetActive(mElement.IsHightLadder());
                        lbl_Result_Surpreme_cur.text = string.Format("×{0}", 
                            ZModuleManager.GetLadderDataModule().LadderStar-1);
                    }
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchshengji");
                    break;
                // Only the current slot is used, filled from LadderElement with the current star
                // count.
                case LadderReportType.Stay:
                    showBoxID = ZModuleManager.GetLadderDataModule().LadderElement.GetStayReward.chest;
                    group_Result_Stay.SetActive(true);
                    pic_Result_Rank_Rank_Icon.spriteName =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    pic_Result_Rank_Rank_Lvl.text =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_cur.SetActive(
                        ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_cur.text = string.Format("×{0}", 
                        ZModuleManager.GetLadderDataModule().LadderStar);
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchbaoji");
                    break;
                // The current slot shows LadderElement, and the down slot shows mElement with one
                // star more. For example, LadderStar 2 shows ×2 and ×3.
                case LadderReportType.Down:
                    showBoxID = ZModuleManager.GetLadderDataModule().LadderElement.GetDownReward.chest;
                    group_Result_Down.SetActive(true);

                    group_Rank_down.SetActive(true);

                    pic_Result_Rank_Rank_Icon.spriteName =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
                    pic_Result_Rank_Rank_Lvl.text =
                        ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
                    group_Result_Surpreme_cur.SetActive(
                        ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());
                    lbl_Result_Surpreme_cur.text = string.Format("×{0}", 
                        ZModuleManager.GetLadderDataModule().LadderStar);

                    if (mElement != null)
                    {
                        pic_Result_Rank_Rank_Icon_down.spriteName = mElement.LadderData.icon;
                        pic_Result_Rank_Rank_Lvl_down.text = mElement.LadderData.icon_lv;
                        group_Result_Surpreme_down.SetActive(mElement.IsHightLadder());
                        lbl_Result_Surpreme_down.text = string.Format("×{0}", 
                            ZModuleManager.GetLadderDataModule().LadderStar+1);
                    }
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/LeagueMatchjiangji");
                    break;

            }

            // The chest preview is shown only for a non-zero chest ID. That ID's render texture is
            // created on first use, attached to pic_ResultReward_Box, and reused on later
            // openings.
            group_Rank_Window_Chest.SetActive(showBoxID != 0);
            if (showBoxID != 0)
            {
                Z_Box_Sheet1 box = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(showBoxID);
                if (!box_renderTexDic.ContainsKey(showBoxID))
                {
                    box_renderTexDic[showBoxID] = Camera_RenderTex.LoadRenderTex(pic_ResultReward_Box.transform);
                }
                ViewTools.ShowBox(pic_ResultReward_Box, pic_ResultReward_Box.transform, showBoxID, box_renderTexDic[showBoxID]);
            }

            // Sends a different UmengUtils event depending on whether a reward result was shown.
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder_complete);
        }
        else
        {
            Group_GetReward.SetActive(false);
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_ladder);
        }

        // The panel is disabled while the scroll view resets. Two frames later it is enabled again
        // and centerClick centers the list on the local player's row, and one frame after that it
        // is enabled once more.
        panelView.enabled = false;
        ScrollView.ResetPosition();
        KEngine.KAsync.Start().WaitForFrames(2).Then(() =>
        {
            panelView.enabled = true;
            centerClick.SelectMe(null);
        }).WaitForFrames(1).Then(() =>
        {
            panelView.enabled = true;
        });

        // Clears the data module's main red point flag each time the window opens.
        ZModuleManager.GetLadderDataModule().SetIsMainRedPoint(false);
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        eventSystem.EventRegister((int)EventDefine.LanguageChange, this);
    }

    /// <summary>
    /// Only LanguageChange is handled; its payload is cast to LanguageType and passed to
    /// OnLanguageChange. Nothing runs before ViewInit has created m_gameobject.
    /// </summary>
    public void OperateEvent(ZEventData eventObject)
    {
        if (this.m_gameobject == null)
        {
            return;
        }
        switch (eventObject.m_eventId)
        {
            case (int)EventDefine.LanguageChange:
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
        }
    }

    #endregion

    #region PrivateMethod

    /// <summary>
    /// Rebuilds the grid from scratch in this order: an up bar if upgradingNum is non-zero; scoring
    /// players at positions 0 to upNum-1; a stay bar; scoring players at positions upNum to
    /// upNum+stayNum-1; a down bar unless upNum + stayNum equals 15; then every player from index
    /// showPlayerIndex to the end. Example with upNum 3, stayNum 5 and ten scoring players: up bar,
    /// ranks 1-3, stay bar, ranks 4-8, down bar, ranks 9-10.
    /// </summary>
    void DeployList()
    {
        ClearList();
        int upNum = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.upgradingNum;
        int stayNum = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.staygradingNum;
        // Counts the player rows drawn in the first two sections; the last loop starts from this
        // count, so when every player scores it resumes right after the stay section.
        int showPlayerIndex = 0;
        List<LadderPlayer> listPlayers = ZModuleManager.GetLadderDataModule().listPlayer;
        if (upNum != 0)
        {
            Transform upBar = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
            DeployBar(
                upBar,
                LadderReportType.Up,
                ZModuleManager.GetLadderDataModule().LadderElement.GetUpReward);
            listPlayer.Add(upBar);
        }
        for (int i = 0; i < upNum; i++)
        {
            // Positions past the end of listPlayers are skipped, so a short list leaves this
            // section with fewer rows.
            if (i < listPlayers.Count && listPlayers[i].m_Score > 0)
            {
                showPlayerIndex++;
                Transform player = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
                DeplyPlayer(player, listPlayers[i], i + 1);
                listPlayer.Add(player);
            }
        }

        Transform stayBar = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
        DeployBar(
            stayBar,
            LadderReportType.Stay,
            ZModuleManager.GetLadderDataModule().LadderElement.GetStayReward);
        listPlayer.Add(stayBar);

        for (int i = upNum; i < upNum + stayNum; i++)
        {
            if (i >= 0 && i < listPlayers.Count)
            {
                if (listPlayers[i].m_Score > 0)
                {
                    showPlayerIndex++;
                    Transform player = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
                    DeplyPlayer(player, listPlayers[i], i + 1);
                    listPlayer.Add(player);
                }
            }
        }

        if (upNum + stayNum != 15)
        {
            Transform downBar = DoSpawn("field_UIEffect_LadderUI_Bar", uiGrid.transform);
            DeployBar(
                downBar,
                LadderReportType.Down,
                ZModuleManager.GetLadderDataModule().LadderElement.GetDownReward);
            listPlayer.Add(downBar);
        }

        for (int i = showPlayerIndex; i < listPlayers.Count; i++)
        {
            Transform player = DoSpawn("field_UIEffect_LadderUI_Player", uiGrid.transform);
            DeplyPlayer(player, listPlayers[i], i + 1);
            listPlayer.Add(player);
        }

        // The grid is switched off for one frame and back on the next, and the frame after that
        // repositionNow asks UIGrid to lay out the newly spawned rows.
        uiGrid.gameObject.SetActive(false);
        KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
        {
            uiGrid.gameObject.SetActive(true);
        }).WaitForFrames(1).Then(() =>
        {
            uiGrid.repositionNow = true;
        });
    }

    /// <summary>
    /// Takes a row from the effect pool under mParent and resets its local position to zero and its
    /// scale to one before the grid lays it out.
    /// </summary>
    Transform DoSpawn(string mName, Transform mParent)
    {
        Transform mItemTF = PoolManager.instance.poolEffect.DoSpawnNew(mName, mParent);
        mItemTF.parent = mParent;
        mItemTF.localPosition = Vector3.zero;
        mItemTF.localScale = Vector3.one;
        return mItemTF;
    }

    /// <summary>
    /// Fills one player row, with mIndex as the 1-based rank shown. A player ID of "-1" marks the
    /// local player: that row gets the current role's icon and the Mine background, and becomes
    /// centerClick. Any other ID gets the player's own icon and the Other background. Both
    /// backgrounds are set explicitly on every call because rows come from a pool.
    /// </summary>
    void DeplyPlayer(Transform mRow, LadderPlayer mPlayer, int mIndex)
    {
        mRow.Find("Rank_Player_Rank").GetComponent<UILabel>().text =
            mIndex.ToString();
        mRow.Find("Rank_Player_Name").GetComponent<UILabel>().text =
            mPlayer.m_Name;
        mRow.Find("Rank_Player_Point").GetComponent<UILabel>().text =
            mPlayer.m_Score.ToString();
        if (mPlayer.m_ID != "-1")
        {
            mRow.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName =
                mPlayer.icon;
            mRow.Find("Rank_Player_BGMine").gameObject.SetActive(false);
            mRow.Find("Rank_Player_BGOther").gameObject.SetActive(true);
        }
        else
        {
            mRow.Find("Rank_Player_Head").GetComponent<UISprite>().spriteName =
                ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;
            mRow.Find("Rank_Player_BGOther").gameObject.SetActive(false);
            mRow.Find("Rank_Player_BGMine").gameObject.SetActive(true);
            centerClick = mRow.GetComponent<UICenterOnClick>();
        }
    }

    /// <summary>
    /// Sets the arrow sprite for mType. Only when the reward exists and has a non-zero chest does
    /// it fill the gold and diamond counts, re-enable the chest and draw it through the shared
    /// render-texture cache; otherwise the chest is hidden. Up and Stay bars get their title from
    /// ZLanguageManager IDs 1070 and 1071, while a Down bar keeps its existing title text.
    /// </summary>
    void DeployBar(Transform mBar, LadderReportType mType, Z_Ladder_Reward mReward)
    {
        mBar.Find("RankUI_Bar_Arrow").GetComponent<UISprite>().spriteName = ViewTools.GetLadderTypeIcon(mType);
        if (mReward != null && mReward.chest != 0)
        {
            mBar.Find("RankUI_Bar_Stars/RankUI_Bar_Stars_Num").GetComponent<UILabel>().text = string.Format("×{0}", mReward.gold.ToString());
            mBar.Find("RankUI_Bar_Diamond/RankUI_Bar_Diamond_Num").GetComponent<UILabel>().text = string.Format("×{0}", mReward.diamond.ToString());
            Z_Box_Sheet1 box = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Box_Sheet1ModelInstance().GetElementById(mReward.chest);
            RankUI_Bar_Chest = mBar.Find("RankUI_Bar_Chest").GetComponent<UITexture>(); ;
            // A pooled bar may come from a chest-less reward, which hid the chest.
            RankUI_Bar_Chest.gameObject.SetActive(true);
            if (!box_renderTexDic.ContainsKey(mReward.chest))
            {
                box_renderTexDic[mReward.chest] = Camera_RenderTex.LoadRenderTex(RankUI_Bar_Chest.transform);
            }
            ViewTools.ShowBox(RankUI_Bar_Chest, RankUI_Bar_Chest.transform, mReward.chest, box_renderTexDic[mReward.chest]);
            switch (mType)
            {
                case LadderReportType.Up:
                    mBar.Find("RankUI_Bar_Title").GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(1070);
                    break;
                case LadderReportType.Stay:
                    mBar.Find("RankUI_Bar_Title").GetComponent<UILabel>().text = ZLanguageManager.GetInfoByID(1071);
                    break;
                case LadderReportType.Down:
                    break;
            }
        }
        else
        {
            mBar.Find("RankUI_Bar_Chest").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns every spawned row to the pool, skipping null entries, and empties listPlayer so
    /// DeployList starts from an empty grid.
    /// </summary>
    void ClearList()
    {
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i] != null)
                PoolManager.instance.poolEffect.DoDeSpawn(listPlayer[i]);
            listPlayer[i] = null;
        }
        listPlayer.Clear();
    }

    /**
   * ==========================================================================
   * 事件
   * ==========================================================================
   * */
    void e_RefreshLadderRanking(object mValue)
    {
        DeployList();
    }

    /// <summary>
    /// The icon, level and supreme star count come from the data module's current LadderElement,
    /// while the name comes from the element passed in. ladderName holds a numeric text ID, which
    /// int.Parse converts and which throws FormatException if it is not a number.
    /// </summary>
    void e_RefreshLadderID(object mValue)
    {
        LadderDataElement element = mValue as LadderDataElement;
        pic_Main_Ladder_IconBG.spriteName =
            ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon;
        pic_Main_Ladder_Icon.text =
            ZModuleManager.GetLadderDataModule().LadderElement.LadderData.icon_lv;
        lbl_Main_Ladder_Name.text = ZLanguageManager.GetInfoByID(int.Parse(element.LadderData.ladderName));

        Rank_Title_Supreme.SetActive(
            ZModuleManager.GetLadderDataModule().LadderElement.IsHightLadder());


        Rank_Title_Supreme_Num.text = string.Format("×{0}", 
            ZModuleManager.GetLadderDataModule().LadderStar);
    }

    /// <summary>
    /// mValue is a time in seconds, split into days, hours, minutes and seconds, with each number
    /// followed by its localized unit text from IDs 1079 to 1082. For example, 90061 gives 1, 1, 1,
    /// 1. A value of 0 clears the label.
    /// </summary>
    void e_Ladder_PerSecond(object mValue)
    {
        int mTime = (int)mValue;
        string mTimeStr = string.Format("{0}{4}{1}{5}{2}{6}{3}{7}",
            mTime / 86400,
            mTime % 86400 / 3600,
            mTime % 3600 / 60,
            mTime % 60,
            ZLanguageManager.GetInfoByID(1079),
            ZLanguageManager.GetInfoByID(1080),
            ZLanguageManager.GetInfoByID(1081),
            ZLanguageManager.GetInfoByID(1082));
        lbl_Main_Ladder_Time.text = mTime == 0 ? string.Empty : mTimeStr;
    }

    #endregion

    #region Button

    /// <summary>
    /// Closes this window and opens the game-start view.
    /// </summary>
    private void OnClick_Close()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LadderUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
    }

    /// <summary>
    /// Hides the result panel and, for a non-zero showBoxID, passes it to BoxDataModule and opens
    /// the box view. In either case it then sets the ladder data module's pending reward ID and
    /// type to -1.
    /// </summary>
    void OnClick_GetReward()
    {
        Group_GetReward.SetActive(false);
        if (showBoxID != 0)
        {
            BoxDM.showBoxID = showBoxID;
            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
        }
        ZModuleManager.GetLadderDataModule().SetShowRewardID(-1);
        ZModuleManager.GetLadderDataModule().SetShowRewardType(-1);
    }

    /// <summary>
    /// Looked up from the data controller on every access rather than cached.
    /// </summary>
    BoxDataModule BoxDM
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    #endregion

    #region 语言切换

    public void OnLanguageChange()
    {
    }
    // 语言改变的时候调用
    public void OnLanguageChange(LanguageType languageType)
    {
        e_RefreshLadderID(ZModuleManager.GetLadderDataModule().LadderElement);
        DeployList();
    }

    #endregion
}
