/*
 * Builds a vertically stacked map from sections spawned one above another. Each theme keeps its
 * own section list, counters and wave state in a MapInfo, and proxy properties expose the current
 * theme's entry. Builder creates the controller, registers event listeners and theme entries. Then
 * LoadInstantiateMap (through ChangeTheme) or InitLevelMap loads the first two sections, and each
 * frame Update watches the induction object's height to load the next section while recycling the
 * lowest, with m_count as the next slot and m_loadMapCount keeping two sections ahead. Generated
 * sections take their ids from wave tables in GetObstacleId; level sections come from the
 * _levelMaps id list, into which sprint sections are inserted and replayed after a respawn.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;



//地图组装 向下无限创建
public class ZSceneController : MonoBehaviour
{
    /// <summary>
    /// Per-theme state: each theme keeps its own sections, counters, background and wave position,
    /// so switching themes leaves the other theme's progress intact.
    /// </summary>
    public class MapInfo
    {
        /// <summary>
        /// 标记有没有主动初始化过
        /// </summary>
        public bool isInit;
        /// <summary>
        /// Object whose height Update compares with the section boundary to decide when the next
        /// section is loaded; while it is null, no section is streamed.
        /// </summary>
        public GameObject m_inductionObj;
        /// <summary>加载关卡地图当前地图计数    /// </summary>
        public int m_loadMapCount;
        /// <summary>  地图计数   /// </summary>
        public int m_count;
        /// <summary>  地图高度   /// </summary>
        public float m_mapHight = 15;
        /// <summary>   地图数组, 用于销毁    /// </summary>
        public List<GameObject> m_maps = new List<GameObject>();
        /// <summary>
        /// Wave state recorded for each spawned section, keyed by the section object; entries are
        /// overwritten when a pooled object is spawned again, and nothing in this class removes
        /// them.
        /// </summary>
        public Dictionary<GameObject, MapData> mapDataDic = new Dictionary<GameObject, MapData>();
        /// <summary>炮台背景 </summary>
        public GameObject m_mapBackground;
        /// <summary>炮台背景材质球</summary>
        public Material m_mapBackgroundMat;
        public Color m_MapBackGroundColor;
        /// <summary> 当前波数  </summary>
        public Z_Cannon_wave curCannonWave;
        /// <summary>
        /// Wave from the second wave table, walked before the regular waves while it is active; see
        /// GetObstacleId.
        /// </summary>
        public Z_Cannon_wave2 curCannonWave2;
        /// <summary> 炮帽子的id   创建数量  可以看成波当前的踢过的步数 </summary>
        public int createObstacleNum;
        /// <summary>
        /// Steps taken in curCannonWave2's id list, counted the same way as createObstacleNum.
        /// </summary>
        public int createObstacle2Num;
        /// <summary> 当前波下的地图id 集合 </summary>
        public List<string> waveIdList;
        /// <summary>
        /// Section ids of curCannonWave2, read in order by createObstacle2Num.
        /// </summary>
        public List<string> waveIdList2;
        public bool isCombosMap = false;//true 连击地图  false 不是（可以吃到星星）
        public string field_ColorCombos = "9535CAFF";
        public List<ParticleSystem> listCombosStar = new List<ParticleSystem>();
    }
    /// <summary>
    /// Set by Builder to the most recently built controller.
    /// </summary>
    public static ZSceneController instance;
    /// <summary>
    /// Level length in world units: (number of level entries - 1) * 15, so the final end entry adds
    /// nothing; e.g. 10 entries give 135. Recomputed when OnCloseSprint inserts a section.
    /// </summary>
    public float levelMeters;//每一关固定的长度

    /// <summary>
    /// Holds only the themes Builder adds (Point and Point1); the proxy properties below index it
    /// with curTheme, so a curTheme without an entry throws KeyNotFoundException.
    /// </summary>
    public Dictionary<ThemeType, MapInfo> themeDic = new Dictionary<ThemeType, MapInfo>();
    public ThemeType curTheme = ThemeType.Point;
    /// <summary>
    /// Section ids for the current level in play order: start entries, middle entries, end entries,
    /// plus any inserted "6000" sprint sections. The last entry is the end piece.
    /// </summary>
    public List<string> _levelMaps = new List<string>();


    /// <summary>
    /// Each property below reads and writes the same-named field of themeDic[curTheme], so changing
    /// curTheme switches all section state at once.
    /// </summary>
    GameObject m_inductionObj { get { return themeDic[curTheme].m_inductionObj; } set { themeDic[curTheme].m_inductionObj = value; } }
    int m_loadMapCount { get { return themeDic[curTheme].m_loadMapCount; } set { themeDic[curTheme].m_loadMapCount = value; } }
    public int m_count { get { return themeDic[curTheme].m_count; } set { themeDic[curTheme].m_count = value; } }
    public float m_mapHight { get { return themeDic[curTheme].m_mapHight; } set { themeDic[curTheme].m_mapHight = value; } }
    public List<GameObject> m_maps { get { return themeDic[curTheme].m_maps; } set { themeDic[curTheme].m_maps = value; } }
    public Dictionary<GameObject, MapData> mapDataDic { get { return themeDic[curTheme].mapDataDic; } set { themeDic[curTheme].mapDataDic = value; } }
    public GameObject m_mapBackground { get { return themeDic[curTheme].m_mapBackground; } set { themeDic[curTheme].m_mapBackground = value; } }
    public Material m_mapBackgroundMat { get { return themeDic[curTheme].m_mapBackgroundMat; } set { themeDic[curTheme].m_mapBackgroundMat = value; } }
    public Color m_MapBackGroundColor { get { return themeDic[curTheme].m_MapBackGroundColor; } set { themeDic[curTheme].m_MapBackGroundColor = value; } }
    Z_Cannon_wave curCannonWave { get { return themeDic[curTheme].curCannonWave; } set { themeDic[curTheme].curCannonWave = value; } }
    Z_Cannon_wave2 curCannonWave2 { get { return themeDic[curTheme].curCannonWave2; } set { themeDic[curTheme].curCannonWave2 = value; } }
    int createObstacleNum { get { return themeDic[curTheme].createObstacleNum; } set { themeDic[curTheme].createObstacleNum = value; } }
    int createObstacle2Num { get { return themeDic[curTheme].createObstacle2Num; } set { themeDic[curTheme].createObstacle2Num = value; } }
    List<string> waveIdList { get { return themeDic[curTheme].waveIdList; } set { themeDic[curTheme].waveIdList = value; } }
    List<string> waveIdList2 { get { return themeDic[curTheme].waveIdList2; } set { themeDic[curTheme].waveIdList2 = value; } }
    public bool isCombosMap { get { return themeDic[curTheme].isCombosMap; } set { themeDic[curTheme].isCombosMap = value; } }
    public string field_ColorCombos { get { return themeDic[curTheme].field_ColorCombos; } set {  themeDic[curTheme].field_ColorCombos = value; } }
    public List<ParticleSystem> listCombosStar { get { return themeDic[curTheme].listCombosStar; } set { themeDic[curTheme].listCombosStar = value; } }

    /// <summary>
    /// Cached result of GetFirstCannon.
    /// </summary>
    GameObject m_firestCannon;
    /// <summary>
    /// Ladder markers at 25%, 50%, 75% and 100% of the target score; group_LadderProgress25 being
    /// non-null is the test used for all four existing.
    /// </summary>
    Transform group_LadderProgress25;
    Transform group_LadderProgress50;
    Transform group_LadderProgress75;
    Transform group_LadderProgress100;
    public static GameDataModule GameDM { get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); } }

    /// <summary>
    /// Creates a new controller object and makes it instance; it has to run before any section is
    /// loaded, since the theme entries that every proxy property needs are only added here.
    /// </summary>
    public static ZSceneController Builder()
    {
        // A fresh start forgets all sprint insertions; a respawn keeps the ones made in the life
        // just ended as a new entry of insertMapsAll so InitLevelMap can insert them again.
        if (!ZModuleManager.GetGameDataModule().isRespawn)
        {
            insertMapsAll.Clear();
        }
        else
        {
            // Copied because insertMapIndexs is cleared right after.
            List<int> lastLifeInserts = new List<int>();
            for (int i = 0; i < insertMapIndexs.Count; i++)
            {
                lastLifeInserts.Add(insertMapIndexs[i]);
            }
            insertMapsAll.Add(lastLifeInserts);
        }
        insertMapIndexs.Clear();
        ZSceneController sceneController = new GameObject("MapController").AddComponent<ZSceneController>();
        instance = sceneController;
        sceneController.transform.position = Vector3.zero;
        // These listeners are removed again in DestroyLocal.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshCombosReach, sceneController.e_RefreshCombosReach);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshCombosStarValue, sceneController.e_RefreshCombosStarValue);
        //天梯
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_UpdateAllCount, sceneController.e_UpdateAllCount);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshDoubleScore, sceneController.e_RefreshDoubleScore);
        //计时模式计时
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshTime, sceneController.OnRefreshTime);

        sceneController.themeDic[ThemeType.Point] = new MapInfo();
        sceneController.themeDic[ThemeType.Point1] = new MapInfo();

        // Falls back to Point when the saved theme can't be played.
        if (!GameDM.ThemeDM.IsCanCurPlayTheme()) { GameDM.ThemeDM.curThemeType = ThemeType.Point; }
        sceneController.curTheme = GameDM.ThemeDM.curThemeType;

        // Markers are spawned only in ladder matches with the ladder unlocked and opened;
        // OnRefreshTime retries later while they are missing.
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.ladderscore
            && GameDataModule.IsUnlockGameLadder()
            && ZModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            sceneController.LadderProgress_Spawn();
        }
        return sceneController;
    }


    /// <summary>
    /// Spawns the ladder markers on a timer event when the same conditions as in Builder hold and
    /// the markers don't exist yet.
    /// </summary>
    private void OnRefreshTime(object mValue)
    {
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.ladderscore
            && group_LadderProgress25 == null
            && GameDataModule.IsUnlockGameLadder()
            && ZModuleManager.GetGameDataModule().canOpenLadderUp)
        {
            LadderProgress_Spawn();
        }
    }

    /// <summary>
    /// Only unboxes the payload; a payload of another type throws InvalidCastException.
    /// </summary>
    void e_RefreshCombosStarValue(object mValue)
    {
        var value = (float)mValue;
    }



    void e_RefreshCombosReach(object mValue)
    {
        var value = (bool)mValue;
    }


    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }


    void Update()
    {
        if (m_inductionObj != null)
        {
            // Fires once the induction object passes the top of the slot after m_loadMapCount and
            // exactly two sections lie ahead of it; e.g. with m_mapHight 15, m_loadMapCount 3 and
            // m_count 5, at y >= 60.
            if (m_inductionObj.transform.position.y >= ((m_loadMapCount + 1) * m_mapHight) && m_count == 2 + m_loadMapCount)
            {
                if (ZModuleManager.GetGameController.m_mathchType == MatchType.ladderscore)
                {
                    // Endless play: loads a generated section into slot m_count, then recycles the
                    // lowest, so the number of live sections stays the same.
                    LoadMap();
                    m_loadMapCount++;
                    RemoveMap();
                }
                //关卡模式
                else if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
                {
                    // Removal only happens if exactly one section was added. E.g. m_loadMapCount
                    // 3, m_count 5: one section makes m_count 6 and 4 == 4 removes; the
                    // second-to-last entry also adds the end piece, m_count 7, nothing is removed
                    // and the test above (7 == 6) never passes again, which ends streaming; past
                    // the list nothing loads and streaming stops too.
                    LoadLevelMap();
                    m_loadMapCount++;
                    if (m_loadMapCount == m_count - 2)
                    {
                        RemoveMap();
                    }
                }
            }
        }
        //天梯
        if (ZPlayerController.instance != null && group_LadderProgress25 != null)
        {
            // Each marker eases toward the height of its share of the target score, measured from
            // the player.
            DeployProgress(group_LadderProgress25, ZModuleManager.GetGameDataModule().AllCount, ZPlayerController.instance.GetMyPosition().y, 0.25f);
            DeployProgress(group_LadderProgress50, ZModuleManager.GetGameDataModule().AllCount, ZPlayerController.instance.GetMyPosition().y, 0.50f);
            DeployProgress(group_LadderProgress75, ZModuleManager.GetGameDataModule().AllCount, ZPlayerController.instance.GetMyPosition().y, 0.75f);
            DeployProgress(group_LadderProgress100, ZModuleManager.GetGameDataModule().AllCount, ZPlayerController.instance.GetMyPosition().y, 1.00f);
        }
    }


    /// <summary>
    /// Saves the theme to the data module and shows its sections; the other theme's sections are
    /// hidden, not recycled.
    /// </summary>
    public void ChangeTheme(ThemeType type)
    {
        curTheme = type;
        GameDM.ThemeDM.curThemeType = curTheme;
        LoadInstantiateMap();
    }

    public void LoadInstantiateMap()
    {
        // Only the current theme's sections stay active, which also limits GetComponentsInChildren
        // lookups to that theme.
        foreach (KeyValuePair<ThemeType, MapInfo> pair in themeDic)
        {
            for (int i = 0; i < pair.Value.m_maps.Count; i++)
            {
                pair.Value.m_maps[i].SetActive(pair.Key == curTheme);
            }
        }

        // A theme's first two sections are generated once; later switches only toggle visibility.
        if(themeDic[curTheme].isInit) { return; }
        themeDic[curTheme].isInit = true;
        LoadMap();
        LoadMap();
    }

    /// <summary>
    /// Rebuilds the level's id list and loads the starting sections; on respawn it also restores
    /// sprint insertions and re-places sections around the player.
    /// </summary>
    public void InitLevelMap(bool isRespawn)
    {
        _levelMaps.Clear();
        _levelMaps.AddRange(ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetStartLevels());
        _levelMaps.AddRange(ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetLevels());
        _levelMaps.AddRange(ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().GetEndLevels());
        if (!isRespawn)
        {
            // Fresh start: slots 0 and 1 are loaded, and m_loadMapCount = m_count - 2 arms
            // Update's trigger.
            m_count = 0;
            LoadLevelMap();
            LoadLevelMap();
            m_loadMapCount = m_count - 2;

            insertMapIndexs.Clear();
        }
        else
        {
            // Replays insertions life by life in the order they were made; each index was recorded
            // against the list as it stood after earlier insertions, so the same order rebuilds
            // the same list.
            for (int i = 0; i < insertMapsAll.Count; i++)
            {
                for (int j = 0; j < insertMapsAll[i].Count; j++)
                {
                    _levelMaps.Insert(insertMapsAll[i][j], "6000");
                }
            }

            // Spawns section id 1 at the current m_count slot before the counter is reset; if
            // m_maps was empty, this is the m_maps[0] moved below the others further down.
            LoadMap(1, false);

            // Restarts the slots one below the player's current element, so the two loads cover it
            // and the next one.
            m_count = ZPlayerController.instance.m_currentElementName - 1;


            LoadLevelMap(isRespawn: true);
            LoadLevelMap(isRespawn: true);
            // Places m_maps[0] (Count - 1) * 15 below the newest section; e.g. with three sections
            // and the level sections at slots n and n + 1, it lands at slot n - 1.
            m_maps[0].transform.position = new Vector3(m_maps[0].transform.position.x, m_maps[m_maps.Count - 1].transform.position.y - 15 * (m_maps.Count - 1), m_maps[0].transform.position.z);
            m_loadMapCount = m_count - 2;
        }
        levelMeters = (_levelMaps.Count - 1) * 15;
    }
    /// <summary>
    /// Loads the level entry at mapIndex (default: the next slot, m_count) and tags it with that
    /// index. The last list entry is never loaded by itself but right after the entry before it, so
    /// indexes at or beyond Count - 1 load nothing.
    /// </summary>
    private void LoadLevelMap(int mapIndex = -1, bool isRespawn = false)
    {
        if (mapIndex == -1) { mapIndex = m_count; }
        if (mapIndex < _levelMaps.Count - 1)
        {
            string obstacleIdText = _levelMaps[mapIndex];
            // The int overload places the section at slot m_count, whatever mapIndex is.
            LoadMap(int.Parse(obstacleIdText), isRespawn);

            // The last item of m_maps is the section just loaded for mapIndex. The end piece is
            // added after it and gets no m_Index here.
            m_maps[m_maps.Count - 1].GetComponent<MapElement>().m_Index = mapIndex;
            m_maps[m_maps.Count - 1].GetComponent<MapElement>().AddDecoration();
            if (mapIndex == _levelMaps.Count - 2)
            {
                LoadMap(int.Parse(_levelMaps[_levelMaps.Count - 1]), isRespawn);
            }
        }
    }

    /// <summary>
    /// Sets the object Update watches, for the current theme only.
    /// </summary>
    public void SetInduction(GameObject obj)
    {
        m_inductionObj = obj;
    }

    /// <summary>
    /// Spawns a generated section at slot m_count; with saved data it first restores the regular
    /// wave position, so later sections continue from there.
    /// </summary>
    public void LoadMap(MapData mSaveMapData = null)
    {
        MapData mapData;
        if (mSaveMapData == null)
        {
            mapData = GetObstacleId();
        }
        else
        {
            mapData = mSaveMapData;
            curCannonWave = mSaveMapData.curCannonWave;
            waveIdList = mSaveMapData.waveIdList;
            createObstacleNum = mSaveMapData.createObstacleNum;
        }
        var obstacleId = mapData.obstacleId;
        string obstacleName = $"{(int)curTheme}_map{obstacleId}";
        GameObject curMap = null;

        // In JSON map test mode sections are built by ZMapJsonController, except ids 6001, 6002,
        // 106001 and 106002, which come from the pool; RemoveMap and DestroyLocal test names
        // against the same ids to choose how to recycle.
        if (ZGameLauncher.instance.jsonMapTest && obstacleId != 6001 && obstacleId != 6002
                    && obstacleId != 106001 && obstacleId != 106002)
        {
            curMap = ZMapJsonController.Instance.CreateMap((int)curTheme, obstacleId);
        }
        else
        {
            curMap = PoolManager.instance.poolMap.DoSpawn(obstacleName, gameObject.transform, curTheme).gameObject;
            curMap.GetComponent<MapElement>().DoAddChild();
        }
        // Placed before m_count is incremented, so slot n sits at n * m_mapHight; e.g. the third
        // section (n = 2) at height 30 with the default 15.
        curMap.transform.position = new Vector3(0, m_count * m_mapHight);
        curMap.transform.parent = gameObject.transform;
        mapDataDic[curMap] = mapData;

        // The Point theme uses the bare effect name, other themes append their number. The Find
        // check avoids a second copy on a pooled section that kept its effect from an earlier
        // spawn.
        string effStarName = $"Effect_Stars{(curTheme == ThemeType.Point ? string.Empty : ((int)curTheme).ToString())}";
        if (curMap.transform.Find(effStarName + "(Clone)") == null)
        {
            var effStar = ZLoadManager.Load<GameObject>("Prefabs/GameEffect/" + effStarName);
            GameObject effStarObj = Instantiate(effStar);
            effStarObj.transform.position = curMap.transform.position;
            effStarObj.transform.parent = curMap.transform;
        }

        m_count++;
        m_maps.Add(curMap);
    }

    /// <summary>
    /// Chooses the next generated section id and returns it with the regular wave position. While
    /// isReadSimpleWave is true the second table starts at wave 1; once false it continues through
    /// its ids and waves until the table ends, then becomes null. After that the regular table runs
    /// from wave 1, moving on whenever a list is used up; e.g. list [3, 5, 7] yields 3, 5, 7, then
    /// the next wave's first id.
    /// </summary>
    public MapData GetObstacleId()
    {
        int obstacleId = 0;
        if (GetGameDataModule().isReadSimpleWave() && curCannonWave2 == null)
        {
            curCannonWave2 = ZModuleManager.GetExcelDataModule().getWave2ById(1);
            waveIdList2 = ZModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave2);

            createObstacle2Num++;
            // The counter is incremented before reading, so it equals the number of ids already
            // used.
            obstacleId = int.Parse(waveIdList2[createObstacle2Num - 1]);
        }
        else if (!GetGameDataModule().isReadSimpleWave() && curCannonWave2 != null)
        {
            if (createObstacle2Num == waveIdList2.Count)
            {
                createObstacle2Num = 0;
            // Row count of the second wave table, compared with ID + 1 to detect the last wave.
            int wave2Count = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Cannon_wave2ModelInstance()
                            .GetAllElements().Count;
                if (curCannonWave2.ID + 1 <= wave2Count)
                {
                    curCannonWave2 = ZModuleManager.GetExcelDataModule().getWave2ById(curCannonWave2.ID + 1);
                    waveIdList2 = ZModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave2);
                }
                else
                {
                    curCannonWave2 = null;
                }
            }
            if (curCannonWave2 != null)
            {
                createObstacle2Num++;
                obstacleId = int.Parse(waveIdList2[createObstacle2Num - 1]);
            }
        }
        // Also runs right after the second table ran out above, so that same call already gets a
        // regular id.
        if (!GetGameDataModule().isReadSimpleWave() && curCannonWave2 == null)
        {
            if (curCannonWave == null)
            {
                curCannonWave = ZModuleManager.GetExcelDataModule().getWaveById(1);
                waveIdList = ZModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave);

                createObstacleNum++;
                obstacleId = int.Parse(waveIdList[createObstacleNum - 1]);
            }
            else
            {
                if (createObstacleNum == waveIdList.Count)
                {
                    createObstacleNum = 0;
                    curCannonWave = ZModuleManager.GetExcelDataModule().getWaveById(curCannonWave.ID + 1);
                    waveIdList = ZModuleManager.GetExcelDataModule().getGroupIdList(curCannonWave);
                }

                createObstacleNum++;
                obstacleId = int.Parse(waveIdList[createObstacleNum - 1]);
            }
        }
        
        // Only the regular wave state is recorded; LoadMap(MapData) restores from it.
        return new MapData(curCannonWave, waveIdList, createObstacleNum, obstacleId);
    }

    /// <summary>
    /// Recycles the lowest section, m_maps[0]: JSON-built sections return their children to the
    /// pool and are destroyed, others go back to the map pool whole.
    /// </summary>
    public void RemoveMap()
    {
        MapElement element = m_maps[0].GetComponent<MapElement>();
        string mapName = element.name;
        if (ZGameLauncher.instance.jsonMapTest && !mapName.Contains("6001") && !mapName.Contains("6002")
                && !mapName.Contains("106002") && !mapName.Contains("106001"))
        {
            RecoverPoolMap(m_maps[0]);
        }
        else
        {
            m_maps[0].GetComponent<MapElement>().OnRecovery();
            PoolManager.instance.poolMap.DoDeSpawn(m_maps[0].transform);
        }
        m_maps.RemoveAt(0);
    }

    /// <summary>
    /// Tears down the controller: recycles the current theme's sections (other themes keep theirs
    /// in their own MapInfo), destroys the controller, background and ladder markers, and removes
    /// Builder's listeners. Unity's Destroy takes effect at the end of the frame, so the lines
    /// after it still run.
    /// </summary>
    public void DestroyLocal()
    {
        for (int i = 0; i < m_maps.Count; i++)
        {
            MapElement element = m_maps[i].GetComponent<MapElement>();
            string mapName = element.name;
            if (ZGameLauncher.instance.jsonMapTest && !mapName.Contains("6001") && !mapName.Contains("6002")
                && !mapName.Contains("106002") && !mapName.Contains("106001"))
            {
                RecoverPoolMap(m_maps[i]);
            }
            else
            {
                m_maps[i].GetComponent<MapElement>().OnRecovery();
                PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
            }
        }
        m_maps.Clear();
        Destroy(gameObject);
        if (m_mapBackground != null) { Destroy(m_mapBackground); }
        LadderProgress_Destroy();
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshCombosReach, e_RefreshCombosReach);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshCombosStarValue, e_RefreshCombosStarValue);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_UpdateAllCount, e_UpdateAllCount);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.e_RefreshDoubleScore, e_RefreshDoubleScore);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnRefreshTime, OnRefreshTime);
    }

    /// <summary>
    /// Returns each child element to the pool one by one; only the container object is destroyed.
    /// </summary>
    void RecoverPoolMap(GameObject mapObj)
    {
        MapElement mapElement = mapObj.GetComponent<MapElement>();
        mapElement.OnRecovery();
        int childCount = mapElement.children.Count;
        for (int i = 0; i < childCount; i++)
        {
            ElementObject elementObject = mapElement.children[i];
            elementObject.OnRecovery();
            PoolManager.instance.poolMap.DoDeSpawn(elementObject.transform);
        }
        Destroy(mapObj);
    }

    /// <summary>
    /// Returns the object named "Fristcannon", found in the scene or created empty under the
    /// current theme's section named "{theme}_map1" (left without a parent if no section has that
    /// name), then cached.
    /// </summary>
    public GameObject GetFirstCannon()
    {
        if (m_firestCannon == null)
        {
            m_firestCannon = GameObject.Find("Fristcannon");
            if (m_firestCannon != null)
            {
                m_firestCannon.transform.localPosition = new Vector3(0, -1.11f, 0);
            }
        }

        if (m_firestCannon == null)
        {
            m_firestCannon = new GameObject("Fristcannon");
            m_firestCannon.transform.localPosition = new Vector3(0, -1.11f, 0);
            var mapName = $"{(int) curTheme}_map1";
            for (int i = 0; i < m_maps.Count; i++)
            {
                if (m_maps[i].name == mapName)
                {
                    m_firestCannon.transform.parent = m_maps[i].transform;
                    m_firestCannon.transform.localPosition = new Vector3(0, -1.11f, 0);
                }
            }
        }
        return m_firestCannon;
    }

    /// <summary>
    /// Returns the cannon with the lowest y; null for an empty array.
    /// </summary>
    ZSBoomAbstract GetLastCannon(ZSBoomAbstract[] cannons)
    {
        ZSBoomAbstract lastCannon = null;
        for (int i = 0; i < cannons.Length; i++)
        {
            if (i == 0 || cannons[i].transform.position.y < lastCannon.transform.position.y)
            {
                lastCannon = cannons[i];
            }
        }
        return lastCannon;
    }

    public ZSBoomAbstract GetCannonAsID(int mapIndex, int cannonIndex)
    {
        // GetComponentsInChildren skips inactive objects by default, so sections of hidden themes
        // are not searched. mapIndex is compared with the section's level index, cannonIndex with the
        // cannon's index.
        MapElement[] mapArray = transform.GetComponentsInChildren<MapElement>();
        for (int j = 0; j < mapArray.Length; j++)
        {
            if (mapArray[j].m_Index == mapIndex)
            {
                ZSBoomAbstract[] cannons = mapArray[j].GetComponentsInChildren<ZSBoomAbstract>();
                for (int i = 0; i < cannons.Length; i++)
                {
                    if (cannons[i].m_index == cannonIndex)
                    {
                        return cannons[i];
                    }
                }
            }
        }
        // Falls back to GetFirstCannon when no section and cannon index pair matches.
        return GetFirstCannon().GetComponent<ZSBoomAbstract>();
    }

    /// <summary>
    /// Returns the current theme's sections to the pool and resets its counters and wave state, so
    /// sections restart at slot 0; isInit stays set, so LoadInstantiateMap won't reload this theme
    /// by itself.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < m_maps.Count; i++)
        {
            PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
        }
        m_maps.Clear();
        m_loadMapCount = 0;
        m_count = 0;
        if (m_mapBackground != null)
        {
            Destroy(m_mapBackground);
            m_mapBackground = null;
        }

        curCannonWave = null;
        curCannonWave2 = null;
        createObstacleNum = 0;
        createObstacle2Num = 0;
    }

    /// <summary>
    /// Replaces all sections of the current theme with a fresh run starting just above height mY.
    /// </summary>
    public void OnEnterCombosReach(float mY)
    {
        for (int i = 0; i < m_maps.Count; i++)
        {
            Collider[] colliders = m_maps[i].GetComponentsInChildren<Collider>();
            for(int j = 0; j < colliders.Length; j++)
            {
                // An effect is spawned at each collider's parent, shifted 1 unit lower on z, and
                // destroyed after one second.
                var box = colliders[j].transform.parent.gameObject;
                var boxEffect = PoolManager.instance.poolEffect.DoSpawnNew("Effect_Box01").gameObject;
                boxEffect.transform.position = box.transform.position + new Vector3(0,0,-1);
                KEngine.KAsync.Start()
                    .WaitForSeconds(1)
                    .Then(() =>
                    {
                        Destroy(boxEffect);
                    });
            }
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        //碎木箱
        for (int i = 0; i < m_maps.Count; i++)
        {
            PoolManager.instance.poolMap.DoDeSpawn(m_maps[i].transform);
            Destroy(m_maps[i]);
        }
        m_maps.Clear();
        // Next slot is the one above mY: e.g. mY 47 gives 47 / 15 = 3 (truncated), plus 1, slot 4
        // at height 60 with the default height; the 15 here is fixed, not m_mapHight.
        m_count = (int)(mY / 15) + 1;

        curCannonWave = null;
        curCannonWave2 = null;
        createObstacleNum = 0;
        createObstacle2Num = 0;

        // Set before the two loads; m_loadMapCount = m_count - 2 afterwards arms Update's trigger
        // again.
        isCombosMap = true;
        LoadMap();
        LoadMap();

        m_loadMapCount = m_count - 2;
    }

    /// <summary>
    /// Moves every current section to z = 60, keeping x and y.
    /// </summary>
    public void OnCloseChangePosition()
    {
        for (int i = 0; i < m_maps.Count; i++)
        {
            m_maps[i].transform.position = new Vector3(m_maps[i].transform.position.x, m_maps[i].transform.position.y, 60);
        }
    }

    /// <summary>
    /// Returns index unchanged.
    /// </summary>
    public int AdjustMapIndex(int index)
    {
        return index;
    }

    /// <summary>
    /// Adds a 6000 section at the next slot. In level mode the id is also inserted into _levelMaps
    /// at m_count, shifting later level indexes by one, levelMeters grows by 15 and the index is
    /// saved for replay after respawn; m_count == Count is allowed because List.Insert accepts an
    /// index equal to Count.
    /// </summary>
    public void OnCloseSprint()
    {
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level)
        {
            if (_levelMaps != null && _levelMaps.Count >= m_count)
            {
                _levelMaps.Insert(m_count, "6000");
                levelMeters = (_levelMaps.Count - 1) * 15;
                insertMapIndexs.Add(m_count);
            }
        }
        LoadMap(6000);
        if (ZModuleManager.GetGameController.m_mathchType == MatchType.Level && m_maps != null && m_maps.Count >= 1)
        {
            // Tags the inserted section with its list index, which is m_count - 1 after the load.
            m_maps[m_maps.Count - 1].GetComponent<MapElement>().m_Index = m_count - 1;
        }
        // Realigns the trigger so two sections lie ahead again.
        m_loadMapCount = m_count - 2;
    }

    /// <summary>
    /// Spawns a given section id at slot m_count; isRespawn is passed on to section creation.
    /// </summary>
    public void LoadMap(int obstacleId, bool isRespawn = false)
    {
        string obstacleName = $"{(int)curTheme}_map{obstacleId}";
        GameObject curMap = null;

        if (ZGameLauncher.instance.jsonMapTest && obstacleId != 6001 && obstacleId != 6002
                && obstacleId != 106002 && obstacleId != 106001)
        {
            curMap = ZMapJsonController.Instance.CreateMap((int)curTheme, obstacleId, isRespawn);
        }
        else
        {
            curMap = PoolManager.instance.poolMap.DoSpawn(obstacleName, gameObject.transform, curTheme).gameObject;
            curMap.GetComponent<MapElement>().DoAddChild(isRespawn);
        }
        curMap.transform.position = new Vector3(0, m_count * m_mapHight);
        curMap.transform.parent = gameObject.transform;
        //作为记录当前地图数据
        MapData mapData = GetObstacleId();
        mapDataDic[curMap] = mapData;

        Renderer[] rendererArr = curMap.GetComponentsInChildren<Renderer>();
        MapElement element = curMap.GetComponent<MapElement>();
        // Resets the tween of every ending trigger among the section's children.
        for(int childCount = element.children.Count, j = 0; j < childCount; j++)
        {
            if(element.children[j] is ObstacleTriggerLevelEnding)
            {
                (element.children[j] as ObstacleTriggerLevelEnding).OnTweenReset();
            }
        }
        //这里处理地图是否需要速度变化
        if(ZGameController.speedMultiply != 1)
        {
            // Sections spawned while the speed is scaled get the slow effect.
            element.SetSlowEffect();
        }
        m_count++;
        m_maps.Add(curMap);
    }

    //获取炮台集合 最低一组
    public ZSBoomAbstract FindBottomCannon()
    {
        // Searches all active cannons under the sections' parent, not only m_maps[0], and keeps
        // the lowest; null when there is no section or cannon. The starting lowY of 0 is replaced
        // by the first cannon.
        ZSBoomAbstract cannon = null;
        if (m_maps.Count > 0)
        {
            Transform mapsParent = m_maps[0].transform.parent;
            ZSBoomAbstract[] cannons = mapsParent.GetComponentsInChildren<ZSBoomAbstract>();
            float lowY = 0;
            for (int i = 0; i < cannons.Length; i++)
            {
                if (cannon == null || cannons[i].transform.position.y < lowY)
                {
                    cannon = cannons[i];
                    lowY = cannon.transform.position.y;
                }
            }
        }

        return cannon;
    }


    #region 

    /// <summary>
    /// Puts the four markers at heights from the ladder target: end = instantScore * 3 / Dis_Rate,
    /// minus saveScore * 3. E.g. instantScore 100, Dis_Rate 1 and saveScore 10 give end 300 and the
    /// 25% marker at 75 - 30 = 45; Update then moves them with DeployProgress.
    /// </summary>
    public void LadderProgress_Spawn()
    {
        float mCountEnd = ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore * 3 / ZModuleManager.GetGameDataModule().Dis_Rate;
        group_LadderProgress25 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress", transform);
        group_LadderProgress25.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress25.position = new Vector3(group_LadderProgress25.position.x, mCountEnd * 0.25f - ZModuleManager.GetGameController.saveScore * 3, group_LadderProgress25.position.z); ;
        group_LadderProgress25.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "25%";
        group_LadderProgress50 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress", transform);
        group_LadderProgress50.position = new Vector3(group_LadderProgress50.position.x, mCountEnd * 0.50f - ZModuleManager.GetGameController.saveScore * 3, group_LadderProgress50.position.z); ;
        group_LadderProgress50.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress50.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "50%";
        group_LadderProgress75 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdProgress", transform);
        group_LadderProgress75.position = new Vector3(group_LadderProgress75.position.x, mCountEnd * 0.75f - ZModuleManager.GetGameController.saveScore * 3, group_LadderProgress75.position.z); ;
        group_LadderProgress75.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress75.Find("Group_Info/lbl_Txt").GetComponent<UILabel>().text = "75%";
        group_LadderProgress100 = PoolManager.instance.poolEffect.DoSpawn("Effect_LdTarget", transform);
        group_LadderProgress100.position = new Vector3(group_LadderProgress100.position.x, mCountEnd - ZModuleManager.GetGameController.saveScore * 3, group_LadderProgress100.position.z); ;
        group_LadderProgress100.GetComponent<UIPanel>().enabled = true;
        group_LadderProgress100.GetComponent<Effect_LadderTarget>().DoInit();
    }

    /// <summary>
    /// Returns all four markers to the effect pool; the 25% field also marks whether they exist.
    /// </summary>
    public void LadderProgress_Destroy()
    {
        if (group_LadderProgress25 != null)
        {
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress25);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress50);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress75);
            PoolManager.instance.poolEffect.DoDeSpawn(group_LadderProgress100);
            group_LadderProgress25 = null;
            group_LadderProgress50 = null;
            group_LadderProgress75 = null;
            group_LadderProgress100 = null;
        }
    }

    /// <summary>
    /// Double-score bookkeeping filled by e_RefreshDoubleScore: values at the last toggle, at the
    /// start of the current double-score period, and totals over finished periods.
    /// </summary>
    private float ladder_doubleScoreCount;
    private float ladder_doubleScoreTotalCount_from;
    private float ladder_doubleScoreTotalCount_end;
    private float ladder_doubleScorePos;
    private float ladder_doubleScoreTotalPos_From;
    private float ladder_doubleScoreTotalPos_end;

    /// <summary>
    /// On start it records score and height; on end it adds the period's score gain and climbed
    /// height to the totals.
    /// </summary>
    private void e_RefreshDoubleScore(object mValue)
    {
        var isDoubleScore = (bool)mValue;
        ladder_doubleScoreCount = ZModuleManager.GetGameDataModule().AllCount;
        ladder_doubleScorePos = ZPlayerController.instance.transform.position.y;
        if (isDoubleScore)
        {
            ladder_doubleScoreTotalPos_From = ZPlayerController.instance.transform.position.y;
            ladder_doubleScoreTotalCount_from = ZModuleManager.GetGameDataModule().AllCount;
        }
        else
        {
            ladder_doubleScoreTotalCount_end += ZModuleManager.GetGameDataModule().AllCount - ladder_doubleScoreTotalCount_from;
            ladder_doubleScoreTotalPos_end += ZPlayerController.instance.transform.position.y - ladder_doubleScoreTotalPos_From;
        }
    }

    private void e_UpdateAllCount(object mValue)
    {
    }

    /// <summary>
    /// Aims mTarget at the player's y plus the score still missing to its share, scaled by 3 /
    /// Dis_Rate and halved during double score. E.g. instantScore 100, mProgress 0.5, mCount 20, no
    /// double score, Dis_Rate 1: (50 - 20) * 3 = 90 above the player. All four markers take x and z
    /// from the 25% marker.
    /// </summary>
    void DeployProgress(Transform mTarget, float mCount, float mPosPlayerY, float mProgress)
    {
        float doubleScore = ZModuleManager.GetGameDataModule().IsDoubleScore ? 2 : 1;
        float mYAdd = (ZModuleManager.GetLadderDataModule().LadderElement.LadderData.instantScore * mProgress - mCount) * 3 / doubleScore / ZModuleManager.GetGameDataModule().Dis_Rate;
        Vector3 mAim = new Vector3(group_LadderProgress25.position.x, mPosPlayerY + mYAdd, group_LadderProgress25.position.z);
        // Covers a deltaTime * 8 fraction of the remaining gap each frame, so the marker trails
        // and settles instead of jumping.
        mTarget.position = Vector3.Lerp(mTarget.position, mAim, Time.deltaTime * 8);
    }
    #endregion

    /// <summary>
    /// Level indexes of the sprint sections OnCloseSprint inserted in the current life.
    /// </summary>
    public static List<int> insertMapIndexs = new List<int>();
    /// <summary>
    /// One list per earlier life since the last fresh start, replayed in order by InitLevelMap on
    /// respawn.
    /// </summary>
    public static List<List<int>> insertMapsAll = new List<List<int>>();
}
