/*
 * Runs the level-select view: a ScrollGrid of recycled map pages, chapter switching by tweening a
 * grid, and level entry on tap. ViewInit looks up the view's children once and subscribes to
 * chapter-change and refresh events. ViewOpen and On_UIRefreshCurrLevel size the ScrollGrid from
 * the level count and scroll to the current page, and the grid calls setItem so each
 * LevelItemModule page deploys its twelve nodes. DoCreateMap, LoadMap and Doinstance place pages
 * by hand, turning a page slot into node IDs with m_count and m_PosMapIndex. isMoving drops new
 * chapter changes until the delayed coroutine has fired its completion events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelViewModule :
    IZViewInterface,
    ILanguage, ZEventExecute
{
    private UIGrid grid;
    private UIPanel panelChapter_1;//第一个关卡场景组
    private UIPanel panelChapter_2;//第二个关卡场景组

    private GameObject m_gameobject;//游戏对象

    private Dictionary<string, GameObject> m_gameobjectDic;//存储子节点
    private List<GameObject> chapterObjs = new List<GameObject>();//章节列表
    private Dictionary<int, List<GameObject>> lvlObjDic = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Keyed by chapter ID; RefreshMenu updates only chapters present here.
    /// </summary>
    private Dictionary<int, List<ChapterLVLItem>> lvlDic = new Dictionary<int, List<ChapterLVLItem>>();
    /// <summary>
    /// Keyed by chapter ID; RefreshChapterPssState shows only the entry for the current chapter.
    /// </summary>
    private Dictionary<int, GameObject> pss = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> bgs = new Dictionary<int, GameObject>();


    /// <summary>
    /// Nodes per page; the page base IDs elsewhere use the literal 12, so the two must agree.
    /// </summary>
    private int m_posNum = 12;//每个页面上的个数
    /// <summary>
    /// Length of the chapter tween; DelayChangeChapter splits the same time 20/80 around its two
    /// events.
    /// </summary>
    private float moveTime = 0.5f;//切换章节的时间

    /// <summary>
    /// Page index the manual layout counts from: next level ID / 12 in DoCreateMap, curLvl_Index /
    /// 12 in ViewOpen and On_UIRefreshCurrLevel.
    /// </summary>
    private int m_PosMapIndex;
    /// <summary>
    /// Page slot counter for the manual layout: it rises by one per page LoadMap() or LoadMap(true)
    /// adds and falls by one per page LoadMap(false) adds.
    /// </summary>
    public int m_count;
    public float m_lastY;
    public List<Transform> listMaps = new List<Transform>();

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    public string GetName()
    {
        return ViewNames.LvlUI;
    }


    private Level_PathItem refreshPath;
    private ChapterLVLItem lvlItemPre;
    /// <summary>
    /// 释放窗口
    /// </summary>
    public void ViewDestory()
    {
    }
    public ScrollGrid m_sg;
    private UIScrollView scrollView_1;
    /// <summary>
    /// 初始化窗口
    /// </summary>
    public GameObject ViewInit()
    {
        // The view's root comes from ZGameLauncher rather than being created here; every later
        // name lookup uses m_gameobjectDic.
        m_gameobject = ZGameLauncher.instance.levelUI;

        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        panelChapter_1 = m_gameobjectDic["chapter_1"].GetComponent<UIPanel>();
        scrollView_1= m_gameobjectDic["chapter_1"].GetComponent<UIScrollView>();

        scrollView_1.onMomentumMove += OnScrollDrag;
        scrollView_1.onMoveing += OnScrollDrag;
        m_sg = m_gameobjectDic["ScrollGrid"].GetComponent<ScrollGrid>();

        panelChapter_2 = m_gameobjectDic["chapter_2"].GetComponent<UIPanel>();
        int _index = 1;


        grid = m_gameobjectDic["Grid"].GetComponent<UIGrid>();

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ChangeChapter, On_ChangeChapter);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_UIRefreshCurrLevel, On_UIRefreshCurrLevel);
        m_lastY = scrollView_1.transform.localPosition.y;
        return m_gameobject;
    }

    /// <summary>
    /// ScrollGrid callback: pages[i] must show page start + i. A page is redeployed only when its index
    /// changed. The end event fires on every call, even when nothing changed.
    /// </summary>
    void setItem(Transform[] pages, int start, int end) {
        for (int i = 0; i < pages.Length; i++) {
            LevelItemModule item = pages[i].GetComponent<LevelItemModule>();
            // Example: start 3 with four pages asks for pages 3 to 6; a page at position 1 whose
            // m_Index is already 4 keeps its nodes.
            if (item.m_Index != (start + i))
            {
                item.OnDeployMap(start + i);
            }
        }

        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_DeployMapEnd, 0);
    }
    /// <summary>
    /// 开始布置地图
    /// </summary>
    /// <param name="mObj"></param>
    /// <param name="mMapID">地图ID 第几行地图</param>
    private void OnDeployMap(GameObject mObj, int mMapID)
    {
        Dictionary<string, GameObject> objDic = ViewTools.collectAllGameObjects(mObj);
        // Row 3 gives base 36 and nodes 37 to 48; this path wires no path items and passes null to
        // DoInit.
        int mapID = mMapID * 12;

        mObj.GetComponent<LevelItemModule>().SetIndex(mapID);

        for (int j = 1; j < m_posNum+1; j++)
        {
            int nodeMapID = mapID + j;
            GameObject picObj = objDic[string.Format("lvl_{0}_{1}", 1, j)];
            picObj.GetComponent<UISprite>().enabled = false;
            ChapterLVLItem item = picObj.transform.GetComponentInChildren<ChapterLVLItem>();
            if (item == null)
            {
                item = PoolManager.instance.poolUI.DoSpawn("UIPool_lvlItem", picObj.transform).GetComponent<ChapterLVLItem>();
            }
            LevelDataElement levelData = ZModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(nodeMapID);
            item.gameObject.SetActive(levelData != null);
            if (levelData != null)
            {
                item.DoInit(levelData, null);
                // The key "1|nodeMapID" is handed to OnClickLvl when the node's button is pressed.
                ViewTools.SetBtnFun(item.btn.gameObject, OnClickLvl, string.Format("{0}|{1}", 1, nodeMapID));
            }
        }

    }

    /// <summary>
    /// 创建地图
    /// </summary>
    public void DoCreateMap()
    {
        // The step decrements then increments, so i stays 0 and each pass despawns and removes the
        // first entry until listMaps is empty.
        for (int i =0; i < listMaps.Count; --i,++i)
        {
            PoolManager.instance.poolUI.DoDeSpawn(listMaps[i]);
            listMaps.RemoveAt(i);
        }

        //获得一个坐标
        m_PosMapIndex = ZModuleManager.GetLevelDataModule().GetNextLevelID() / 12;
        // m_PosMapIndex is the next level ID / 12, so 30 gives 2; m_count restarts at 0 before
        // LoadMap adds two pages.
        m_count = 0;
        // The panel is disabled while pages are built, and its clipOffset is set to about the
        // negative of its y position so the two stay paired.
        panelChapter_1.enabled = false;
        panelChapter_1.transform.localPosition = new Vector3(0, 3048.53112f, 0);
        panelChapter_1.clipOffset = new Vector2(0, -3048.531f);
        LoadMap();
        m_count = 1;
        m_loadMapCount = 1;
        // One frame later the panel is re-enabled and its position is set again.
        KEngine.KAsync.Start().WaitForFrames(1).Then(() => {
            panelChapter_1.enabled = true;
            panelChapter_1.transform.localPosition = new Vector3(0, 3048.53112f, 0);
        });
    }

    public void OnScrollDrag()
    {
    }

    /// <summary>
    /// 加载一页地图
    /// </summary>
    /// <param name="isUp"></param>
    private bool LoadMap(bool isUp)
    {
        GameObject mapPage = PoolManager.instance.poolUI.DoSpawn("UIPool_chapterItem_1", scrollView_1.transform).gameObject;
        mapPage.transform.parent = scrollView_1.transform;

        if (isUp)
        {
            // Example with m_count 3 and height 1453: the page goes to y 2906 and m_count becomes
            // 4; the other branch uses m_count − 4 and prepends.
            mapPage.transform.localPosition = new Vector3(0, ((m_count - 1) * m_mapHight), 0);
            m_count += 1;
            listMaps.Add(mapPage.transform);

        }
        else
        {
            mapPage.transform.localPosition = new Vector3(0, ((m_count - 4) * m_mapHight), 0);
            m_count -= 1;
            listMaps.Insert(0, mapPage.transform);
        }
        // Returns true only if at least one of the page's nodes has level data.
        return Doinstance(mapPage, 0);
    }

    private bool Doinstance(GameObject  mapPage, int pageOffset=0) {
        bool hasLevel = false;
        Dictionary<string, GameObject> objDic = null;
        Dictionary<int, Level_PathItem> levelPathDic = new Dictionary<int, Level_PathItem>();
        objDic = ViewTools.collectAllGameObjects(mapPage);
        // From LoadMap() with m_PosMapIndex 2: the first page runs with m_count 1 and offset −1,
        // giving base 24 and nodes 25 to 36; the second, with m_count 2, gives 37 to 48.
        int mapID = (m_count + m_PosMapIndex + pageOffset) * 12;
        mapPage.GetComponent<LevelItemModule>().SetIndex(mapID);
        for (int j = 1; j < m_posNum + 1; j++)
        {
            int nodeMapID = mapID + j;
            GameObject picObj = objDic[string.Format("lvl_{0}_{1}", 1, j)];
            Level_PathItem pathItem = picObj.GetComponent<Level_PathItem>();
            List<GameObject> pathObjs = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                string pathName = string.Format("bg_lu_an_{0}_{1}", j, i + 1);
                GameObject pathObj = objDic[pathName];
                pathObjs.Add(pathObj);
            }
            pathItem.Init(pathObjs, 1, nodeMapID);

            levelPathDic.Add(nodeMapID, pathItem);//加入地图格子列表

            picObj.GetComponent<UISprite>().enabled = false;
            ChapterLVLItem item = picObj.transform.GetComponentInChildren<ChapterLVLItem>();
            if (item == null)
            {
                item = PoolManager.instance.poolUI.DoSpawn("UIPool_lvlItem", picObj.transform).GetComponent<ChapterLVLItem>();
            }
            LevelDataElement levelData = ZModuleManager.GetLevelDataModule().GetChapterDataElement(1).GetLevelAsIndexNew(nodeMapID);
            item.gameObject.SetActive(levelData != null);
            if (levelData != null)
            {
                // refreshPath is passed before this node's own check, so it points at the last
                // passed node seen earlier in this page or a previous one.
                item.DoInit(levelData, refreshPath);

                ViewTools.SetBtnFun(item.btn.gameObject, OnClickLvl, string.Format("{0}|{1}", 1, nodeMapID));
                hasLevel = true;
                LevelDataElement levelDataElement = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).LevelDM.chapterDic[1].listLevel.Find((LevelDataElement vt) => vt.data.index == nodeMapID + 1);//levelId
                // Passed means the following level (index nodeMapID + 1) has progress; that node's
                // path becomes refreshPath.
                bool isPass = levelDataElement != null && levelDataElement.GetLVL_Process() != 0;
                if (isPass)
                {
                    refreshPath = pathItem;
                }
            }
        }

        return hasLevel;
    }

    public Level_PathItem GetLevelPathItem(int levelId)
    {
        // GetComponentsInChildren skips inactive objects by default, so only active pages and path
        // items are searched; returns the first match or null.
        var itemArray = m_sg.GetComponentsInChildren<LevelItemModule>();
        foreach (var levelItem in itemArray)
        {
            var pathItems = levelItem.GetComponentsInChildren<Level_PathItem>();
            foreach (var pathItem in pathItems)
            {
                if (pathItem.LevelID == levelId)
                    return pathItem;
            }
        }

        return null;
    }

    private void RemoveMap(bool isUp)
    {
        if (isUp)
        {
            // isUp despawns the first page in listMaps, otherwise the last; an empty list makes
            // the index throw.
            PoolManager.instance.poolUI.DoDeSpawn(listMaps[0]);
            listMaps.RemoveAt(0);
        }
        else {
            PoolManager.instance.poolUI.DoDeSpawn(listMaps[listMaps.Count-1]);
            listMaps.RemoveAt(listMaps.Count-1);
        }
        
    }

    /// <summary>
    /// Height of one map page; manual placement steps in whole multiples of it.
    /// </summary>
    public float m_mapHight = 1453f;
    public int          m_loadMapCount = -2;

    private void LoadMap()
    {
        GameObject mapPage = PoolManager.instance.poolUI.DoSpawn("UIPool_chapterItem_1", scrollView_1.transform).gameObject;
        mapPage.transform.parent = scrollView_1.transform;


        // The two pages sit two and one page heights below the scroll view's origin, and both are
        // built with page offset −1.
        mapPage.transform.localPosition = new Vector3(0, -2 * m_mapHight, 0);
        m_count += 1;
        listMaps.Add(mapPage.transform);

        Doinstance(mapPage, -1);

        mapPage = PoolManager.instance.poolUI.DoSpawn("UIPool_chapterItem_1", scrollView_1.transform).gameObject;
        mapPage.transform.parent = scrollView_1.transform;
        mapPage.transform.localPosition = new Vector3(0, -1 * m_mapHight, 0);
        m_count += 1;
        listMaps.Add(mapPage.transform);
        Doinstance(mapPage, -1);
    }

    public void SetLevelBg(Texture texture) {
        // Called by LevelItemModule.OnDeployMap with the texture chosen from its page background.
        m_gameobjectDic["LevelBg"].GetComponent<UITexture>().mainTexture = texture;
    }
    /// <summary>
    /// 打开页面
    /// </summary>
    public void ViewOpen()
    {
        ChapterLVLItem.isSelect = false;
        
        // With a direction of 0, On_ChangeChapter in this class returns at once without touching
        // isMoving.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapter, 0);
        GetGameDataModule().LevelDM.isSelectingLVL = true;
        // Reparents the view under the start screen's chapter view with an identity local
        // transform.
        m_gameobject.transform.parent = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetChapterView().transform;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localEulerAngles = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;
        ZCoroutineController.CoroutineInit(ZCoroutineType.Change_Theme, ChangePanelDepath());

        RefreshMenu();
        //--------------防止自带层级为0时不能及时修改自身层级--------------
        if (panelChapter_1.depth != 0)
        {
            panelChapter_1.depth = 0;
            panelChapter_2.depth = 0;
        }
        // Rows are the level count divided by 12, plus three: 100 configs give 8 + 3 = 11, with
        // the remainder dropped.
        m_sg.SetGrid(ZModuleManager.GetLevelDataModule().levelConfigs.Count / 12+3, setItem); //先把当前关卡列表加载出来

        m_PosMapIndex = ZModuleManager.GetLevelDataModule().curLvl_Index / 12;

        // 解锁新关卡页时候滚动
        if (ZModuleManager.GetLevelDataModule().curLvl_Index > 36)
        {
            // Example: curLvl_Index 40 scrolls to page 3; at 36 or below no scroll call is made.
            m_sg.GoToIndexNew(m_PosMapIndex);
        }
    }

    /// <summary>
    /// 延迟刷新层级
    /// </summary>
    /// <returns></returns>
    IEnumerator ChangePanelDepath()
    {
        // Waits one frame, then sets the root panel 10 below the main scroll view's depth; NGUI
        // draws lower depths first, so the map sits beneath it.
        yield return null;
        int mainScrollDepth = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetPanelDepath_m_MainScrollView();
        UIPanel panel = m_gameobject.GetComponent<UIPanel>();
        panel.depth = mainScrollDepth - 10;
    }


    /// <summary>
    /// 关闭页面
    /// </summary>
    public void ViewClose()
    {
        // Clears the grid's pages on close; ViewOpen builds them again through SetGrid.
        m_sg.ClearChild();
        GetGameDataModule().LevelDM.isSelectingLVL = false;
    }


    /// <summary>
    /// 注册事件
    /// </summary>
    /// <param name="eventSystem">事件系统</param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    /// <summary>
    /// 操作事件
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject) { }
    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefreshMenu()
    {
        foreach (KeyValuePair<int, ChapterDataElement> item in GetGameDataModule().LevelDM.chapterDic)
        {
            if (!lvlDic.ContainsKey(item.Key))
                continue;
            int levelCount = item.Value.listLevel.Count;
            List<ChapterLVLItem> lstChildLvl = lvlDic[item.Key];
            int count = lstChildLvl.Count;
            ChapterLVLItem lvlItem;
            for (int i = 0; i < count; i++)
            {
                lvlItem = lstChildLvl[i];
                // Items beyond the chapter's level count are hidden. Item i shows the level whose
                // index is i + 1, with star icon j shown when j is below GetMaxStarIcon, and its
                // collider is on only when that level's progress is not 0.
                if (i >= levelCount)
                {
                    lvlItem.gameObject.SetActive(false);
                    continue;
                }
                lvlItem.gameObject.SetActive(true);
                LevelDataElement levelDataElement = item.Value.listLevel.Find((LevelDataElement vt) => vt.data.index == i + 1);
                for (int j = 0; j < lvlItem.queIcons.Length; j++)
                {
                    lvlItem.queIcons[j].SetActive(j < levelDataElement.GetMaxStarIcon());
                }
                bool isPass = levelDataElement.GetLVL_Process() != 0;
                lvlItem.btn.GetComponent<BoxCollider>().enabled = isPass;
                lvlItem.lvlNum.text = levelDataElement.data.name.ToString();
            }
        }
        RefreshChapterPssState();
    }

    private void RefreshChapterPssState()
    {
            foreach (var ps in pss)
            {
                ps.Value.SetActive(GetGameDataModule().LevelDM.curChapter==ps.Key);
            }
    }
    /// <summary>
    /// 语言切换
    /// </summary>
    public void OnLanguageChange()
    {
    }
    /// <summary>
    /// 语言准换
    /// </summary>
    /// <param name="languageType"></param>
    public void OnLanguageChange(LanguageType languageType)
    {
    }
    /// <summary>
    /// 进入关卡
    /// </summary>
    /// <param name="levelKey"></param>
    private void OnClickLvl(object levelKey)
    {
        if (CommonDefine.isPlayerLevelPathTween)
        {
            Debug.LogWarning("onclicklvl"); return;
        }
        // The click is saved and the current chapter and level index are set before any
        // Customspass prompt, so they stay set even if the prompt returns false.
        ZModuleManager.GetLevelDataModule().SaveClickLevel();//点击了直接保存
        GetGameDataModule().LevelDM.isSelectingLVL = false;
        string[] keyParts = levelKey.ToString().Split('|');
        int chapterID = int.Parse(keyParts[0]);
        int levelID = int.Parse(keyParts[1]);
        GetGameDataModule().LevelDM.curChapter = chapterID;
        GetGameDataModule().LevelDM.curLvl_Index = levelID;
        // With Customspass on, the view closes and On_EnterChapterLvl fires with the original key
        // only on a true result.
        if (ZGameLauncher.instance.isOpenCustomspass)
        {
            CustomspassViewModule.Show((result) =>
            {
                if (result)
                {
                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, levelKey.ToString());
                }
            }, levelID);
        }
        else
        {
            ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_EnterChapterLvl, levelKey.ToString());
        }
    }

    private void On_UIRefreshCurrLevel(object mValue)
    {
        ChapterLVLItem.isSelect = false;

        m_sg.ClearChild();
        // Rebuilt with the same rows as ViewOpen: the level count / 12 plus three.
        m_sg.SetGrid(ZModuleManager.GetLevelDataModule().levelConfigs.Count / 12+3, setItem);

        ///检测是否需要滚动

        m_PosMapIndex = ZModuleManager.GetLevelDataModule().curLvl_Index / 12;

        // 解锁新关卡页时候滚动
        if (ZModuleManager.GetLevelDataModule().curLvl_Index > 36)
        {
            m_sg.GoToIndexNew(m_PosMapIndex);
        }
    }
    bool isMoving;
    private void On_ChangeChapter(object obj)
    {
        // A move in progress drops new requests; direction 0 is ignored without setting isMoving.
        if (isMoving)
            return;
        int direction = (int)obj;
        if (direction == 0)
            return;
        isMoving = true;
        // Only an existing chapter is entered; otherwise isMoving is cleared at once.
        int changeChapter = GetGameDataModule().LevelDM.curChapter + direction;
        if (GetGameDataModule().LevelDM.GetChapterDataElement(changeChapter) != null)
        {
            GetGameDataModule().LevelDM.curChapter = changeChapter;

            // Only the sign of direction sets the tween: +1 moves the grid one cellWidth left over
            // moveTime, −1 one cell right.
            iTween.MoveTo(grid.gameObject, iTween.Hash("position", grid.transform.localPosition + Vector3.left * Mathf.Sign(direction) * grid.cellWidth, "islocal", true, "time", moveTime));
            ZCoroutineController.CoroutineInit(ZCoroutineType.Chapter_Change, DelayChangeChapter());
        }
        else {
            isMoving = false;
        }
    }
    IEnumerator DelayChangeChapter()
    {
        // With moveTime 0.5, the first completion event fires after 0.1 s and the second after 0.5
        // s, when the tween ends. Listeners get On_ChangeChapterComplete twice per move, and
        // isMoving is cleared only after the second.
        yield return new WaitForSeconds(moveTime * 0.2f);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapterComplete, GetGameDataModule().LevelDM.curChapter);
        RefreshChapterPssState();

        yield return new WaitForSeconds(moveTime * 0.8f);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ChangeChapterComplete, GetGameDataModule().LevelDM.curChapter);
        isMoving = false;

    }
}
