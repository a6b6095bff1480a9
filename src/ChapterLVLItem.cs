/*
 * Drives one level node on a chapter map. DoInit stores the level ID, registers the node for its
 * events once, resets the marker tween, and applies the refresh handlers right away;
 * OnTriggerEvent later routes events to the same handlers. When this node is the next level and
 * the path leading into it is not lit, On_ChangeChapter centers the map on the node and refreshes
 * that path. The marker then travels along the path with iTween, and completeHandler raises a save
 * event, plays the opening effect and restores the bobbing tween. isSelect is static, so once any
 * node sets it, no node starts this sequence while it stays true.
 */
using KEngine;
using LocalModels.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ChapterLVLItem : MonoBehaviour, IEventObject
{
    public UILabel lvlNum;
    public UIButton btn;

    public GameObject icon;
    public GameObject openEffect;

    public GameObject[] queIcons;

    /// <summary>
    /// Pairs a level state with the object shown for it. InitButtonState activates the entry whose
    /// state equals the given value and deactivates all others.
    /// </summary>
    [System.Serializable]
    public class StateObj
    {
        public LevelDataElement.Level_State _levelState;
        public GameObject Object;
    }

    public List<StateObj> stateList;

    public GameObject CurrentLevel;
    public GameObject mark_First;
    public GameObject mark_Yellow;
    public GameObject mark_Normal;
    
    /// <summary>
    /// Guards registration so a repeated DoInit does not register the node for the same events
    /// again.
    /// </summary>
    public bool isEvent;
    public int m_ID;
    //更换人物脸部显示
    public UISprite pic_roleIcon;
    static public bool isSelect = false;
    private UICenterOnClick centerOnClick;
    /// <summary>
    /// Path item leading into this node. It may come from DoInit and is replaced in
    /// On_ChangeChapter when this node is the next level.
    /// </summary>
    private Level_PathItem refreshPath;

    public void DoInit(LevelDataElement levelElement, Level_PathItem refreshPath = null)
    {
        this.refreshPath = refreshPath;
        int lvlState = levelElement.GetLVL_Process();
        centerOnClick = GetComponent<UICenterOnClick>();
        m_ID = levelElement.data.ID;
        if (!isEvent)
        {
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_SaveLevelData, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.Refresh_RoleSelectedID, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_ChangeChapter, this);
            EventRegistrar.Builder.RegistrarObject(EventNameList.On_DeployMapEnd, this);
            isEvent = true;
        }
        // The tween bobs the marker between local y 40 and 10. On_ChangeChapter and
        // completeHandler rewrite these ends, and DoInit restores the defaults.
        TweenPosition tween = mark_First.GetComponent<TweenPosition>();
        tween.from = new Vector3(0, 40, 0);
        tween.to = new Vector3(0, 10, 0);

        mark_First.transform.GetChild(0).localPosition = new Vector3(0, 40, 0);

        // The handlers ignore their argument, so null is passed to apply the current state at
        // once.
        On_SaveLevelData(null);
        Refresh_RoleSelectedID(null);
        On_ChangeChapter(null);

        // The first GetMaxStarIcon icons are shown. Example: with 3 icons and a maximum of 2,
        // icons 0 and 1 are active and icon 2 is hidden.
        for (int i = 0; i < queIcons.Length; i++)
        {
            queIcons[i].SetActive(i < levelElement.GetMaxStarIcon());
        }
        btn.GetComponent<BoxCollider>().enabled = true;


        lvlNum.text = levelElement.data.name.ToString();
    }

    /// <summary>
    /// Looked up from the view system on every access rather than cached.
    /// </summary>
    LevelViewModule LevelViewModule
    {
        get { return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI); }
    }

    void InitButtonState(int state)
    {
        foreach (var item in this.stateList)
        {
            if ((int)item._levelState == state)
            {
                item.Object.SetActive(true);
            }
            else
            {
                item.Object.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Expects a ZEventData. On_DeployMapEnd is registered in DoInit but takes no action here.
    /// </summary>
    public void OnTriggerEvent(object mValue)
    {
        ZEventData eventData = mValue as ZEventData;
        switch (eventData.m_eventId)
        {
            case EventNameList.On_SaveLevelData:
                On_SaveLevelData(eventData.m_eventObject);
                break;
            case EventNameList.Refresh_RoleSelectedID:
                Refresh_RoleSelectedID(eventData.m_eventObject);
                break;
            case EventNameList.On_DeployMapEnd:
                break;
            case EventNameList.On_ChangeChapter:
                On_ChangeChapter(eventData.m_eventObject);
                break;

        }
    }
    /// <summary>
    /// The marker shows only when this node is the next level and the path numbered m_ID - 1 is
    /// lit; for example, level 5 checks path 4. While the next level's path is still unlit, state 0
    /// is shown; otherwise the level's stored progress state is shown.
    /// </summary>
    void On_SaveLevelData(object mValue)
    {
        ViewTools.setGameObjectActive(mark_Yellow, true);
        var nextLevelID = ZModuleManager.GetLevelDataModule().GetNextLevelID();
        var isnext = m_ID == nextLevelID;  //改关卡是否是下一关

        SetCurrentLevel(isnext && LevelBoxDataModule.GetInstance.IsPathLight((m_ID - 1)));

        if (isnext)
        {
            bool isFirstClick = ZModuleManager.GetLevelDataModule().IsFirstClickLevel();
            mark_Normal.SetActive(false);
        }
        var levelElement = ZModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(m_ID);  //获取关卡星级
        if (isnext && !LevelBoxDataModule.GetInstance.IsPathLight((m_ID - 1)))
        {
            InitButtonState(0);
        }
        else
        {
            InitButtonState(levelElement.GetLVL_Process());  //改变显示状态
        }
    }
    /// <summary>
    /// Uses the same marker rule as On_SaveLevelData. The next-level node also shows the current
    /// role's icon.
    /// </summary>
    void Refresh_RoleSelectedID(object mValue)
    {
        var nextLevelID = ZModuleManager.GetLevelDataModule().GetNextLevelID();
        var isnext = m_ID == nextLevelID;  //改关卡是否是下一关

        SetCurrentLevel(isnext && LevelBoxDataModule.GetInstance.IsPathLight((m_ID - 1)));

        if (isnext)
        {
            pic_roleIcon.spriteName = ZModuleManager.GetRoleDataModule().GetCurrRole().roleData.icon;   //改变人物选择图片
        }
    }

    /// <summary>
    /// CurrentLevel is activated and mark_Normal hidden whatever the argument; only the two marks
    /// follow visible.
    /// </summary>
    void SetCurrentLevel(bool visible)
    {
        CurrentLevel.SetActive(true);
        mark_First.SetActive(visible);
        mark_Yellow.SetActive(visible);
        mark_Normal.SetActive(false);
    }

    /// <summary>
    /// The check runs through KAsync at the end of the frame and uses the forced next-level ID. If
    /// the incoming path exists and is unlit, the marker jumps to the previous node and
    /// On_Unlock_Level is raised with m_ID - 1. isSelect becomes true in that case or when the path
    /// is already lit, and either way the node is centered and Refresh runs once centering
    /// finishes.
    /// </summary>
    void On_ChangeChapter(object mValue)
    {
        if (!isSelect)
        {
            KAsync.Start().WaitForEndOfFrame().Then(() =>
            {
                var nextLevelID = ZModuleManager.GetLevelDataModule().GetNextLevelIDForce();
                var isnext = m_ID == nextLevelID;  //改关卡是否是下一关

                if (isnext)
                {
                    refreshPath = LevelViewModule.GetLevelPathItem((m_ID - 1));
                    if (refreshPath != null && !LevelBoxDataModule.GetInstance.IsPathLight((m_ID - 1)))
                    {
                        mark_First.SetActive(true);
                        mark_First.GetComponent<TweenPosition>().enabled = false;
                        mark_First.transform.position = refreshPath.GetComponentInChildren<ChapterLVLItem>().transform.position;

                        // The tween ends are rebuilt from the marker's new local position, so the
                        // bob happens above the previous node instead of snapping back.
                        var localPos = mark_First.transform.localPosition;
                        mark_First.GetComponent<TweenPosition>().from = new Vector3(localPos.x, 40, localPos.z);
                        mark_First.GetComponent<TweenPosition>().to = new Vector3(localPos.x, 10, localPos.z);

                        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_Unlock_Level, (m_ID - 1));
                        isSelect = true;
                    }
                    if (LevelBoxDataModule.GetInstance.IsPathLight((m_ID - 1)))
                    {
                        isSelect = true;
                    }
                    centerOnClick.SelectMe(() => { Refresh(); });
                }
            });
        }
    }
    /// <summary>
    /// Runs only when a path is known. It sets the global isPlayerLevelPathTween flag, which
    /// completeHandler clears, and starts the marker move once the path refresh calls back.
    /// </summary>
    void Refresh()
    {
        if (refreshPath != null)
        {
            CommonDefine.isPlayerLevelPathTween = true;
            refreshPath.OnRefesh(() => { RefreshTween(); });
        }
    }
    /// <summary>
    /// Snaps the marker to the previous node, then moves it linearly for 0.8 s through five points:
    /// the path root, the path's first three sprites and this node. spriteList must hold at least
    /// three entries. iTween calls completeHandler by name on this object when the move ends.
    /// </summary>
    void RefreshTween()
    {
        mark_First.SetActive(true);
        mark_First.GetComponent<TweenPosition>().enabled = false;
        mark_First.transform.position = refreshPath.GetComponentInChildren<ChapterLVLItem>().transform.position;

        Hashtable hash = new Hashtable();
        Transform[] points = { refreshPath.transform, this.refreshPath.spriteList[0].transform, this.refreshPath.spriteList[1].transform, this.refreshPath.spriteList[2].transform,transform };
        hash.Add("path", points);
        hash.Add("easeType", iTween.EaseType.linear);
        hash.Add("movetopath", true);
        hash.Add("time", 0.8f);
        hash.Add("oncomplete", "completeHandler");
        hash.Add("oncompletetarget", gameObject);
        iTween.MoveTo(mark_First, hash);
    }
    /// <summary>
    /// The save event carries the path's LevelID and re-runs On_SaveLevelData on every registered
    /// node. The effect spawns at this node and is destroyed after 10 s. The tween returns to the
    /// default local bob, the parent path item places its role, and the global tween flag is
    /// cleared.
    /// </summary>
    void completeHandler()
    {

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SaveLevelData, refreshPath.LevelID);

        GameObject effect = GameObject.Instantiate(openEffect, transform.position, Quaternion.identity);
        effect.SetActive(false);
        effect.SetActive(true);
        GameObject.Destroy(effect.gameObject, 10);

        mark_First.GetComponent<TweenPosition>().from = new Vector3(0, 40, 0);
        mark_First.GetComponent<TweenPosition>().to = new Vector3(0, 10, 0);
        mark_First.GetComponent<TweenPosition>().enabled = true;
        transform.GetComponentInParent<Level_PathItem>().SetRole();
        CommonDefine.isPlayerLevelPathTween = false;
    }

}
