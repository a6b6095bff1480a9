/*
 * Shows a pop-up that offers a star reward for watching a rewarded video. ViewInit loads the
 * prefab and binds the video and close buttons; ViewOpen fills the labels and starts listening for
 * the shared video result, and ViewClose stops listening. A tap made while an ad is ready sets
 * isVideo. Only a Reward result that arrives while that flag is set starts a coroutine, which
 * after one second raises the star count by 100 and closes the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsUIViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    // UI相关
    GameObject m_gameObject;
    Dictionary<string, GameObject> m_gameobjectDic;

    UILabel titleLabel;
    UILabel numLabel;
    GameObject videoBtn;
    GameObject closeBtn;

    public string GetName()
    {
        return ViewNames.TipsUI;
    }
    /// <summary>
    /// Root object created by ViewInit; null before ViewInit runs.
    /// </summary>
    public GameObject Self { get { return m_gameObject; } }
    GameDataModule GetGameDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }
    public void ViewDestory()
    {
    }
    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UITipsUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameObject);
        titleLabel = m_gameobjectDic["TitleLabel"].GetComponent<UILabel>();
        numLabel = m_gameobjectDic["NumLabel"].GetComponent<UILabel>();

        videoBtn = m_gameobjectDic["ViewVideo"];
        closeBtn = m_gameobjectDic["CloseButton"];
        UIEventListener.Get(videoBtn).onClick = OnClickVideoBtn;
        UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        return m_gameObject;
    }

    public void ViewOpen()
    {
        titleLabel.text = ZLanguageManager.GetInfoByID(22);
        // The amount displayed here and the amount YieldDoVideoReward adds are separate literals,
        // both 100.
        numLabel.text = 100.ToString();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnVideoBack);
    }
    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnVideoBack);
    }
    public void RegisterEvents(ZEventManager eventSystem)
    {
        // Registers for language changes, which OperateEvent forwards to OnLanguageChange.
        eventSystem.EventRegister((int)EventTypes.Language_Change, this);
    }
    public void OperateEvent(ZEventData eventObject)
    {
        // Events that arrive before ViewInit has built the view are dropped.
        if (m_gameObject == null)
            return;
        switch ((EventTypes)eventObject.m_eventId)
        {
            case EventTypes.Language_Change:
                LanguageType languageType = (LanguageType)eventObject.m_eventObject;
                OnLanguageChange(languageType);
                break;
        }
    }

    /// <summary>
    /// True from a successful ad request until its Reward result, so video results meant for other
    /// screens are ignored.
    /// </summary>
    bool isVideo;
    /// <summary>
    /// 点击看视频按钮
    /// </summary>
    /// <param name="gameObject"></param>
    void OnClickVideoBtn(GameObject gameObject)
    {
        if (IronSourceEvents.Instance.isReadyVideoAd())
        {
            IronSourceEvents.Instance.showVideoAD();
            isVideo = true;

            UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold);
        }
        else
        {
            Debug.Log("loading video ......");
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
        }
    }

    void OnVideoBack(object result)
    {
        if (result == null)
            return;

        // Non-reward results leave isVideo set, so a later Reward result still pays out.
        if (!isVideo)
        {
            return;
        }
        VideoCallBack videoResult = (VideoCallBack)result;
        if (videoResult == VideoCallBack.Reward)
        {
            isVideo = false;
            DoVideoReward();
        }
    }

    void DoVideoReward()//视频奖励
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.theme_ViewVideo_Succs);
        UmengUtils.m_builder.SendMessageByID(GAEventType.Theme_videogold_complete);
        KEngine.KAsync.Start().Coroutine(YieldDoVideoReward());
    }
    IEnumerator YieldDoVideoReward()
    {
        // The grant happens one second after the reward callback.
        yield return new WaitForSeconds(1.0f);

        // The event carries the new total, not the increment: with 40 stars it sends 140.
        int newStarCount = ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME).StarCount + 100;
        ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventTypes.Player_AddStar, newStarCount));
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }


    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    /// <param name="gameObject"></param>
    void OnClickCloseBtn(GameObject gameObject)
    {
        // Closes the pop-up without granting anything.
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
    }
    public void OnLanguageChange(LanguageType languageType)
    {
    }
}
