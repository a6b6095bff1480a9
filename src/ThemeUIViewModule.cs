/*
 * Builds and drives the theme-selection screen: a scrolling grid of theme cards, one per entry in
 * the game data's theme dictionary. The card at the centre decides which theme the buttons act on,
 * and which background and scene effect fade in behind the view. ViewInit loads the prefab and
 * wires the grid's centre callback, the drag events and scroll tracking. ViewOpen parents the view
 * under the start screen's theme panel, snapshots the theme data list and calls RefreshTheme.
 * HandleOnCenterCallback records the centred card's index and data, and the use, try and unlock
 * handlers and CheckBGAndEff all read that shared state. Unlocking, ad rewards and centre changes
 * all end in CheckCurTheme, which rebuilds the cards and backgrounds.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using System;
using System.Linq;

public class ThemeUIViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    // UI相关
    GameObject m_gameobject;
    /// <summary>
    /// Child objects of the instantiated prefab, keyed by name; ViewInit reads ThemeItem, ThemeGrid
    /// and ThemeScrollView from it.
    /// </summary>
    Dictionary<string, GameObject> m_gameobjectDic;

    /// <summary>
    /// Pooled card instances where index i shows datas[i]; cards beyond datas.Count are hidden
    /// rather than destroyed, so the list only grows.
    /// </summary>
    List<ThemeItem> themesList = new List<ThemeItem>();
    UIGrid themeGrid;
    UICenterOnChild themeCenterOnChild;
    UICenterScale themeCenterScale;
    /// <summary>
    /// Template card taken from the prefab, kept inactive and cloned whenever themesList is shorter
    /// than datas.
    /// </summary>
    ThemeItem themeItem;
    /// <summary>
    /// Snapshot of the theme dictionary's values taken in ViewOpen; its order fixes both the card
    /// order and the mapping from card index to theme.
    /// </summary>
    List<ThemeDataModule.ThemeDataInfo> datas;

    /// <summary>
    /// Last object reported by the centre callback; a repeated report for the same object is
    /// ignored.
    /// </summary>
    GameObject centerObj;
    /// <summary>
    /// Index of the centred card in themesList and datas, used by up and down drags to pick the
    /// neighbour to centre on.
    /// </summary>
    int curCenterIndex;
    /// <summary>
    /// Data of the centred card; null until the first centre callback, and while null both
    /// CheckCurTheme and CheckBGAndEff return at once.
    /// </summary>
    ThemeDataModule.ThemeDataInfo centerThemeDataInfo;
    /// <summary>
    /// Set only when this screen requests a rewarded video, so the shared OnViewVideo event is
    /// acted on only for ads started here.
    /// </summary>
    public bool isViewVideo=false;
    public string GetName()
    {
        return ViewNames.ThemeUI;
    }
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }
    /// <summary>
    /// Looked up from the entity registry on every access.
    /// </summary>
    LocalModels.LocalModelManager localModelM => ZEntity<LocalModels.LocalModelManager>.GetEntity();

    public void ViewDestory()
    {
    }
    public GameObject ViewInit()
    {
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIThemeUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        // The grid object carries three components read here: layout, snap-to-centre and centre
        // scaling.
        themeItem = m_gameobjectDic["ThemeItem"].GetComponent<ThemeItem>();
        themeGrid = m_gameobjectDic["ThemeGrid"].GetComponent<UIGrid>();
        themeCenterOnChild = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterOnChild>();
        themeCenterScale = m_gameobjectDic["ThemeGrid"].GetComponent<UICenterScale>();

        // Routes each centring result into HandleOnCenterCallback, which is where the selected
        // theme is tracked.
        themeCenterScale.onCenter = this.HandleOnCenterCallback;


        // These listeners are registered once here rather than on each open, so both handlers
        // check curViewState to act only while the theme view is showing.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_End, e_OP_Drag_End);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_OP_Drag_Start, e_OP_Drag_Start);

        scrollview = m_gameobjectDic["ThemeScrollView"].GetComponent<UIScrollView>();
        // Sends an analytics event each time the user starts dragging the list.
        scrollview.onDragStarted += OnDragStarted_scrollview;
        return m_gameobject;
    }

    void OnDragStarted_scrollview()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Slide_Theme);
    }

    void e_OP_Drag_Start(object obj)
    {
        if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.ThemeView)
            return;
        // A drag start re-enables automatic recentring, which the drag-end handler switches off
        // for an up or down swipe.
        themeCenterOnChild.IsRecenter = true;
    }
    void e_OP_Drag_End(object obj)
    {

        // The drag sound plays for the theme, role and store views, but the centring logic below
        // runs only on the theme view.
        if (GetGameDataModule().curViewState == GameStartViewModule.ViewState.ThemeView ||
            GetGameDataModule().curViewState == GameStartViewModule.ViewState.RoleView || GetGameDataModule().curViewState == GameStartViewModule.ViewState.StoreView)
        {
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/target_01_sound", 1.0f);
        }

        if (GetGameDataModule().curViewState != GameStartViewModule.ViewState.ThemeView)
            return;
        // When the slider effect is off, the grid's own snapping is left to settle the centred
        // card.
        if (!GetGameDataModule().IsSliderEffect())
            return;
        // Up centres the next card (index +1), Down the previous one, and any other direction
        // recentres. Example: with four cards and index 3 centred, Up computes 4, which fails the
        // bound, so nothing moves.
        DragDirection dir = (DragDirection)obj;
        if (dir == DragDirection.Up)
        {
            // Recentring is switched off before the explicit CenterOn; the next drag start
            // switches it back on.
            themeCenterOnChild.IsRecenter = false;
            int next = curCenterIndex + 1;
            if (next < themesList.Count)
            {
                themeCenterOnChild.CenterOn(themesList[next].transform, true);
            }
        }
        else if (dir == DragDirection.Down)
        {
            themeCenterOnChild.IsRecenter = false;
            int previous = curCenterIndex - 1;
            // Both bounds are checked, so Down on index 0 does nothing.
            if (previous < themesList.Count && previous >= 0)
            {
                themeCenterOnChild.CenterOn(themesList[previous].transform, true);
            }
        }
        else
        {
            themeCenterOnChild.IsRecenter = true;
            themeCenterOnChild.Recenter();
        }
    }

    void HandleOnCenterCallback(GameObject centeredObject)
    {
        // Repeat reports for the same object are skipped, so the alpha fades and the refresh run
        // once per change of centre.
        if (centerObj != centeredObject)
        {
            // Before ViewOpen fills datas, or while there are no cards, centring changes nothing.
            if (datas == null || datas.Count == 0 || themesList.Count == 0)
                return;
            // A card's position in themesList is also its index into datas.
            int index = themesList.FindIndex(it => it.gameObject == centeredObject);
            // Cards beyond the data count are leftover hidden cards and never become the
            // selection.
            if (index >= datas.Count)
                return;
            for (int i = 0; i < themesList.Count; i++)
            {
                if (i == index)
                {
                    // The centred card gets the 0.5 to 1 alpha change, and every other card gets
                    // the reverse 1 to 0.5 change.
                    ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(), 0.5f, 1.0f, false, 0.5f, 0);
                    Z_Theme_sheet theme = localModelM.GetZ_Theme_sheetModelInstance().GetElementById((int)datas[i].type);
                    // The card effect is created lazily from the sheet's effName the first time
                    // the card is centred and reused afterwards; other cards only hide its parent.
                    if (themesList[i].eff_ == null)
                    {
                        themesList[i].eff_ = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/GameEffect/" + theme.effName));
                        themesList[i].eff_.transform.SetParent(themesList[i].eff_parent.transform);
                        themesList[i].eff_.transform.localPosition = Vector3.zero;
                    }
                    themesList[i].eff_parent.gameObject.SetActive(true);
                }
                else
                {
                    ViewTools.ChangeAlpha(themesList[i].GetComponent<UISprite>(), 1f, 0.5f, false, 0.5f, 0);
                    themesList[i].eff_parent.gameObject.SetActive(false);

                }
            }


            // The new centre is recorded before CheckCurTheme, because the refresh and the
            // background switch both read centerThemeDataInfo.
            centerThemeDataInfo = datas[index];
            centerObj = centeredObject;
            curCenterIndex = index;
            CheckCurTheme();
        }
    }


    /// <summary>
    /// The start screen's theme panel; this view is parented under it, and theme backgrounds are
    /// cloned inside it.
    /// </summary>
    Transform mainThemeView;
    UIScrollView scrollview;
    public void ViewOpen()
    {
        mainThemeView = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetThemeView().transform;
        // The scene's existing background is registered as the Point theme's entry, so
        // CheckBGAndEff never clones one for Point.
        bgDic[ThemeType.Point] = mainThemeView.Find("WindowBackground3");
        // After reparenting, local position, rotation and scale are reset so the view lines up
        // with the panel whatever its previous transform.
        m_gameobject.transform.parent = mainThemeView;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localEulerAngles = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;

        // Taken fresh on each open so that changes made elsewhere appear; ToList copies the values
        // in the dictionary's enumeration order.
        datas = GetGameDataModule().ThemeDM.themeDataDic.Values.ToList();
        RefreshTheme();
        // Clears any ad request left over from an earlier open before listening for video results
        // again.
        isViewVideo = false;
        // Paired with the removal in ViewClose, so video results reach this view only while it is
        // open.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo_Theme);
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }
    public void OperateEvent(ZEventData eventObject)
    {
    }





    /// <summary>
    /// 刷新主题
    /// </summary>
    public void RefreshTheme()
    {
        // Every card is hidden first, so leftovers beyond datas.Count stay hidden; then each data
        // entry reuses or clones a card and shows it again.
        for (int i = 0; i < themesList.Count; i++)
        {
            themesList[i].gameObject.SetActive(false);
        }
        // The template itself is never shown; only its clones are.
        themeItem.gameObject.SetActive(false);
        if (datas == null)
        {
            return;
        }
        for (int i = 0; i < datas.Count; i++)
        {
            // A card is cloned only when the pool runs short, and its buttons are wired at that
            // moment, since reused cards keep their handlers.
            if (i >= themesList.Count)
            {
                ThemeItem newThemeItem = GameObject.Instantiate(themeItem);
                newThemeItem.transform.SetParent(this.themeGrid.transform);
                newThemeItem.transform.localScale = Vector3.one;
                newThemeItem.transform.localPosition = Vector3.zero;
                // All four handlers act on centerThemeDataInfo rather than on the card that was
                // clicked, so the buttons always apply to the centred theme.
                ViewTools.SetBtnFun(newThemeItem.useBtn.gameObject, OnClickUse);
                ViewTools.SetBtnFun(newThemeItem.tryOneBtn.gameObject, OnClickTry_One);
                ViewTools.SetBtnFun(newThemeItem.unlockBtn.gameObject, OnClick_Unlock);
                ViewTools.SetBtnFun(newThemeItem.selectBtn.gameObject, OnClickTry_Select);
                themesList.Add(newThemeItem);
            }
            Z_Theme_sheet theme = localModelM.GetZ_Theme_sheetModelInstance().GetElementById((int)datas[i].type);
            Texture texture = Resources.Load<Texture>("GameTexture/Theme/" + theme.icon);
            themesList[i].texture.mainTexture = texture;
            themesList[i].nameLabel.text = ZLanguageManager.GetInfoByID(theme.nameIndex);

            // Unlocked cards show either the select state or the in-use state; locked cards show
            // their unlock cost instead.
            bool isUnlock = GetGameDataModule().ThemeDM.IsUnlockTheme(datas[i].type);
            themesList[i].lockObj.SetActive(!isUnlock);
            themesList[i].unlockObj.SetActive(isUnlock);
            if (isUnlock)//解锁
            {
                // Exactly one of select and unSelect is visible, and unSelect marks the theme
                // currently in use.
                themesList[i].selectBtn.gameObject.SetActive(!(GetGameDataModule().ThemeDM.curThemeType == datas[i].type));
                themesList[i].unSelectBtn.gameObject.SetActive(GetGameDataModule().ThemeDM.curThemeType == datas[i].type);
            }
            else //未解锁
            {
                // Use and try are hidden on locked cards; on unlocked cards they keep whatever
                // state they already have.
                themesList[i].useBtn.gameObject.SetActive(false);
                themesList[i].tryOneBtn.gameObject.SetActive(false);
                themesList[i].unlockCostLabel.text = theme.unlockCost.ToString();
            }

            themesList[i].gameObject.SetActive(true);
        }
        // Layout is redone once every card has been shown or hidden.
        themeGrid.enabled = true;
        themeGrid.Reposition();
        // The background and scene effect follow the centred theme after each refresh.
        CheckBGAndEff();
    }

    void OnClickUse(object obj)
    {
        // The use button and the select button both apply the centred theme in the same way.
        onClickUseCurTheme(obj);
    }

    void OnClickTry_One(object obj)
    {
        OnClickButton_Try_Theme(obj);
    }
    void OnClick_Unlock(object obj)
    {
        OnClickButton_UnLock_Theme(obj);
    }
    void OnClickTry_Select(object obj)
    {
        onClickUseCurTheme(obj);
    }

    /// <summary>
    /// 试一试主题按钮
    /// </summary>
    void OnClickButton_Try_Theme(object obj)
    {
        // Both analytics events fire on every tap, whether or not an ad is ready.
        UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_click);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try);
        if (IronSourceEvents.Instance.isReadyVideoAd())
        {
            // The flag is set before the ad is shown, so the OnViewVideo result can be matched to
            // this request.
            isViewVideo = true;
            IronSourceEvents.Instance.showVideoAD();
        }
        else
        {
            Debug.Log("loading video ......");
            // With no ad loaded, prompt text 1002 is shown and isViewVideo stays false.
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        }
    }

    void OnViewVideo_Theme(object mValue)
    {
        // Null results are ignored. Any other result ends the wait for this screen's ad, but only
        // Reward grants the try.
        if (mValue == null)
            return;

        if (!isViewVideo)
        {
            return;
        }
        isViewVideo = false;
        VideoCallBack callback = (VideoCallBack)mValue;
        if (callback == VideoCallBack.Reward)
        {
            // A reward grants one try of the centred theme and saves it, refreshes the cards, then
            // applies the theme and returns to the main view just as the use button does.
            centerThemeDataInfo.tryTimes = 1;
            GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
            CheckCurTheme();
            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_try_video_complete);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_try_complete);

            ZEventManager eventManager = ZEntity<ZEventManager>.GetEntity();
            eventManager.EventDistribute(new ZEventData((int)EventTypes.Theme_ChangeTheme, centerThemeDataInfo.type));
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.MainView);
        }
    }


    void OnClickButton_UnLock_Theme(object obj)
    {
        // The unlock cost comes from the sheet row keyed by the centred theme's type.
        Z_Theme_sheet theme = localModelM.GetZ_Theme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
        // Example: with 300 diamonds and a cost of 250, 250 is deducted and the theme is unlocked;
        // with 200, only prompt 1040 appears and nothing changes.
        if (GetGameDataModule().GetDiamond() >= theme.unlockCost)
        {
            GetGameDataModule().ChangeDiamond(-theme.unlockCost);
            // SaveThemeData runs before CheckCurTheme, so the rebuilt cards reflect the unlock.
            centerThemeDataInfo.unlockState = 1;
            GetGameDataModule().ThemeDM.SaveThemeData(centerThemeDataInfo);
            CheckCurTheme();
            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_unlock_star);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_unlock, ((int)centerThemeDataInfo.type).ToString());
        }
        else
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1040));
        }
    }

    void onClickUseCurTheme(object obj)
    {
        // Broadcasts a theme change carrying the centred type, then switches the start screen to
        // its main view; the clicked object passed in is not used.
        ZEventManager eventManager = ZEntity<ZEventManager>.GetEntity();
        eventManager.EventDistribute(new ZEventData((int)EventTypes.Theme_ChangeTheme, centerThemeDataInfo.type));
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectMainSubView, GameStartViewModule.ViewState.MainView);
    }

    public void CheckCurTheme()
    {
        // The refresh waits until some card has been centred at least once.
        if (centerThemeDataInfo == null)
            return;
        RefreshTheme();
    }

    /// <summary>
    /// Background per theme type, faded in for the centred theme; the Point entry is the scene's
    /// own background.
    /// </summary>
    Dictionary<ThemeType, Transform> bgDic = new Dictionary<ThemeType, Transform>();
    /// <summary>
    /// Scene effect per theme type, parented under that type's background.
    /// </summary>
    Dictionary<ThemeType, GameObject> bgEffDic = new Dictionary<ThemeType, GameObject>();
    void CheckBGAndEff()
    {
        if (centerThemeDataInfo == null)
            return;
        // A theme's background is cloned from the scene background once, the first time that theme
        // is centred; after that it is only faded.
        if (!bgDic.ContainsKey(centerThemeDataInfo.type))
        {
            Transform bg = mainThemeView.transform.Find("WindowBackground3");
            Transform newBg = GameObject.Instantiate(bg);
            newBg.SetParent(bg.parent);
            newBg.localPosition = Vector3.zero;
            newBg.localScale = Vector3.one;
            // The Point effect sits under the scene's own background, so the clone's copy of it goes.
            if (bgEffDic.ContainsKey(ThemeType.Point))
            {
                GameObject.Destroy(newBg.Find(bgEffDic[ThemeType.Point].name).gameObject);
            }
            UISprite sprite = newBg.GetComponent<UISprite>();
            Z_Theme_sheet element = localModelM.GetZ_Theme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
            // The clone's atlas and sprite name come from the theme's sheet row.
            sprite.atlas = Resources.Load<UIAtlas>("Atlas/" + element.bgAtlas);
            sprite.spriteName = element.bgName;
            bgDic[centerThemeDataInfo.type] = newBg;
        }
        // Each scene effect is created inactive; the loop below activates only the centred type's
        // effect.
        if (!bgEffDic.ContainsKey(centerThemeDataInfo.type))
        {
            Z_Theme_sheet element = localModelM.GetZ_Theme_sheetModelInstance().GetElementById((int)centerThemeDataInfo.type);
            GameObject eff = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/GameEffect/" + element.effNameScene));
            eff.transform.SetParent(bgDic[centerThemeDataInfo.type].transform);
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localScale = Vector3.one;
            eff.SetActive(false);
            UIPanelSort panelSort=eff.GetComponent<UIPanelSort>();
            // Where the effect has a UIPanelSort, that component is pointed at the main scroll
            // view's panel before Delay is called.
            if (panelSort!=null)
            {
                panelSort.m_panel= GameStartViewModule.m_MainScrollView.GetComponent<UIPanel>();
                panelSort.Delay();
            }
           
            bgEffDic[centerThemeDataInfo.type] = eff;
        }
        // Every known background fades: the centred type's from 0 to 1 and all others from 1 to 0,
        // and only the centred type's effect stays active.
        foreach (var v in bgDic)
        {
            if (v.Key == centerThemeDataInfo.type)
            {
                ViewTools.ChangeAlpha(v.Value.GetComponent<UISprite>(), 0, 1, false, 1f, 0);
            }
            else
            {
                ViewTools.ChangeAlpha(v.Value.GetComponent<UISprite>(), 1, 0, false, 1f, 0);
            }
            if (bgEffDic.ContainsKey(v.Key))
                bgEffDic[v.Key].SetActive(v.Key == centerThemeDataInfo.type);
        }
    }


    public void OnLanguageChange()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
