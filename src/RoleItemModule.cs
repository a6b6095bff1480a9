/*
 * Builds one entry of the role list from a prefab, places it under the given parent and keeps its
 * widgets in step with a RoleDataElement and with the selected role ID held by the role data
 * module. The constructor finds child widgets by name, draws the stars, name and lock state, and
 * subscribes to dispatcher events for selection, unlock, star-up, skill upgrade, role pieces and
 * level unlock. Most handlers redraw part of the entry and, when the event concerns this role,
 * raise On_SelectUIRoleItem with this item. DeployStarsBG reads the board sprite set by
 * DeployUnlock and the active state set by Refresh_RoleSelectedID, so it is called after both.
 */
using System.Collections.Generic;
using UnityEngine;
/************************************
 * 文件名：UIRoleUI_ItemView.cs
 * 功能：角色列表里的角色类
 * ***********************************/
public class RoleItemModule
{

    /// <summary>
    /// Set in the constructor and replaced by DeployStar, which receives a freshly fetched element
    /// after a star-up.
    /// </summary>
    public RoleDataElement myElement;//自己的数据
    public UIToggle tog;
    //**************************************
    private UISprite fill_Star;
    private GameObject group_isSelect;
    private Transform group_Left, group_Right;
    private Transform Anchor_Right, Anchor_Left;
    private UISprite ground_Min, ground_Max;
    private UISprite Role_Item_RadPiont;
    private TweenElement te_Select, te_dataSelect;
    private UILabel lbl_Name_unselect, lbl_Name_selected, lbl_Name_locked;

    private UISprite pic_RoleUI_Item;

    private GameObject group_locked;
    //**************************************
    private UICenterOnClick centerOnClick;

    //**************************************
    private GameObject m_gameobject;//自己的根节点
    /// <summary>
    /// Filled in the constructor by collecting every child of the prefab, keyed by object name.
    /// </summary>
    private Dictionary<string/*控件名*/, GameObject/*控件*/> dic_Obj = new Dictionary<string, GameObject>();

    /// <summary>
    /// Both arrays hold exactly five entries, matching the prefab children fill_Star1..5 and
    /// pic_star1_bg..5 read in the constructor.
    /// </summary>
    private UISprite[] stars = new UISprite[5];
    private UISprite[] star_bgs = new UISprite[5];

    //*************************************
    public RoleItemModule(RoleDataElement mRole, Transform mParent)
    {
        myElement = mRole;

        //进行基本设置
        m_gameobject = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIRoleUI_ItemView"));
        m_gameobject.transform.parent = mParent;
        m_gameobject.transform.localPosition = Vector3.zero;
        m_gameobject.transform.localScale = Vector3.one;

        // Every later lookup indexes this dictionary directly, so a renamed or missing child in
        // the prefab throws KeyNotFoundException here in the constructor.
        dic_Obj = ViewTools.collectAllGameObjects(m_gameobject);

        centerOnClick = m_gameobject.GetComponent<UICenterOnClick>();

        group_locked = dic_Obj["Role_Item_Lock"];



        dic_Obj["pic_Icon"].GetComponent<UISprite>().spriteName = myElement.roleData.icon;


        //多语言
        lbl_Name_unselect = dic_Obj["lbl_Name_unselect"].GetComponent<UILabel>();
        lbl_Name_selected = dic_Obj["lbl_Name_selected"].GetComponent<UILabel>();
        lbl_Name_locked = dic_Obj["lbl_Name_locked"].GetComponent<UILabel>();

        lbl_Name_unselect.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);


        group_isSelect = dic_Obj["group_isSelect"];
        group_Left = dic_Obj["group_Left"].transform;
        group_Right = dic_Obj["group_Right"].transform;
        Anchor_Right = dic_Obj["Anchor_Right"].transform;
        Anchor_Left = dic_Obj["Anchor_Left"].transform;

        ground_Min = dic_Obj["ground_Min"].GetComponent<UISprite>();
        ground_Max = dic_Obj["ground_Max"].GetComponent<UISprite>();

        Role_Item_RadPiont = dic_Obj["Role_Item_RadPiont"].GetComponent<UISprite>();

        // The board sprite is taken as the parent of the red point, not looked up by name.
        pic_RoleUI_Item = Role_Item_RadPiont.transform.parent.GetComponent<UISprite>();


        for (int i = 0; i < 5; i++)
        {
            stars[i] = dic_Obj["fill_Star" + (i + 1)].GetComponent<UISprite>();
            star_bgs[i] = dic_Obj["pic_star" + (i + 1) + "_bg"].GetComponent<UISprite>();
        }


