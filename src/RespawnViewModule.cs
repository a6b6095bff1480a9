/*
 * Drives the respawn popup shown when a round fails. ViewInit builds the prefab once, caches its
 * widgets by child name and wires the buttons. ViewOpen resets the widgets, fills the score text
 * and starts a seven-second countdown coroutine. The caller then picks which offers appear through
 * DeployVideo, DeployGold, DeployVideoAndGold or DeploySkill. The round ends either through
 * DoSkip, on timeout or the skip button, or through DoRespawn, reached by a paid diamond click, a
 * rewarded video result or the skill button. isClickRespawn and the shared _waitTime stop a second
 * respawn or a late click.
 */
using LocalModels.Bean;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RespawnViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    #region Game Object, Component|游戏物体、组件
    private GameObject m_gameobject;
    private Dictionary<string, GameObject> m_gameobjectDic;
    private UISprite pic_Respawn;
    private UILabel lbl_TryAgain;
    private UILabel lbl_Score;
    private UILabel lbl_Hint;
    private UILabel lbl_Stat;
    private TweenPosition m_ZheDang;
    private GameObject group_Video;
    private UIButton group_Gold;
    private UIButton group_Skill;
    private UILabel lbl_Gold;
    private UISprite sprite_icon_gold;
    private UISprite star_NotGold;
    private UILabel lbl_NotGold;
    private UILabel lbl_Above;

    /// <summary>
    /// Values stored in is_SwitchShow by DeployVideo and DeployGold, and ViewOpen resets it to 0.
    /// DeployVideoAndGold ends with the gold value because DeployGold runs second.
    /// </summary>
    private const int is_ShowVideo = 1;
    private const int is_ShowGold = 2;
    int is_SwitchShow = 0;
    /// <summary>
    /// Diamond cost of a gold respawn, kept across openings. DeployGold sets it to 5 when the
    /// respawn count is below 1 and adds 5 on each later call, so calls with counts 0, 1 and 2 give
    /// 5, 10 and 15.
    /// </summary>
    int respawnPrice;
    private TweenScale tweenScaleSkip;
    private UISprite timeSprite;
    private UISprite timeSprite1;
    private UILabel lbl_RespawnTime;
    private UILabel starNum, diamonNum;
    private TweenElement te_Time;
    private UIButton btn_BG;
    #endregion

    #region Variables|变量
    /// <summary>
    /// True while a rewarded video started from OnClick_Respawn is showing, and it blocks a second
    /// video click. OnViewVideo clears it on any non-null result.
    /// </summary>
    private bool isPlayingVideo;
    /// <summary>
    /// Marks that the pause and video listeners are registered. A repeated ViewOpen then adds them
    /// only once, and ViewClose removes them only if present.
    /// </summary>
    private bool isAddViewVideo;
    /// <summary>
    /// Set by the first DoRespawn of an opening, after which respawn, gold and skip clicks return
    /// early. ViewOpen and a resume from pause clear it.
    /// </summary>
    private bool isClickRespawn;
    /// <summary>
    /// Seconds left on the countdown, written by YieldShowRespawn. The gold and video handlers
    /// ignore clicks once it is below 0.1.
    /// </summary>
    private float _waitTime;

    #endregion

    #region Self Methods|私有方法

    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    public GameState GetGameState
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    /// <summary>
    /// 视图销毁方法
    /// </summary>
    public void ViewDestory()
    {

    }

    /// <summary>
    /// 视图初始化方法
    /// </summary>
    /// <returns></returns>
    public GameObject ViewInit()
    {
        // Each widget is looked up by child name in the collected dictionary, so a name missing
        // from the prefab throws KeyNotFoundException here.
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIRespawnUIView"));

        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);

        pic_Respawn = m_gameobjectDic["Pic_Respawn"].GetComponent<UISprite>();
        lbl_TryAgain = m_gameobjectDic["lbl_TryAgain"].GetComponent<UILabel>();
        lbl_Score = m_gameobjectDic["lbl_Score"].GetComponent<UILabel>();
        lbl_Hint = m_gameobjectDic["lbl_Hint"].GetComponent<UILabel>();
        lbl_Stat = m_gameobjectDic["lbl_Stat"].GetComponent<UILabel>();
        timeSprite = m_gameobjectDic["timeSprite"].GetComponent<UISprite>();
        timeSprite1 = m_gameobjectDic["timeSprite1"].GetComponent<UISprite>();
        starNum = m_gameobjectDic["starNum"].GetComponent<UILabel>();
        diamonNum = m_gameobjectDic["DiamondNum"].GetComponent<UILabel>();
        btn_BG = m_gameobjectDic["BG"].GetComponent<UIButton>();
        btn_BG.onClick.Add(new EventDelegate(OnClick_BG));
        m_ZheDang = m_gameobjectDic["Pic_Respawn"].GetComponent<TweenPosition>();

        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_AD"], new EventDelegate(OnClick_Respawn));
        ViewTools.subscribeButtonEvent(m_gameobjectDic["Btn_Skip"], new EventDelegate(OnClick_Skip));
        group_Skill = m_gameobjectDic["Btn_Skill"].GetComponent<UIButton>();
        group_Skill.onClick.Add(new EventDelegate(OnClick_SkillRespawn));
        // The video button is kept as a GameObject so ViewOpen and DeploySkill can toggle it
        // directly.
        group_Video = m_gameobjectDic["Btn_AD"];
        group_Gold = m_gameobjectDic["Btn_Gold"].GetComponent<UIButton>();
        group_Gold.onClick.Add(new EventDelegate(OnClick_Gold));

        lbl_Gold = m_gameobjectDic["lbl_Gold"].GetComponent<UILabel>();
        lbl_NotGold = m_gameobjectDic["lbl_NotGold"].GetComponent<UILabel>();
        tweenScaleSkip = m_gameobjectDic["Btn_Skip"].GetComponent<TweenScale>();
        lbl_Above = m_gameobjectDic["lbl_Above"].GetComponent<UILabel>();
        lbl_RespawnTime = m_gameobjectDic["lbl_RespawnTime"].GetComponent<UILabel>();
        sprite_icon_gold = m_gameobjectDic["sprite_icon_Gold"].GetComponent<UISprite>();
        star_NotGold = m_gameobjectDic["star_NotGold"].GetComponent<UISprite>();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnRefreshStar, OnRefreshStar);
        // Seeds the star label with the current count, so it is filled before the first refresh
        // event arrives. The handler casts its payload to int, so a non-int payload throws.
        OnRefreshStar(ZModuleManager.GetGameDataModule().StarCount);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, Refresh_diamond);
        // Same seeding for the diamond label.
        Refresh_diamond(ZModuleManager.GetGameDataModule().GetDiamond());
        return m_gameobject;
    }

    /// <summary>
    /// Runs on pause and resume, and its payload must be a bool. On resume the countdown is removed
    /// and restarted from seven seconds, and isClickRespawn is cleared so the buttons accept clicks
    /// again.
    /// </summary>
    public void On_ApplicationPause(object mValue)
    {
        bool isPaused = (bool)mValue;
        if (!isPaused)
        {
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);

            isClickRespawn = false;
            ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN_TIME, YieldShowRespawn());
        }
    }

    /// <summary>
    /// Show live interface
    /// 显示复活界面
    /// </summary>
    public void ViewOpen()
    {
        Umeng.GA.FailLevel("level" + ZModuleManager.GetLevelDataModule().GetCurrentLevelElement().data.index);


        // Per-opening state is reset before anything starts, so a respawn or video attempt from an
        // earlier opening does not block this one.
        isPlayingVideo = false;
        if (lbl_NotGold != null)
        {
            lbl_NotGold.gameObject.SetActive(false);
        }
        isClickRespawn = false;
        is_SwitchShow = 0;
        // isAddViewVideo stops a second ViewOpen before ViewClose from adding these listeners
        // twice.
        if (!isAddViewVideo)
        {
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = true;
            EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_OnOpenRespawnView, null);
        // The grow-in tween and the seven-second countdown run as separate coroutines under
        // different keys.
        ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN, WaitOnOpen());
        ZCoroutineController.CoroutineInit(ZCoroutineType.RESPAWN_TIME, YieldShowRespawn());
        te_Time = ViewTools.PlayTweenElement(te_Time, lbl_RespawnTime.transform, TweentriggerType._onRefresh, 0);
        lbl_TryAgain.text = ZLanguageManager.GetInfoByID(28);
        m_ZheDang.ResetToBeginning(false);
        // The shown score is AllCount truncated toward zero by the int cast, e.g. 87.6 becomes 87.
        lbl_Score.text = string.Empty + (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

        int maxScore = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

        // With a best of 100 and a current score of 80 the ratio is 0.8, so lbl_Stat shows the gap
        // 20. A current score of 120 takes the second branch and clears lbl_Stat. A best of 0
        // gives an infinite or NaN ratio rather than an exception, so the first branch is skipped.
        // The hint label ends up hidden in every branch.
        if ((float)currentScore / maxScore >= 0.7f && (float)currentScore / maxScore < 1)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
            lbl_Hint.text = ZLanguageManager.GetInfoByID(1033);
            lbl_Stat.text = (maxScore - currentScore).ToString();

        }
        else if (currentScore > maxScore)
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
            lbl_Stat.text = string.Empty;
        }
        else
        {
            lbl_Hint.gameObject.SetActive(false);
            lbl_Score.gameObject.SetActive(true);
        }

        // Gold and skill buttons start hidden, and the Deploy methods show the ones this respawn
        // offers.
        group_Gold.gameObject.SetActive(false);
        group_Skill.gameObject.SetActive(false);
        // The not-enough-diamonds label starts fully transparent with its fade rewound, so it only
        // appears when OnClick_Gold fails to pay.
        lbl_NotGold.GetComponent<TweenAlpha>().ResetToBeginning(false);
        lbl_NotGold.color = new Color(lbl_NotGold.color.r, lbl_NotGold.color.g, lbl_NotGold.color.b, 0);
        if (tweenScaleSkip != null)
        {
            tweenScaleSkip.ResetToBeginning(false);
            tweenScaleSkip.Play(true);
        }

        /// 判定是否可以显示视频复活按钮
        group_Video.SetActive(GameDataModule.IsCanVideoRespawn());

        // When the video button is shown, the gold button moves to x = -120 so both fit. Alone, it
        // sits centred at 0.
        float goldX = GameDataModule.IsCanVideoRespawn() ? -120 : 0;
        group_Gold.transform.localPosition = new Vector3(goldX, group_Gold.transform.localPosition.y, group_Gold.transform.localPosition.z);

        // One frame later, the play view's ladder info depth is set to one above this panel's
        // depth, e.g. panel depth 20 gives 21.
        KEngine.KAsync.Start().WaitForFrames(1)
            .Then(() =>
            {
                int ladderInfoDepth = m_gameobject.GetComponent<UIPanel>().depth + 1;
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(ViewNames.PLAY_VIEW).SetLadderInfoDepth(ladderInfoDepth);
            });

        // Overrides the earlier SetActive calls: the score label stays visible only in Infinite
        // matches.
        lbl_Score.gameObject.SetActive(ZModuleManager.GetGameController.m_mathchType == MatchType.Infinite);
    }

    private void OnRefreshStar(object mValue)
    {
        int starcount = (int)mValue;
        starNum.text = starcount.ToString();
    }

    private void Refresh_diamond(object mValue)
    {
        int diamondcount = (int)mValue;
        diamonNum.text = diamondcount.ToString();
    }
    /// <summary>
    /// 初始化视频复活界面
    /// </summary>
    public void DeployVideo()
    {
        // Records video mode and sends analytics events picked by the same score-ratio bands as
        // ViewOpen. A score below 70% of the best sends only the common event.
        is_SwitchShow = is_ShowVideo;
        int maxScore = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

        if ((float)currentScore / maxScore >= 0.7f && (float)currentScore / maxScore < 1)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI2);
        }
        else if (currentScore > maxScore)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoUI);
        }
        UmengUtils.m_builder.SendMessageByID(GAEventType.SHOWRESPAWN);
    }

    /// <summary>
    /// 技能复活按钮
    /// </summary>
    public void DeploySkill()
    {
        // Shows the free skill respawn in place of the video button.
        group_Skill.gameObject.SetActive(true);
        group_Video.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化钻石+视频复活界面
    /// </summary>
    /// <param name="mRespawnTimes"></param>
    public void DeployVideoAndGold(int mRespawnTimes)
    {
        // DeployGold runs last, so is_SwitchShow ends with the gold value.
        DeployVideo();
        DeployGold(mRespawnTimes);
    }

    /// <summary>
    /// 初始化钻石复活界面
    /// </summary>
    /// <param name="mRespawnTimes"></param>
    public void DeployGold(int mRespawnTimes)
    {
        is_SwitchShow = is_ShowGold;
        int maxScore = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
        int currentScore = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

        if ((float)currentScore / maxScore >= 0.7f && (float)currentScore / maxScore < 1)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI2);
        }
        else if (currentScore > maxScore)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.jinbiUI);
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.tanchujinbi);
        group_Gold.gameObject.SetActive(true);
        if (mRespawnTimes < 1)
        {
            respawnPrice = 5;
        }
        else
        {
            respawnPrice += 5;
        }

        // With a price of 10 the label reads -10.
        lbl_Gold.text = string.Format("-{0}", respawnPrice);

        sprite_icon_gold.spriteName = "jineng_zuanshi";
        star_NotGold.spriteName = "jineng_zuanshi";
        // When the balance is below the price, the game controller's isShowViewGold flag is raised
        // before any click.
        if (GetGameDataModule().GetDiamond() < respawnPrice)
        {
            GetGameState.GetGameController.isShowViewGold = true;
        }
    }

    /// <summary>
    /// Destroy a view
    /// 销毁视图
    /// </summary>
    public void ViewClose()
    {
        if (isAddViewVideo)
        {
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.On_ApplicationPause, On_ApplicationPause);
            isAddViewVideo = false;
            EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        }
        // Closing stops sound and removes the countdown, so a closed popup cannot trigger DoSkip
        // later.
        ZAudioManager.Instantiate().StopSound();
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
    }

    /// <summary>
    /// 动画包启动时从小变大的过渡效果
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitOnOpen()
    {
        // Every TweenScale under the popup, including the skip button's, is rewound and played
        // forward so the window grows in.
        TweenScale[] _tweeners = m_gameobject.GetComponentsInChildren<TweenScale>();
        for (int i = 0; i < _tweeners.Length; i++)
        {
            _tweeners[i].ResetToBeginning(false);
            _tweeners[i].PlayForward();
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Counts down from seven seconds once per frame and calls DoSkip when the time runs out. After
    /// 2.4 s, _waitTime is 4.6: the label shows 4 (truncated) and both fill sprites are at 4.6 / 7
    /// ≈ 0.66. The last frame can leave _waitTime slightly below zero, which the 0.1 click guards
    /// also catch.
    /// </summary>
    IEnumerator YieldShowRespawn()
    {
        _waitTime = 7f;
        while (_waitTime > 0)
        {
            _waitTime -= Time.deltaTime;
            int wholeSeconds = (int)_waitTime;
            lbl_RespawnTime.text = wholeSeconds.ToString();
            timeSprite.fillAmount = _waitTime / 7;
            timeSprite1.fillAmount = _waitTime / 7;
            yield return new WaitForEndOfFrame();
        }
        DoSkip();
    }

    /// <summary>
    /// Ends the round: stops the countdown, closes this view and has the game controller run
    /// DoOver.
    /// </summary>
    void DoSkip()
    {
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.RESPAWN);
        ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoOver();
    }

    /// <summary>
    /// Only the first call per opening does anything. It stops the countdown at once. After 5
    /// frames it runs RespawnDestroyController. After 5 more it fires OnRespawn, swaps views and
    /// calls the controller's DoRespawn. The start view is opened before this view is closed.
    /// </summary>
    void DoRespawn()
    {
        if (!isClickRespawn)
        {
            isClickRespawn = true;
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);

            KEngine.KAsync.Start().WaitForFrames(5)
                .Then(() =>
                {
                    ZModuleManager.GetGameController.RespawnDestroyController();
                })
                .WaitForFrames(5)
                .Then(() =>
                {
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRespawn, null);

                    ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);

                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.REPORT_VIEW);
                    ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.GAME_START_VIEW);
                    ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.RESPAWN);
                    ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).SetActiveLogo(false);
                    ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventKeys.OnChangeCameraSize, CameraSizeType.START));
                    ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/anniu");
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.OnRefreshMainViewUI, false);
                    EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_ShowProp, true);
                    ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME).GetGameController.DoRespawn();
                });
        }
    }

    /// <summary>
    /// 显示视频按钮
    /// </summary>
    private void DeployVideoBtn()
    {
        bool isVideoReady = IronSourceEvents.Instance.isReadyVideoAd();
        bool video = GetGameDataModule().AllCount >= 15 && isVideoReady;
    }
    /// <summary>
    /// A null payload is ignored, and any result other than Reward only clears isPlayingVideo. A
    /// Reward result sends analytics by score band, respawns, starts an interstitial load and
    /// records the video respawn in the game data module.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        if (mValue == null) return;
        isPlayingVideo = false;
        VideoCallBack videoResult = (VideoCallBack)mValue;
        if (videoResult == VideoCallBack.Reward)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.VIEWRESPAWNADS);

            int maxScore = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).HistoryScore();
            int currentScore = (int)ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).AllCount;

            if ((float)currentScore / maxScore >= 0.7f && (float)currentScore / maxScore < 1)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK2);
            }
            else if (currentScore > maxScore)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.fuhuoOK);
            }

            DoVideoReward();

            UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_VIDEO);

            IronSourceEvents.Instance.LoadInterstitial();
            GetGameDataModule().isRespawnVideo = true;
            GameDataModule.VideoRespawnOnce();
        }
    }

    /// <summary>
    /// 观看视频复活
    /// </summary>
    private void DoVideoReward()
    {
        DoRespawn();
    }

    /// <summary>
    /// IZViewInterface是第二层获取事件机制后设定本名
    /// 以后其他人可以更具模块名称找到本方法
    /// </summary>
    public string GetName()
    {
        return ViewNames.RESPAWN;
    }

    /// <summary>
    /// 这个方法时第三层，在event事件中会循环执行绑定了MessageEditor.cs中的所有对象
    /// 的RegisterEvents方法
    /// </summary>
    /// <param name="eventSystem"></param>
    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    /// <summary>
    /// 这个方法是第四层，在第三层绑定的方法会在执行MessageEditor.cs中DoEvent方法内执行注册的方法，
    /// </summary>
    /// <param name="eventObject"></param>
    public void OperateEvent(ZEventData eventObject)
    {
    }

    private void OnClick_Gold()
    {
        // Clicks are ignored after a respawn has started or with under 0.1 s left, so a payment
        // cannot start as the countdown ends.
        if (isClickRespawn || _waitTime < 0.1f)
        {
            return;
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjijinbi);

        GetGameState.GetGameController.isShowViewGold = true;

        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_zuanshifuhuo);
        // Charges the price as a negative diamond amount. On success the callback respawns.
        // Otherwise it shows the not-enough label, fades and moves it, hides it when the fade ends
        // and plays a failure sound.
        ViewTools.DoConsumption(-1 * respawnPrice, CurrencyType.Diamonds, (isPaid) =>
        {
            if (isPaid)
            {
                UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Diamond, respawnPrice.ToString());

                UmengUtils.m_builder.SendMessageByID(GAEventType.UI_zuanshifuhuook);
                DoRespawn();
            }
            else
            {
                lbl_NotGold.gameObject.SetActive(true);
                ExtendTools.TweenAlphaPlay(lbl_NotGold.transform, true, new EventDelegate(() =>
                {
                    lbl_NotGold.gameObject.SetActive(false);
                }), true);
                ExtendTools.TweenPosPlay(lbl_NotGold.transform, true, null, true);
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unLockFail");
            }
        });
    }


    private void OnClick_BG()
    {
    }

    /// <summary>
    /// Free respawn with no timer check here. DoRespawn's own isClickRespawn guard still stops a
    /// repeat.
    /// </summary>
    void OnClick_SkillRespawn()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.Revive_Free);
        DoRespawn();
    }
    void OnClick_Respawn()
    {
        // Ignored while a respawn or video is under way or when the countdown is nearly out.
        if (isClickRespawn || isPlayingVideo || _waitTime < 0.1f)
        {
            return;
        }

        UmengUtils.m_builder.SendMessageByID(GAEventType.dianjishipinfuhuo);

        // A true result from ShowConnectTips stops the click before any ad is requested.
        if (ViewTools.ShowConnectTips())
        {
            return;
        }

        bool isShowVideo = IronSourceEvents.Instance.isReadyVideoAd();
        // The countdown is removed only when an ad is ready, so the player cannot time out while
        // watching. Without an ad a prompt text appears and the timer keeps running.
        isPlayingVideo = isShowVideo;
        if (isShowVideo)
        {
            ZCoroutineController.RemoveCoroutine(ZCoroutineType.RESPAWN_TIME);
            IronSourceEvents.Instance.showVideoAD();
        }

        if (!isShowVideo)
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        }
    }

    void OnClick_Skip()
    {
        // A respawn already chosen goes on; the round is not ended under it.
        if (isClickRespawn)
        {
            return;
        }
        DoSkip();
    }
    #endregion

    public void OnLanguageChange(LanguageType languageType)
    {

    }
}
