using UnityEngine;

/// <summary>
/// Starts the game: on the launcher object of the start scene, next to NGUI's "UI Root".
/// Awake makes the scene views; Start loads the tables, registers the data and view modules,
/// creates the game state and opens the main menu.
/// </summary>
public class ZGameLauncher : MonoBehaviour
{
    public static ZGameLauncher instance;

    /// <summary>NGUI's UI root; views go under it.</summary>
    public GameObject m_uiRoot;
    public Camera uiCamera;

    /// <summary>Scene views, taken by their modules' ViewInit; inactive until the view opens.</summary>
    public GameObject mainUI;
    public GameObject levelUI;
    public GameObject roleUI;
    public GameObject shopUI;
    public GameObject scoreUI;
    /// <summary>Panel of the role view.</summary>
    public UIPanel rolePanelUI;
    /// <summary>Sun effect of the main menu page.</summary>
    public GameObject sunEffect;

    /// <summary>Levels start through the prop picking view (CustomspassViewModule).</summary>
    public bool isOpenCustomspass = true;
    /// <summary>Test of the JSON map sections.</summary>
    public bool jsonMapTest = false;
    /// <summary>Test of the cannons: the report records the level or goes on to the next.</summary>
    public bool isDebugCannon = false;

    /// <summary>
    /// Cannon test: records a level index whose run ended without reaching the level's end.
    /// </summary>
    public static void RecordTestMap(int levelIndex)
    {
        Debug.Log("Cannon test: level " + levelIndex + " not finished");
    }

    void Awake()
    {
        instance = this;
        m_uiRoot = GameObject.Find("UI Root");
        uiCamera = m_uiRoot.GetComponentInChildren<Camera>();

        mainUI = CreateSceneView("Scene/MainUI");
        levelUI = CreateSceneView("Scene/LevelUI");
        roleUI = CreateSceneView("Scene/RoleUI");
        shopUI = CreateSceneView("Scene/ShopUI");
        scoreUI = CreateSceneView("Scene/ScoreUI");
        if (roleUI != null)
        {
            rolePanelUI = roleUI.GetComponent<UIPanel>();
        }
        GameObject sunLayout = Resources.Load<GameObject>("Scene/SunEffect");
        if (sunLayout != null)
        {
            sunEffect = Instantiate(sunLayout);
            sunEffect.name = sunLayout.name;
        }

        // The scene's web requests (starter pack settings, store, remote switches).
        gameObject.AddComponent<WWW_Add>();
        gameObject.AddComponent<WWW_Banner>();
        gameObject.AddComponent<IronSourceEvents>();
        // The scene's analytics objects.
        gameObject.AddComponent<UmengUtils>();
        gameObject.AddComponent<FlurryTools>();
        gameObject.AddComponent<BoxManager>();
    }

    /// <summary>
    /// The scene view of a layout, under the UI root and inactive; null when the layout is not there.
    /// </summary>
    private GameObject CreateSceneView(string path)
    {
        GameObject layout = Resources.Load<GameObject>(path);
        if (layout == null)
        {
            return null;
        }
        GameObject view = Instantiate(layout);
        view.name = layout.name;
        view.transform.SetParent(m_uiRoot.transform, false);
        view.SetActive(false);
        return view;
    }

    void Start()
    {
        // Tables first: the data modules read them when they are made, the views read the texts.
        ZEntity<LocalModels.LocalModelManager>.GetEntity();
        ZLanguageManager.LoadTable();

        ZEntity<ZEventManager>.GetEntity();
        ZDataSystemController dataSystem = ZEntity<ZDataSystemController>.GetEntity();
        ZViewSystemManager viewSystem = ZEntity<ZViewSystemManager>.GetEntity();

        dataSystem.RegisterData(new LanguageDataModule());
        dataSystem.RegisterData(new GameDataModule());
        dataSystem.RegisterData(new LevelDataModule());
        dataSystem.RegisterData(new LevelBoxDataModule());
        dataSystem.RegisterData(new PropsDataModule());
        dataSystem.RegisterData(new HomepageGiftDataModule());
        dataSystem.RegisterData(new RoleDataModule());
        dataSystem.RegisterData(new LadderDataModule());
        dataSystem.RegisterData(new BoxDataModule());
        dataSystem.RegisterData(new ShopDataModule());
        dataSystem.RegisterData(new TurntableDataModule());
        dataSystem.RegisterData(new ReadExcelDataModule());

        viewSystem.RegisterView(new GameStartViewModule());
        viewSystem.RegisterView(new LevelViewModule());
        viewSystem.RegisterView(new PlayViewModule());
        viewSystem.RegisterView(new RespawnViewModule());
        viewSystem.RegisterView(new ReportViewModule());
        viewSystem.RegisterView(new LadderViewModule());
        viewSystem.RegisterView(new LadderInstantViewModule());
        viewSystem.RegisterView(new ShopViewModule());
        viewSystem.RegisterView(new SurprisViewModule());
        viewSystem.RegisterView(new RoleViewModule());
        viewSystem.RegisterView(new RoleLockViewModule());
        viewSystem.RegisterView(new RoleGiftViewModule());
        viewSystem.RegisterView(new ThemeUIViewModule());
        viewSystem.RegisterView(new TipsUIViewModule());
        viewSystem.RegisterView(new TurntableViewModule());
        viewSystem.RegisterView(new TurntableTipsViewModule());
        viewSystem.RegisterView(new TutorialViewModule());
        viewSystem.RegisterView(new LevelBoxViewModule());
        viewSystem.RegisterView(new UIRoleUnlockViewModule());
        viewSystem.RegisterView(new UIRoleUnlockViewStarModule());
        viewSystem.RegisterView(new UIRoleUnlockViewVideoModule());
        viewSystem.RegisterView(new UIRoleUnlockViewLimitModule());
        viewSystem.RegisterView(new CustomspassViewModule());
        viewSystem.RegisterView(new Customspass_2ViewModule());
        viewSystem.RegisterView(new CustomspassVideoViewModule());
        viewSystem.RegisterView(new ColliderViewModule());
        viewSystem.RegisterView(new WarningViewModule());
        viewSystem.RegisterView(new RankingViewModule());
        viewSystem.RegisterView(new OpenBoxViewModule());
        viewSystem.RegisterView(new UIBoxWindowView());
        viewSystem.RegisterView(new SettingViewModule());
        viewSystem.RegisterView(new SaleViewModule());
        viewSystem.RegisterView(new SaleToolsViewModule());

        // The game state before the main menu: its view reads the game controller, and the
        // controller must hear On_EnterChapterLvl before the main menu does.
        ZEntity<GameApp>.GetEntity().AddState(StateNames.GAME, new GameState());

        viewSystem.OpenView(ViewNames.GAME_START_VIEW);
    }
}
