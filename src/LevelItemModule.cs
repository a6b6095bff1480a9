/*
 * Builds one map page of twelve level nodes and opens a level when one of its nodes is tapped.
 * OnDeployMap turns a page index into node IDs (page × 12 + 1 to 12). It then sets the page
 * background and wires each node's path segments, level item and click handler, recording the
 * nodes in LevelPathDic. refreshPath holds the path of the latest node whose following level is
 * not locked, and it carries over between nodes and between deploys. OnClickLvl checks that the
 * level is the next one or already unlocked, stores the selection, then closes the level view and
 * raises the enter-level event, after the Customspass prompt when that is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelItemModule : MonoBehaviour {
    private Dictionary<string, GameObject> m_chapterDic;//存储子节点
    private Dictionary<int, Level_PathItem> LevelPathDic = new Dictionary<int, Level_PathItem>();//地图格子组件
    /// <summary>
    /// Starts at -500 so no real page index matches it, and the first setItem pass in
    /// LevelViewModule always deploys this page.
    /// </summary>
    public int m_Index = -500;
    private Level_PathItem refreshPath;
    /// <summary>
    /// Returns the live dictionary, not a copy, so callers see it cleared and refilled by each
    /// OnDeployMap.
    /// </summary>
    public Dictionary<int, Level_PathItem> GetPath() {
        return LevelPathDic;
    }
    private void Awake()
    {
        // Every child lookup below goes through this map; a missing name makes the dictionary
        // indexer throw KeyNotFoundException.
        m_chapterDic = ViewTools.collectAllGameObjects(gameObject);
    }

    /// <summary>
    /// 开始布置地图
    /// </summary>
    /// <param name="mIndex">第几行地图</param>
    public void OnDeployMap(int mIndex)
    {
        LevelPathDic.Clear();
        m_Index = mIndex;
        // Page index 2 gives base 24: the background comes from level 25 and the nodes cover 25 to
        // 36.
        int mMapID = m_Index * 12;

        // Only the background lookup uses curChapter; the node lookups and click keys below use
        // chapter 1.
        LevelDataElement level = ZModuleManager.GetLevelDataModule().GetLevelDataElement(ZModuleManager.GetLevelDataModule().curChapter, mMapID+1);
        if (level != null) {
            m_chapterDic["Container_PathItem"].SetActive(false);
            string bgName = level.GetBackGroundName();
            m_chapterDic["BG_1"].GetComponent<UITexture>().mainTexture = ZLoadManager.Load<Texture>("GameTexture/" + bgName);
            // Both objects are shown only when the background name lacks huang_guanka; the same
            // test picks the view's level background below.
            m_chapterDic["bg_1 (4)"].SetActive(bgName.IndexOf("huang_guanka")<=-1);
            m_chapterDic["bg_1 (5)"].SetActive(bgName.IndexOf("huang_guanka") <= -1);
            string passBgName = string.Empty;
            if (bgName.IndexOf("huang_guanka")>-1) {
                passBgName = "huang_guanka_bg";
            } else {
                passBgName = "jing_01_bg";
            }
            ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<LevelViewModule>(ViewNames.LvlUI).SetLevelBg(ZLoadManager.Load<Texture>("GameTexture/" + passBgName));

        }

        for (int j = 1; j < 13; j++)
        {
            int _mapID = mMapID + j;
            GameObject picObj = m_chapterDic[string.Format("lvl_{0}_{1}", 1, j)];
            Level_PathItem _PathItem = picObj.GetComponent<Level_PathItem>();
            List<GameObject> _list = new List<GameObject>();

            for (int i = 0; i < 3; i++)
            {
                string pathName = string.Format("bg_lu_an_{0}_{1}", j, i + 1);
                GameObject _pathObj = m_chapterDic[pathName];
                _list.Add(_pathObj);
            }
            _PathItem.Init(_list, 1, _mapID);

            // Clear at the top of the method keeps Add from throwing on a redeploy, and each j
            // gives a distinct key.
            LevelPathDic.Add(_mapID, _PathItem);//加入地图格子列表
            picObj.GetComponent<UISprite>().enabled = false;
            ChapterLVLItem item = picObj.transform.GetComponentInChildren<ChapterLVLItem>();
            // A node that already holds a ChapterLVLItem from an earlier deploy reuses it;
            // otherwise one is spawned from the UI pool under the node.
            if (item==null)
            {
                item = PoolManager.instance.poolUI.DoSpawn("UIPool_lvlItem", picObj.transform).GetComponent<ChapterLVLItem>();
            }
            LevelDataElement levelData = ZModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(_mapID);
            item.gameObject.SetActive(!(levelData == null));
            if (levelData!=null) {
                // refreshPath is passed before this node's own check below, so node j gets the
                // path of the last passed node before it, possibly from an earlier page.
                item.DoInit(levelData, refreshPath);
                // Clearing first keeps repeated deploys from stacking handlers; _mapID is declared
                // inside the loop, so each lambda captures its own node ID.
                item.btn.onClick.Clear();
                item.btn.onClick.Add(new EventDelegate(()=> {
                    OnClickLvl(string.Format("{0}|{1}", 1, _mapID));
                }));
                LevelDataElement nextLevelData = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).LevelDM.chapterDic[1].listLevel.Find((LevelDataElement vt) => vt.data.index == _mapID + 1);
                if (nextLevelData != null) {
                    // Example: for node 25 this reads level index 26; if that level is not Lock,
                    // node 25's path becomes refreshPath for the nodes after it.
                    bool isPass = nextLevelData.GetLVL_Process() != (int)LevelDataElement.Level_State.Lock;
                    if (isPass) {
                        refreshPath = _PathItem;
                    }
                }
            }
        }
    }

    private void testV() {

    }
    /// <summary>
    /// 进入关卡
    /// </summary>
    /// <param name="o"></param>
    private void OnClickLvl(object o)
    {
        if (CommonDefine.isPlayerLevelPathTween)
        {
            Debug.LogWarning("onclicklvl"); return;
        }
        // The key has the form "chapter|level"; "1|25" gives chapterID 1 and levelID 25.
        string[] parts = o.ToString().Split('|');
        int chapterID = int.Parse(parts[0]);
        int levelID = int.Parse(parts[1]);
        // levelID is the node's index in the chapter; the unlock checks take the level's config ID.
        int configID = ZModuleManager.GetLevelDataModule().GetChapterDataElement(chapterID).GetLevelAsIndexNew(levelID).data.ID;
        //是否解锁该地图
        if (ZModuleManager.GetLevelDataModule().GetNextLevelID() == configID || ZModuleManager.GetLevelDataModule().IsUnLockLevel(configID))
        {
            // Reached when configID is the next level to play or already unlocked; the selection
            // is saved and stored in ModulePrefs before the view closes.
            ZModuleManager.GetLevelDataModule().SaveClickLevel();//点击了直接保存
            ZModuleManager.GetGameDataModule().LevelDM.isSelectingLVL = false;
            ZModuleManager.GetGameDataModule().LevelDM.curChapter = chapterID;
            ZModuleManager.GetGameDataModule().LevelDM.curLvl_Index = levelID;
            ModulePrefs.SetInt("curLvl_Index", ZModuleManager.GetGameDataModule().LevelDM.curLvl_Index);

                if (ZGameLauncher.instance.isOpenCustomspass)
                {
                    // With Customspass enabled, the view closes and the level starts only on a
                    // true result; otherwise the view stays open with the selection already saved.
                    CustomspassViewModule.Show((result) =>
                    {
                        if (result)
                        {
                            ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
                            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
                        }
                    }, levelID);
                }
                else
                {
                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LvlUI);
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, o.ToString());
                }

        }
        else {
            // A locked level only shows prompt text 1011 and changes no state.
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1011));
        }
    }


    public void SetIndex(int mIndex) {
    }
}
