using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The Facebook ranking on the main menu's Options page. Registered under ViewNames.m_RankingViewModule.
/// Logged in, it posts the best endless score and lists the app's kept scores; logged out, it offers
/// the login button.
/// </summary>
public class RankingViewModule : IZViewInterface, ZEventExecute
{
    GameObject m_gameobject;
    Dictionary<string, GameObject> m_gameobjectDic;
    GameObject btn_FBLogin;
    UIGrid grid;
    UICenterOnChild center;
    GameObject item;
    List<GameObject> rows = new List<GameObject>();

    public string GetName()
    {
        return ViewNames.m_RankingViewModule;
    }

    public GameObject ViewInit()
    {
        m_gameobject = Object.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIRankingUIView"));
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        btn_FBLogin = m_gameobjectDic["btn_FBLogin"];
        ViewTools.SetBtnFun(btn_FBLogin, OnClickLogin);
        grid = m_gameobjectDic["RankingGrid"].GetComponent<UIGrid>();
        center = grid.GetComponent<UICenterOnChild>();
        item = m_gameobjectDic["RankingItem"];
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_refreshFBLogin, e_refreshFBLogin);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_HandleFBRankingList, e_HandleFBRankingList);
        return m_gameobject;
    }

    public void ViewOpen()
    {
        Transform page = ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW).GetRankingView().transform;
        m_gameobject.transform.SetParent(page, false);
        e_refreshFBLogin(FBRanking.instance.IsLoginFB());
    }

    public void ViewClose()
    {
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

    void OnClickLogin(object obj)
    {
        e_refreshFBLogin(FBRanking.instance.IsLoginFB());
    }

    void e_refreshFBLogin(object isLogin)
    {
        btn_FBLogin.SetActive(!(bool)isLogin);
        if ((bool)isLogin)
        {
            FBRanking.instance.SendScore(ZModuleManager.GetGameDataModule().HistoryScore());
            FBRanking.instance.GetRankingList();
        }
    }

    /// <summary>
    /// One row per kept score of the Graph answer ({"data":[{"user":{"id","name"},"score"}]}), best
    /// first, each with its player's picture once fetched.
    /// </summary>
    void e_HandleFBRankingList(object raw)
    {
        rows.ForEach(Object.Destroy);
        rows.Clear();
        JsonData data = JsonMapper.ToObject((string)raw)["data"];
        for (int i = 0; i < data.Count; i++)
        {
            RankingPlayer player = new RankingPlayer();
            player.m_ID = (string)data[i]["user"]["id"];
            player.m_Name = (string)data[i]["user"]["name"];
            player.m_Score = (int)data[i]["score"];
            player.m_Index = i + 1;
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.SetActive(true);
            row.transform.Find("lbl_Rank").GetComponent<UILabel>().text = player.m_Index.ToString();
            row.transform.Find("lbl_Name").GetComponent<UILabel>().text = player.m_Name;
            row.transform.Find("lbl_Score").GetComponent<UILabel>().text = player.m_Score.ToString();
            UITexture head = row.transform.Find("tex_Head").GetComponent<UITexture>();
            player.ActionHandleIcon = texture => head.mainTexture = texture;
            player.DoRankingPlayer();
            rows.Add(row);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// Scrolls the list smoothly back to its best row (none until the ranking has come).
    /// </summary>
    public void SmoothGrid()
    {
        if (rows.Count > 0)
        {
            center.CenterOn(rows[0].transform);
        }
    }
}