        // Stars are drawn from the element passed in; later redraws use an element fetched again
        // by ID.
        DeployStar(myElement);


        tog = m_gameobject.GetComponent<UIToggle>();
        tog.onChange.Add(new EventDelegate(OnToggleChange));

        //选中角色id变化的事件监听
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleSelectedID, Refresh_RoleSelectedID);
        // Applies the current selection at once, because the listener only reacts to later
        // changes; at this point DeployStarsBG still sees the prefab's board sprite until
        // DeployUnlock runs at the end.
        Refresh_RoleSelectedID(ZModuleManager.GetRoleDataModule().RoleSelectedID);
        //角色解锁的事件监听
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, Refresh_RoleUnlock);
        //升星的事件监听
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleStarUp, Refresh_RoleStarUp);
        //升级普通技能的事件监听
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUpNormalSkill, Refresh_RoleUpNormalSkill);

        //默认选中项
        if (myElement.roleData.ID == ZModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            // Only the stored selected role starts with its toggle on.
            tog.value = true;
        }

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.e_RefreshRolePiece, e_RefreshRolePiece);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUnlock, e_RefreshRolePiece);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_Unlock_Level, e_RefreshRolePiece);
        // The handler ignores its argument, so null is passed to draw the red point once at
        // creation.
        e_RefreshRolePiece(null);

        DeployName(myElement);
        DeployUnlock(myElement);

    }
    /// <summary>
    /// 通知刷新碎片
    /// </summary>
    /// <param name="mValue"></param>
    void e_RefreshRolePiece(object mValue)
    {
        // The red point is shown when the role, fetched again by its ID, reports HaveCanUnlock.
        Role_Item_RadPiont.gameObject.SetActive(ZModuleManager.GetRoleDataModule().GetRoleAsID(myElement.roleData.ID).HaveCanUnlock());
    }


    //*************************************
    #region 角色 toggle 切换
    void OnToggleChange()
    {
        int selectedID = ZModuleManager.GetRoleDataModule().RoleSelectedID;
        // ground_Max follows the stored selected ID rather than the toggle state.
        ground_Max.gameObject.SetActive(selectedID == myElement.roleData.ID);

        if (tog.value)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);


            // Tween track 0 belongs to the toggle; track 1, held in te_dataSelect, belongs to the
            // stored selection, so the two animate independently.
            te_Select = ViewTools.PlayTweenElement(te_Select, m_gameobject.transform, TweentriggerType._selected, 0);
        }
        else
        {
            te_Select = ViewTools.ClearTweenElement(te_Select, m_gameobject.transform, TweentriggerType._unSelect, 0);
        }
    }


    /// <summary>
    /// Only clears the toggle tween; the toggle value and stored selection are left as they are.
    /// </summary>
    public void UnSelect()
    {
        te_Select = ViewTools.ClearTweenElement(te_Select, m_gameobject.transform, TweentriggerType._unSelect, 0);
    }
    //*************************************

    #endregion

    #region 角色延长解锁 刷新canvas
    void Refresh_RoleUnlock(object mObject)
    {
        // The event payload is cast straight to int, so it must carry a boxed role ID.
        int id = (int)mObject;
        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
        }
        // Every item redraws its name and lock state, not only the one whose ID matched.
        DeployName(myElement);
        DeployUnlock(myElement);
    }
    #endregion

    #region 升星
    void Refresh_RoleStarUp(object mObject)
    {
        int _id = (int)mObject;
        if (_id == myElement.roleData.ID)
        {
            // Waits 0.9 seconds before redrawing the stars and re-raising the selection event.
            KEngine.KAsync.Start()
               .WaitForSeconds(0.9f)
             .Then(() =>
             {
                 DeployStar(ZModuleManager.GetRoleDataModule().GetRoleAsID(_id));

                 EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
             }); ;


        }
    }
    void DeployStar(RoleDataElement mElement)
    {
        myElement = mElement;
        for (int i = 0; i < 5; i++)
        {
            // A star shows when attr_Star reaches its 1-based position: with attr_Star 3, stars 0
            // to 2 show and 3 and 4 hide.
            stars[i].gameObject.SetActive(myElement.attr_Star >= i + 1);
        }
    }
    #endregion

    #region 角色选中项
    void Refresh_RoleSelectedID(object mObject)
    {
        int id = (int)mObject;

        // group_isSelect must be set before DeployStarsBG runs below, since that method reads its
        // activeInHierarchy.
        group_isSelect.SetActive(id == myElement.roleData.ID);

        ground_Max.gameObject.SetActive(id == myElement.roleData.ID);

        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);

            // When selected, the left and right groups swap anchors and snap to their origins; the
            // else branch restores them.
            group_Left.parent = Anchor_Right;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Left;
            group_Right.localPosition = Vector3.zero;

            // Anchor_Left x is -50 when selected and -40 otherwise, keeping its y and z.
            Anchor_Left.localPosition = new Vector3(-50, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_RoleIcon, id.ToString());
            te_dataSelect = ViewTools.PlayTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._selected, 1);
        }
        else
        {
            te_dataSelect = ViewTools.ClearTweenElement(te_dataSelect, m_gameobject.transform, TweentriggerType._unSelect, 1);

            group_Left.parent = Anchor_Left;
            group_Left.localPosition = Vector3.zero;
            group_Right.parent = Anchor_Right;
            group_Right.localPosition = Vector3.zero;
            Anchor_Left.localPosition = new Vector3(-40, Anchor_Left.localPosition.y, Anchor_Left.localPosition.z);
        }
        DeployName(myElement);
        DeployStarsBG();
    }
    #endregion

    #region 角色升级普通技能

    /// <summary>
    /// Only re-raises the selection event for this role; nothing on the entry is redrawn.
    /// </summary>
    void Refresh_RoleUpNormalSkill(object mObject)
    {
        int id = (int)mObject;
        if (id == myElement.roleData.ID)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.On_SelectUIRoleItem, this);
        }
    }
    #endregion

    #region 多语言
    /// <summary>
    /// Relabels all three name labels, since only one is visible at a time and DeployName may
    /// switch to another.
    /// </summary>
    public void OnLanguageChange()
    {

        lbl_Name_unselect.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_selected.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);
        lbl_Name_locked.text = ZLanguageManager.GetInfoByID(myElement.roleData.roleName);
    }
    #endregion

    //设置角色名字
    void DeployName(RoleDataElement mElement)
    {
        // All three are hidden first so that exactly one ends up visible.
        lbl_Name_locked.gameObject.SetActive(false);
        lbl_Name_selected.gameObject.SetActive(false);
        lbl_Name_unselect.gameObject.SetActive(false);

        if (!mElement.IsUnLock)
        {
            lbl_Name_locked.gameObject.SetActive(true);
        }
        else
        {
            if (ZModuleManager.GetRoleDataModule().RoleSelectedID == mElement.roleData.ID)
            {
                lbl_Name_selected.gameObject.SetActive(true);
            }
            else
            {
                lbl_Name_unselect.gameObject.SetActive(true);
            }

        }

    }
    //设置解锁锁定状态
    void DeployUnlock(RoleDataElement mElement)
    {

        // DeployStarsBG compares against this same sprite name, so both must use the same string.
        pic_RoleUI_Item.spriteName = mElement.IsUnLock ? "roleUI_board2" : "roleUI_board8";
        group_locked.SetActive(!mElement.IsUnLock);
        DeployStarsBG();
    }
    void DeployStarsBG()
    {
        for (var i = 0; i < star_bgs.Length; i++)
        {
            // The checks run in order: the unlocked board while the selection group is inactive
            // gives "001"; otherwise an unlocked role gets "DJXX2_01" if it is the stored
            // selection and "DJXX2_02" if not; a locked role gets "DJXX2_03".
            if (pic_RoleUI_Item.spriteName == "roleUI_board2" && !group_isSelect.activeInHierarchy)
                star_bgs[i].spriteName = "001";
            else if (myElement.IsUnLock)
            {
                if (myElement.roleData.ID == ZModuleManager.GetRoleDataModule().RoleSelectedID)
                {
                    star_bgs[i].spriteName = "DJXX2_01";
                }
                else
                {
                    star_bgs[i].spriteName = "DJXX2_02";
                }
            }
            else
                star_bgs[i].spriteName = "DJXX2_03";
        }
    }

    /// <summary>
    /// Used for the stored selected role only: turns its toggle on, runs OnToggleChange directly
    /// and centers the list on this item.
    /// </summary>
    public void OnOpenView()
    {
        if (myElement != null)
        {
            if (myElement.roleData.ID == ZModuleManager.GetRoleDataModule().RoleSelectedID)
            {
                tog.value = true;
                this.OnToggleChange();
                centerOnClick.SelectMe(null);
            }
        }
    }



}
