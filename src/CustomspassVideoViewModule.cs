/*
 * Offers a rewarded video to a player who lacks stars for a prop. Show stores the missing star
 * count and the callback in static fields, and the prompt texts on the registered view module,
 * then opens the view. While the view is open it listens for OnViewVideo, and a Reward result
 * grants the missing stars. The Close button and a rewarded video both close the view and answer
 * the callback, with false and true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers a video for the stars a prop costs when the player has too few (ViewNames.CustomspassUI_Video).
/// </summary>
public class CustomspassVideoViewModule : IZViewInterface
{
    /// <summary>
    /// Static so that Show can set them before the view opens; every instance shares them.
    /// </summary>
    private static int m_lackOfStarNum;
    private static Action<bool> m_callback;

    private GameObject m_gameObject;
    private Dictionary<string, GameObject> m_dic;
    private string m_propName;
    private string m_text;
    private string m_iconName;

    public static void Show(string propName, string text, string iconName, int lackOfStarNum, Action<bool> callback, PropsDataModule.PropType pType)
    {
        m_lackOfStarNum = lackOfStarNum;
        m_callback = callback;
        // The texts go onto the registered module before OpenView, because ViewOpen copies them
        // into the labels.
        CustomspassVideoViewModule view = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<CustomspassVideoViewModule>(ViewNames.CustomspassUI_Video);
        view.m_propName = propName;
        view.m_text = text;
        view.m_iconName = iconName;
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.CustomspassUI_Video);
    }

    public string GetName()
    {
        return ViewNames.CustomspassUI_Video;
    }

    public GameObject ViewInit()
    {
        m_gameObject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UICustomspassVideoUIView"));
        m_dic = ViewTools.collectAllGameObjects(m_gameObject);
        // The buttons are wired once, when the prefab is first instantiated.
        UIEventListener.Get(m_dic["btn_Video"]).onClick = OnClickVideo;
        UIEventListener.Get(m_dic["btn_Close"]).onClick = go => Close(false);
        return m_gameObject;
    }

    public void ViewOpen()
    {
        m_dic["lbl_PropName"].GetComponent<UILabel>().text = m_propName;
        m_dic["lbl_Text"].GetComponent<UILabel>().text = m_text;
        m_dic["Sprite_Icon"].GetComponent<UISprite>().spriteName = m_iconName;
        // The listener lives only while the view is open, since ViewClose removes it, so a video
        // watched elsewhere does not grant stars here.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    private void OnClickVideo(GameObject go)
    {
        // With no video ready, a prompt is shown and the view stays open.
        if (!IronSourceEvents.Instance.isReadyVideoAd())
        {
            ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1002));
            return;
        }
        IronSourceEvents.Instance.showVideoAD();
    }

    /// <summary>
    /// A finished video gives the stars that were lacking.
    /// </summary>
    private void OnViewVideo(object mValue)
    {
        // Only a Reward result counts; any other result leaves the view open and gives nothing.
        if (mValue != null && (VideoCallBack)mValue == VideoCallBack.Reward)
        {
            ViewTools.DoConsumption(m_lackOfStarNum, CurrencyType.star);
            Close(true);
        }
    }

    private void Close(bool rewarded)
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        // The view is closed before the callback runs.
        m_callback(rewarded);
    }

    public void ViewClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
    }

    public void ViewDestory()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }
}
