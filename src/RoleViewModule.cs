/*
 * Runs the role screen. It creates one RoleItemModule per role in the role data module under a
 * grid, listens for item-selection, star-up and normal-skill-upgrade events, and redraws the
 * detail panel for the item selected last. ViewInit must run first, because it finds every widget
 * by name, adds the button handlers and registers the listeners, and every other member reads the
 * fields it fills. Selecting an item sets currItem and calls DeployItemInfo. Clicking a
 * normal-skill slot copies that skill's level, caps, value and cost into the shared upNormal_
 * fields, which DeployUpNormalView and the upgrade button then read. The special-skill, new-skill,
 * upgrade and chip popups are GameObjects that are switched on and off, and CantDrag reports
 * whether any of the first three is open.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Language changes reach this view through OperateEvent, which ViewInit registers for the
/// onLanguageChange code; the two OnLanguageChange overloads do nothing.
/// </summary>
public class RoleViewModule : IZViewInterface, ILanguage, ZEventExecute
{
    public string GetName()
    {
        return ViewNames.Role;
    }
    public void ViewDestory()
    {
    }

    #region UI组件

    /// <summary>
    /// Parent grid for every RoleItemModule that ViewInit creates; setting repositionNow makes it
    /// lay them out again.
    /// </summary>
    private UIGrid uiGrid;
    /// <summary>
    /// Every created role item, in the order KToList returned. DeployItemInfo walks this list to
    /// unselect the others, and OperateEvent forwards language changes to each entry.
    /// </summary>
    private List<RoleItemModule> listRole = new List<RoleItemModule>();
    /// <summary>
    /// The item chosen last through On_SelectUIRoleItem, or null before any selection. Most
    /// handlers read currItem.myElement directly, so they expect a selection to have happened
    /// first.
    /// </summary>
    private RoleItemModule currItem;
    /// <summary>
    /// Static, so ViewOpen's one-time reparenting runs only once per process even if another
    /// instance of this class is created.
    /// </summary>
    private static bool isInit = false;

    private UILabel lbl_role_name;
    private UILabel lbl_SkillS_Info;
    private Transform model_Role;
    private Transform group_Target;
    private UISprite fill_Star;
    private UISprite fill_NormalSkill_1;
    private UISprite fill_NormalSkill_2;
    private UISprite fill_NormalSkill_3;
    private UISprite fill_NormalSkill_4;
    private UISprite fill_btn_NormalSkill_1;
    private UISprite fill_btn_NormalSkill_2;
    private UISprite fill_btn_NormalSkill_3;
    private UISprite fill_btn_NormalSkill_4;
    private UISprite pic_NormalIcon_1;
    private UISprite pic_NormalIcon_2;
    private UISprite pic_NormalIcon_3;
    private UISprite pic_NormalIcon_4;
    private UISprite Role_Icon;
    private UISprite pic_UpNormalSkill_Star;
    private UISprite pic_plus_1;
    private UISprite pic_plus_2;
    private UISprite pic_plus_3;
    private UISprite pic_plus_4;
    /// <summary>
    /// Ten level pips per normal skill. DeployItemInfo shows pip i only while that skill's
    /// attr_CurrHighest value is greater than i.
    /// </summary>
    private UISprite[] pic_normalSkill_1 = new UISprite[10];
    private UISprite[] pic_normalSkill_2 = new UISprite[10];
    private UISprite[] pic_normalSkill_3 = new UISprite[10];
    private UISprite[] pic_normalSkill_4 = new UISprite[10];
    private UISprite pic_Icon_SpecialSkill;
    private UISprite pic_skillIcon;

    private UILabel lbl_NewSkillInfo;
    private UILabel lbl_NewSkillName;
    private UILabel lbl_UpNormalSkill;
    private UILabel lbl_UpNormalSkill_Info;
    private UILabel lbl_UpNormalSkill_Star;
    private UILabel lbl_NewSkillInfo_1;
    private UIGrid grid_Specia_UnlockInfo_Star;
    /// <summary>
    /// Five requirement stars in the special-skill popup; the first unLock_skillSpecial_Star of
    /// them are shown.
    /// </summary>
    private UISprite[] lbl_Specia_UnlockInfo_Stars = new UISprite[5];
    private UnityEngine.GameObject lbl_Special_UnlockInfomation;

    private GameObject group_SpecialSkill;
    private GameObject Group_Unlock;
    private GameObject Group_Unlocked;
    private GameObject Group_NewSkill;
    private GameObject Group_UpNormalSkill;
    private GameObject Group_Special;
    private UISprite pic_SpecialIcon;
    private UILabel lbl_SpecialName;
    private UILabel lbl_SpecialInfo;
    private GameObject Group_Chip;
    private UISprite pic_Chip_Icon;
    private UILabel lbl_ChipName;
    private UILabel lbl_ChipNum;
    private UILabel lbl_ChipInfo;

    private UIButton btn_TurnChip;
    private UIButton btn_Unlock;
    private UIButton btn_UpNormalSkill;
    private UIButton btn_UpNormalSkill_Max;
    private UIButton btn_Fight;
    private UIButton btn_Fighted;
    private UIButton btn_LevelUp;
    private UIButton btn_LevelUpMax;

    private UISprite fill_Piece;
    private UISprite attr_SpecialSkill_BG_Null;
    private UISprite attr_SpecialSkill_BG_Unlock;
    private UISprite attr_SpecialSkill_BG_Unlocked;

    private UILabel lbl_Piece;
    private UILabel lbl_UpNormalSkill_Name;
    private UILabel lbl_UpNormalSkill_Lvl;
    private UILabel lbl_UpNormalSkill_StarNum;
    private UISprite pic_roleBattle;
    private UILabel lbl_LevelUp_On;
    private UILabel lbl_LevelUp_Off;
    private GameObject group_attr_Star;
    private GameObject Group_details;
    private TweenElement te_RefreshDetails;
    private static System.Action mr;

    #endregion
    private UISprite pic_PieceIcon;
    /// <summary>
    /// The role's five star sprites. Star i is visible when attr_Star is at least i + 1, and the
    /// star-up effect flies toward the parent of the newest one.
    /// </summary>
    private UISprite[] stars = new UISprite[5];
    private TweenElement te_UpStar;
    private UnityEngine.GameObject starGroup;
    private UILabel lblStarNumber;
    private UnityEngine.GameObject group_locked;

    /// <summary>
    /// Slot 1 to 4 of the normal skill whose upgrade panel was opened last. It is 0 before the
    /// first click, and then Refresh_RoleUpNormalSkill matches no case.
    /// </summary>
    private int upNormal_index;
    private float upNormal_currSkill_Value;
    private int upNormal_currSkill_Level;
    /// <summary>
    /// DeployUpNormalView compares the current level with both of these: below upNormal_CurrHighest
    /// the level can be bought, and below upNormal_Highest it cannot be bought yet.
    /// </summary>
    private int upNormal_CurrHighest;
    private int upNormal_Highest;
    /// <summary>
    /// Price of the next level, parsed from the skill's skillNeed list. It keeps the previous value
    /// when the list has no entry for the current level.
    /// </summary>
    private int upNormal_Cost;
    private string upNormal_Icon;
    private LocalModels.Bean.Z_Role_skill_Normal currNormalSkill;

    private TweenElement te_roleBattle;

    private UnityEngine.GameObject m_gameobject;
    /// <summary>
    /// Every object under roleUI, looked up by name string throughout this class; a missing name
    /// throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    private Dictionary<string, UnityEngine.GameObject> m_gameobjectDic;

    /// <summary>
    /// Finds every widget by name, adds click handlers, subscribes to three dispatcher events and
    /// the language event, and creates the role items. Calling it again would add each click
    /// handler a second time, since onClick.Add appends to a list.
    /// </summary>
    public UnityEngine.GameObject ViewInit()
    {
        // The view's root object comes from ZGameLauncher.instance.roleUI; this method does not
        // create it.
        m_gameobject = ZGameLauncher.instance.roleUI;
        m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.On_SelectUIRoleItem, On_SelectUIRoleItem);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleStarUp, Refresh_RoleStarUp);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_RoleUpNormalSkill, Refresh_RoleUpNormalSkill);
        uiGrid = m_gameobjectDic["UIGrid_Role"].GetComponent<UIGrid>();
        group_Target = m_gameobjectDic["group_RoleTarget"].transform;
        fill_Star = m_gameobjectDic["fill_Star"].GetComponent<UISprite>();
        fill_NormalSkill_1 = m_gameobjectDic["fill_NormalSkill_1"].GetComponent<UISprite>();
        fill_NormalSkill_2 = m_gameobjectDic["fill_NormalSkill_2"].GetComponent<UISprite>();
        fill_NormalSkill_3 = m_gameobjectDic["fill_NormalSkill_3"].GetComponent<UISprite>();
        fill_NormalSkill_4 = m_gameobjectDic["fill_NormalSkill_4"].GetComponent<UISprite>();
        // These read the UISprite on the skill buttons themselves. Their fill shows the current
        // cap against the maximum, while fill_NormalSkill_ shows the level reached.
        fill_btn_NormalSkill_1 = m_gameobjectDic["btn_NormalSkill_1"].GetComponent<UISprite>();
        fill_btn_NormalSkill_2 = m_gameobjectDic["btn_NormalSkill_2"].GetComponent<UISprite>();
        fill_btn_NormalSkill_3 = m_gameobjectDic["btn_NormalSkill_3"].GetComponent<UISprite>();
        fill_btn_NormalSkill_4 = m_gameobjectDic["btn_NormalSkill_4"].GetComponent<UISprite>();
        pic_plus_1 = m_gameobjectDic["pic_plus_1"].GetComponent<UISprite>();
        pic_plus_2 = m_gameobjectDic["pic_plus_2"].GetComponent<UISprite>();
        pic_plus_3 = m_gameobjectDic["pic_plus_3"].GetComponent<UISprite>();
        pic_plus_4 = m_gameobjectDic["pic_plus_4"].GetComponent<UISprite>();
        pic_roleBattle = m_gameobjectDic["pic_roleBattle"].GetComponent<UISprite>();
        group_attr_Star = m_gameobjectDic["attr_Star"];

        Group_details = m_gameobjectDic["Group_details"];
        // pic_PieceIcon is separate from Role_Icon. It shows the piece icon and is the start point of
        // the star-up effect.
        pic_PieceIcon = m_gameobjectDic["btn_NormalSkill_4 (1)"].GetComponent<UISprite>();
        m_gameobjectDic["fill_NormalSkill_4_BG"].GetComponent<UIButton>().onClick.Add(
            new EventDelegate(OnClick_NormalSkill_4_BG));
        // Widget names are numbered from 1, hence i + 1: slot 0 reads
        // lbl_Specia_UnlockInfo_Star_1.
        for (int i = 0; i < 5; i++)
        {
            lbl_Specia_UnlockInfo_Stars[i] =
                m_gameobjectDic[string.Format("lbl_Specia_UnlockInfo_Star_{0}", i + 1)].GetComponent<UISprite>();
        }

        // Each of the four skills has widgets pic_Normal_N_skill_1 to _10, filling slots 0 to 9 of
        // the matching array.
        for (int i = 0; i < 10; i++)
        {
            pic_normalSkill_1[i] =
                m_gameobjectDic[string.Format("pic_Normal_1_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_2[i] =
                m_gameobjectDic[string.Format("pic_Normal_2_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_3[i] =
                m_gameobjectDic[string.Format("pic_Normal_3_skill_{0}", i + 1)].GetComponent<UISprite>();
            pic_normalSkill_4[i] =
                m_gameobjectDic[string.Format("pic_Normal_4_skill_{0}", i + 1)].GetComponent<UISprite>();
        }

        // This grid is repositioned after the requirement stars are toggled in
        // OnClick_SpecialSkill.
        grid_Specia_UnlockInfo_Star = m_gameobjectDic["lbl_Specia_UnlockInfo_Star"].GetComponent<UIGrid>();
        lbl_Special_UnlockInfomation = m_gameobjectDic["lbl_Special_UnlockInfomation"];
        pic_NormalIcon_1 = m_gameobjectDic["pic_NormalIcon_1"].GetComponent<UISprite>();
        pic_NormalIcon_2 = m_gameobjectDic["pic_NormalIcon_2"].GetComponent<UISprite>();
        pic_NormalIcon_3 = m_gameobjectDic["pic_NormalIcon_3"].GetComponent<UISprite>();
        pic_NormalIcon_4 = m_gameobjectDic["pic_NormalIcon_4"].GetComponent<UISprite>();
        Role_Icon = m_gameobjectDic["Role_Icon"].GetComponent<UISprite>();
        pic_UpNormalSkill_Star = m_gameobjectDic["pic_UpNormalSkill_Star"].GetComponent<UISprite>();
        pic_SpecialIcon = m_gameobjectDic["pic_Specia_Icon"].GetComponent<UISprite>();
        lbl_SpecialName = m_gameobjectDic["lbl_Specia_Name"].GetComponent<UILabel>();
        lbl_SpecialInfo = m_gameobjectDic["lbl_Specia_Info"].GetComponent<UILabel>();
        attr_SpecialSkill_BG_Null = m_gameobjectDic["attr_SpecialSkill_BG_Null"].GetComponent<UISprite>();
        attr_SpecialSkill_BG_Unlock = m_gameobjectDic["attr_SpecialSkill_BG_Unlock"].GetComponent<UISprite>();
        attr_SpecialSkill_BG_Unlocked = m_gameobjectDic["attr_SpecialSkill_BG_Unlocked"].GetComponent<UISprite>();

        pic_Icon_SpecialSkill = m_gameobjectDic["pic_Icon_SpecialSkill"].GetComponent<UISprite>();
        fill_Piece = m_gameobjectDic["fill_Piece"].GetComponent<UISprite>();
        lbl_Piece = m_gameobjectDic["lbl_Piece"].GetComponent<UILabel>();
        starGroup = m_gameobjectDic["starGroup"];
        lblStarNumber = m_gameobjectDic["lblStartNumber"].GetComponent<UILabel>();
        pic_skillIcon = m_gameobjectDic["pic_skillIcon"].GetComponent<UISprite>();
        lbl_NewSkillInfo = m_gameobjectDic["lbl_NewSkillInfo"].GetComponent<UILabel>();
        lbl_NewSkillName = m_gameobjectDic["lbl_NewSkillName"].GetComponent<UILabel>();
        lbl_UpNormalSkill = m_gameobjectDic["lbl_UpNormalSkill"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Name = m_gameobjectDic["lbl_UpNormalSkill_Name"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Lvl = m_gameobjectDic["lbl_UpNormalSkill_Lvl"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Info = m_gameobjectDic["lbl_UpNormalSkill_Info"].GetComponent<UILabel>();
        lbl_UpNormalSkill_Star = m_gameobjectDic["lbl_UpNormalSkill_Star"].GetComponent<UILabel>();
        lbl_UpNormalSkill_StarNum = m_gameobjectDic["lbl_UpNormalSkill_StarNum"].GetComponent<UILabel>();
        lbl_LevelUp_On = m_gameobjectDic["lbl_LevelUp_On"].GetComponent<UILabel>();
        lbl_LevelUp_Off = m_gameobjectDic["lbl_LevelUp_Off"].GetComponent<UILabel>();

        Group_Special = m_gameobjectDic["Group_Special"];
        Group_NewSkill = m_gameobjectDic["Group_NewSkill"];
        // The popup object itself and its close button both close the new-skill popup.
        Group_NewSkill.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_CloseNewSkill));
        m_gameobjectDic["btn_CloseNewSkill"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_CloseNewSkill));
        group_SpecialSkill = m_gameobjectDic["attr_SpecialSkill"];
        Group_Unlock = m_gameobjectDic["Group_Unlock"];
        Group_Unlocked = m_gameobjectDic["Group_Unlocked"];
        Group_UpNormalSkill = m_gameobjectDic["Group_UpNormalSkill"];

        lbl_role_name = m_gameobjectDic["lbl_role_name"].GetComponent<UILabel>();
        lbl_NewSkillInfo_1 = m_gameobjectDic["lbl_NewSkillInfo (1)"].GetComponent<UILabel>();
        lbl_SkillS_Info = m_gameobjectDic["lbl_SkillS_Info"].GetComponent<UILabel>();

        btn_Fight = m_gameobjectDic["btn_Fight"].GetComponent<UIButton>();
        btn_Fighted = m_gameobjectDic["btn_Fighted"].GetComponent<UIButton>();
        btn_Fighted.onClick.Add(new EventDelegate(OnClick_Fighted));

        Group_Chip = m_gameobjectDic["Group_Chip"];
        pic_Chip_Icon = m_gameobjectDic["pic_Chip_Icon"].GetComponent<UISprite>();
        lbl_ChipName = m_gameobjectDic["lbl_Chip_Name"].GetComponent<UILabel>();
        lbl_ChipNum = m_gameobjectDic["lbl_Chip_Num"].GetComponent<UILabel>();
        lbl_ChipInfo = m_gameobjectDic["lbl_Chip_Info"].GetComponent<UILabel>();

        btn_TurnChip = m_gameobjectDic["btn_TurnChip"].GetComponent<UIButton>();
        m_gameobjectDic["btn_CloseChip"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_CloseChip));
        btn_TurnChip.onClick.Add(new EventDelegate(OnClick_TurnChip));

        btn_LevelUpMax = m_gameobjectDic["btn_LevelUpMax"].GetComponent<UIButton>();

        btn_Fight.onClick.Add(new EventDelegate(OnClick_Fight));
        group_locked = m_gameobjectDic["pic_roleLock"];

        m_gameobjectDic["btn_CloseSpecialSkill"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_CloseSpSkill));
        m_gameobjectDic["attr_SpecialSkill"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_SpecialSkill));

        m_gameobjectDic["btn_NormalSkill_1"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_NormalSkill_1));
        m_gameobjectDic["btn_NormalSkill_2"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_NormalSkill_2));
        m_gameobjectDic["btn_NormalSkill_3"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_NormalSkill_3));
        m_gameobjectDic["btn_NormalSkill_4"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_NormalSkill_4));
        m_gameobjectDic["btn_CloseUpNormalSkill"].GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(OnClick_CloseUpNormalSkill));

        btn_Unlock = m_gameobjectDic["btn_Unlock"].GetComponent<UIButton>();
        btn_Unlock.onClick.Add(new EventDelegate(OnClick_Unlock));
        btn_UpNormalSkill = m_gameobjectDic["btn_UpNormalSkill"].GetComponent<UIButton>();
        btn_UpNormalSkill.onClick.Add(new EventDelegate(OnClick_UpNormalSkill));
        btn_UpNormalSkill_Max = m_gameobjectDic["btn_UpNormalSkill_Max"].GetComponent<UIButton>();
        btn_UpNormalSkill_Max.onClick.Add(new EventDelegate(OnClick_UpNormalSkill_Max));
        btn_LevelUp = m_gameobjectDic["btn_LevelUp"].GetComponent<UIButton>();
        btn_LevelUp.onClick.Add(new EventDelegate(OnClick_LevelUp));

        // One item per role entry, created under the grid's transform.
        List<KeyValuePair<int, RoleDataElement>> roleList =
            ZModuleManager.GetRoleDataModule().dicRole.KToList();
        for (int i = 0; i < roleList.Count; i++)
        {
            RoleItemModule item = new RoleItemModule(roleList[i].Value, uiGrid.transform);
            listRole.Add(item);
        }

        for (int i = 0; i < 5; i++)
        {
            stars[i] = m_gameobjectDic[string.Format("fill_Star{0}", i + 1)].GetComponent<UISprite>();
        }

        // Asks the grid to lay out the freshly added items on its next update.
        uiGrid.repositionNow = true;
        // Only onLanguageChange is handled in OperateEvent; this call is what routes it here.
        ZEntity<ZEventManager>.GetEntity().EventRegister((int) EventCodeName.onLanguageChange, this);
        return m_gameobject;
    }

    /// <summary>
    /// Redraws the open upgrade panel one frame later by running the last slot's click handler
    /// again. That reloads level, caps, value and cost from the element, calls DeployUpNormalView
    /// and sends the tap report again.
    /// </summary>
    private void Refresh_RoleUpNormalSkill(object mValue)
    {
        KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
        {
            switch (upNormal_index)
            {
                case 1:
                    OnClick_NormalSkill_1();
                    break;
                case 2:
                    OnClick_NormalSkill_2();
                    break;
                case 3:
                    OnClick_NormalSkill_3();
                    break;
                case 4:
                    OnClick_NormalSkill_4();
                    break;
            }
        });
    }
    
    private void OnClick_UpNormalSkill_Max()
    {
    }

    private void OnClick_UpNormalSkill()
    {
        // Charges only when the level is below the current cap, the same condition under which
        // DeployUpNormalView can enable the button.
        if (upNormal_currSkill_Level < upNormal_CurrHighest)
        {
            // The cost is passed negated, so a cost of 10 goes in as -10. The skill rises only
            // when the callback reports success.
            ViewTools.DoConsumption(upNormal_Cost * -1, CurrencyType.star, isSucc =>
            {
                if (isSucc)
                {
                    currItem.myElement.UpNormalSkill(upNormal_index);
                }
            }, 0);
        }
    }

    private void OnClick_CloseUpNormalSkill()
    {
        Group_UpNormalSkill.SetActive(false);
    }

    private void OnClick_SpecialSkill()
    {
        // A role without a special skill leaves the popup closed.
        if (currItem.myElement.skill_Special != null)
        {
            Group_Special.SetActive(true);
            pic_SpecialIcon.spriteName = currItem.myElement.skill_Special.icon;
            lbl_SpecialName.text = ZLanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillName);
            lbl_SpecialInfo.text = ZLanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
            // The requirement line shows only while the special skill is still locked.
            lbl_Special_UnlockInfomation.SetActive(!currItem.myElement.IsunLock_skillSpecial);
            for (int i = 0; i < 5; i++)
            {
                // Shows as many stars as the unlock needs, for example 3 shows slots 0 to 2.
                // Values above 5 still show only the five slots.
                lbl_Specia_UnlockInfo_Stars[i].gameObject.SetActive(i <
                                                                    currItem.myElement.roleData.unLock_skillSpecial_Star);
            }

            // The grid lays out again because its children's active state changed.
            grid_Specia_UnlockInfo_Star.repositionNow = true;
            UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_SpecalSkill,
                currItem.myElement.skill_Special.ID.ToString());
        }
    }

    /// <summary>
    /// Copies slot 1's data into the shared upNormal_ fields and opens the upgrade panel; a locked
    /// role gets no panel.
    /// </summary>
    private void OnClick_NormalSkill_1()
    {
        if (!currItem.myElement.IsUnLock)
        {
            return;
        }

        upNormal_index = 1;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_1;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_1;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_1;
        upNormal_Highest = currItem.myElement.attr_Highest_1;
        currNormalSkill = currItem.myElement.skill_n1;
        // skillNeed is a ';'-separated cost list indexed by the current level. For "5;10;20" at
        // level 1 the cost is 10. At level 3 or higher no entry exists, so the old cost stays, and
        // a non-numeric entry makes int.Parse throw.
        string[] needs = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < needs.Length)
        {
            upNormal_Cost = int.Parse(needs[upNormal_currSkill_Level]);
        }

        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill,
            upNormal_index.ToString());
    }

    /// <summary>
    /// Same steps as slot 1, using the element's _2 values and skill_n2.
    /// </summary>
    private void OnClick_NormalSkill_2()
    {
        if (!currItem.myElement.IsUnLock)
        {
            return;
        }

        upNormal_index = 2;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_2;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_2;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_2;
        upNormal_Highest = currItem.myElement.attr_Highest_2;
        currNormalSkill = currItem.myElement.skill_n2;
        string[] needs = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < needs.Length)
        {
            upNormal_Cost = int.Parse(needs[upNormal_currSkill_Level]);
        }

        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill,
            upNormal_index.ToString());
    }

    /// <summary>
    /// Same steps as slot 1, using the element's _3 values and skill_n3.
    /// </summary>
    private void OnClick_NormalSkill_3()
    {
        if (!currItem.myElement.IsUnLock)
        {
            return;
        }

        upNormal_index = 3;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_3;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_3;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_3;
        upNormal_Highest = currItem.myElement.attr_Highest_3;
        currNormalSkill = currItem.myElement.skill_n3;
        string[] needs = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < needs.Length)
        {
            upNormal_Cost = int.Parse(needs[upNormal_currSkill_Level]);
        }

        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill,
            upNormal_index.ToString());
    }

    /// <summary>
    /// Same steps as slot 1, using the element's _4 values and skill_n4.
    /// </summary>
    private void OnClick_NormalSkill_4()
    {
        if (!currItem.myElement.IsUnLock)
        {
            return;
        }

        upNormal_index = 4;
        upNormal_currSkill_Value = currItem.myElement.attr_SkillValues_4;
        upNormal_currSkill_Level = currItem.myElement.attr_SkillNormal_4;
        upNormal_CurrHighest = currItem.myElement.attr_CurrHighest_4;
        upNormal_Highest = currItem.myElement.attr_Highest_4;
        currNormalSkill = currItem.myElement.skill_n4;
        string[] needs = currNormalSkill.skillNeed.Split(';');
        if (upNormal_currSkill_Level < needs.Length)
        {
            upNormal_Cost = int.Parse(needs[upNormal_currSkill_Level]);
        }

        DeployUpNormalView();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_NormalSkill,
            upNormal_index.ToString());
    }

    /// <summary>
    /// Fills the upgrade panel only from the upNormal_ fields and currNormalSkill, so one of the
    /// OnClick_NormalSkill_ handlers must run first.
    /// </summary>
    private void DeployUpNormalView()
    {
        Group_UpNormalSkill.SetActive(true);
        // The max-level branch below hides this button and shows the Max button, so both are reset
        // every time the panel opens.
        btn_UpNormalSkill.gameObject.SetActive(true);
        btn_UpNormalSkill_Max.gameObject.SetActive(false);
        lbl_UpNormalSkill_Name.text = string.Format("{0}",
            ZLanguageManager.GetInfoByID(currNormalSkill.skillName), upNormal_currSkill_Level);
        // The green +1 appears only while the level is below the absolute maximum.
        lbl_UpNormalSkill_Lvl.text = string.Format("Lv.{0} [00FF41FF]{1}[-]", upNormal_currSkill_Level,
            upNormal_currSkill_Level >= upNormal_Highest ? string.Empty : "+1");
        // The XXXX placeholder in the description is replaced with the current value in green NGUI
        // colour markup.
        string valueText = ZLanguageManager.GetInfoByID(currNormalSkill.skillDescribe).Replace("XXXX",
            "[00FF41FF]" + upNormal_currSkill_Value + "[-]");
        float nextValue = currItem.myElement.GetNextSkillValue(upNormal_index);
        // A next value of 0 shows no increase. Otherwise the difference is rounded to two
        // decimals, so 1.5 rising to 1.75 shows +0.25.
        string increaseText = nextValue == 0 ? string.Empty : string.Format("[00FF41FF]+{0}[-]",
            Math.Round(nextValue - upNormal_currSkill_Value, 2));
        lbl_UpNormalSkill_Info.text = string.Format("{0} {1}", valueText, increaseText);
        lbl_UpNormalSkill_Star.text = currItem.myElement.attr_Star.ToString();
        lbl_UpNormalSkill_StarNum.text = upNormal_Cost.ToString();
        // Three states are possible. Below the cap, the button is enabled only when enough star
        // currency exists. At the cap but below the maximum, it is disabled with text 1035. At the
        // maximum, the Max button replaces it.
        if (upNormal_currSkill_Level < upNormal_CurrHighest)
        {
            // Checks the same negated amount that DoConsumption later charges.
            if (ViewTools.IsenoughConsumption(CurrencyType.star, upNormal_Cost * -1, 0))
            {
                btn_UpNormalSkill.isEnabled = true;
                lbl_UpNormalSkill.text = string.Format("{1}", upNormal_Cost,
                    ZLanguageManager.GetInfoByID(1034));
            }
            else
            {
                btn_UpNormalSkill.isEnabled = false;
                lbl_UpNormalSkill.text = string.Format("{1}", upNormal_Cost,
                    ZLanguageManager.GetInfoByID(1034));
            }
        }
        else if (upNormal_currSkill_Level < upNormal_Highest)
        {
            btn_UpNormalSkill.isEnabled = false;
            lbl_UpNormalSkill.text = ZLanguageManager.GetInfoByID(1035);
        }
        else
        {
            btn_UpNormalSkill_Max.gameObject.SetActive(true);
            btn_UpNormalSkill.gameObject.SetActive(false);
            lbl_UpNormalSkill.text = ZLanguageManager.GetInfoByID(1036);
        }

        // The panel's icon comes from the skill record, not from the slot's own sprite.
        pic_UpNormalSkill_Star.spriteName = currNormalSkill.icon;
    }

    private void OnClick_CloseSpSkill()
    {
        Group_Special.SetActive(false);
    }

    private void OnClick_CloseChip()
    {
        Group_Chip.SetActive(false);
    }

    private void OnClick_TurnChip()
    {
        // The chip popup closes before the turntable view opens. Before the turntable has been
        // shown, only a log line is written.
        bool isTurntableShown =
            ZModuleManager.GetTurntableDataModule().IsAlreadyShowTurnTable();
        if (isTurntableShown)
        {
            Group_Chip.SetActive(false);
            ZEntity<ZViewSystemManager>.GetEntity().OpenView("m_TurntableViewModule");
        }
        else
        {
            Debug.Log("转盘还未开启");
        }
    }

    private void OnClick_CloseNewSkill()
    {
        Group_NewSkill.SetActive(false);
    }

    /// <summary>
    /// Stores this role as the selected one. The Fight and Fighted buttons and the battle tween
    /// change only when DeployItemInfo runs again.
    /// </summary>
    private void OnClick_Fight()
    {
        ZModuleManager.GetRoleDataModule().SetRoleSelectedID(currItem.myElement.roleData.ID);
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Battle);
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound", 1f);
    }

    /// <summary>
    /// Only reports the tap; the selection stays as it is.
    /// </summary>
    private void OnClick_Fighted()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_StandBy);
    }

    /// <summary>
    /// Unlocks directly when canUnlock is true. Otherwise it opens the chip popup with owned
    /// against required pieces, for example 12/30, and the role's piece icon.
    /// </summary>
    private void OnClick_Unlock()
    {
        if (currItem.myElement.canUnlock)
        {
            currItem.myElement.DoUnlock();
        }
        else
        {
            Group_Chip.SetActive(true);
            bool isTurntableShown = ZModuleManager.GetTurntableDataModule().IsAlreadyShowTurnTable();
            lbl_ChipName.text = ZLanguageManager.GetInfoByID(1246);
            lbl_ChipInfo.text = ZLanguageManager.GetInfoByID(1247);
            // A positive unlock_level adds a second line, formatted with that level.
            if (currItem.myElement.roleData.unlock_level > 0)
            {
                lbl_ChipInfo.text += "\n" + string.Format(ZLanguageManager.GetInfoByID(1261),
                                         currItem.myElement.roleData.unlock_level);
            }

            // The turntable button is usable only once the turntable has been shown.
            btn_TurnChip.isEnabled = isTurntableShown;
            lbl_ChipNum.text = string.Format("{0}/{1}", currItem.myElement.PieceNum,
                currItem.myElement.levelUpData.pieceNum);
            pic_Chip_Icon.spriteName =
                ZModuleManager.GetRoleDataModule().GetPieceIconAsRoleID(currItem.myElement.roleData.ID);
        }
    }

    private void OnClick_NormalSkill_4_BG()
    {
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_Pieces);
    }

    /// <summary>
    /// Asks the element to raise the star and reports the tap; this method changes no widget.
    /// </summary>
    private void OnClick_LevelUp()
    {
        currItem.myElement.DoStarUp();
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_Tap_Role_LevelUp);
    }

    private void On_SelectUIRoleItem(object mValue)
    {
        // The as-cast gives null for any payload of another type, and DeployItemInfo then returns
        // early.
        currItem = mValue as RoleItemModule;
        DeployItemInfo();
    }

    /// <summary>
    /// Plays the star-up display: the new-skill popup when this star grants one, then an effect
    /// that flies from the piece icon toward the newest star.
    /// </summary>
    private void Refresh_RoleStarUp(object mValue)
    {
        // Reads skill_Special, so IsNewSkillStar is expected to be true only for roles that have
        // one.
        if (currItem.myElement.IsNewSkillStar)
        {
            Group_NewSkill.SetActive(true);
            pic_skillIcon.spriteName = currItem.myElement.skill_Special.icon;
            lbl_NewSkillInfo.text = ZLanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
            lbl_NewSkillName.text = ZLanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillName);
            lbl_NewSkillInfo_1.text = ZLanguageManager.GetInfoByID(currItem.myElement.skill_Special.skillDescribe);
        }

        // The level-up button stays disabled until DeployItemInfo sets it from canLevelUp again.
        btn_LevelUp.isEnabled = false;
        // Indexes with attr_Star - 1, so attr_Star must be 1 to 5 here; 3 picks stars[2].
        Transform starTransform = stars[currItem.myElement.attr_Star - 1].transform;
        Transform upStarEffect = PoolManager.instance.poolEffect.DoSpawnNew("UIEffect_RoleUpStars", null, 0.9f);
        // Parented two levels above the star so that its local position shares a space with the
        // star's parent, which the tween below relies on.
        upStarEffect.parent = starTransform.parent.parent;
        upStarEffect.position = pic_PieceIcon.transform.position;
        // Each step waits for the end of a frame. First the layer is set and the effect hidden,
        // one frame later it is shown again, and one frame after that the tween is set up and
        // played.
        KEngine.KAsync.Start().WaitForEndOfFrame().Then(() =>
            {
                NGUITools.SetLayer(upStarEffect.gameObject, 5);
                upStarEffect.gameObject.SetActive(false);
            }).WaitForEndOfFrame()
            .Then(() => { upStarEffect.gameObject.SetActive(true); })
            .WaitForEndOfFrame()
            .Then(() =>
            {
                TweenPosition effectTween = upStarEffect.GetComponent<TweenPosition>();
                // from is read back as localPosition under starTransform.parent.parent. to is the
                // localPosition of starTransform.parent, a child of that same parent, so both use one
                // space.
                upStarEffect.position = pic_PieceIcon.transform.position;
                effectTween.from = upStarEffect.localPosition;
                effectTween.to = starTransform.parent.localPosition;
                // te_UpStar is passed in and replaced with the element the call returns.
                te_UpStar = ViewTools.PlayTweenElement(te_UpStar, upStarEffect, TweentriggerType._onRefresh, 0);
            });
    }

    /// <summary>
    /// Lets every role item, not only the selected one, react to the view opening.
    /// </summary>
    public void OnSelectRole()
    {
        for (int i = 0; i < listRole.Count; i++)
        {
            listRole[i].OnOpenView();
        }
    }

    /// <summary>
    /// Redraws the whole detail panel for currItem and returns untouched when no item or element is
    /// set.
    /// </summary>
    public void DeployItemInfo()
    {
        if (currItem == null || currItem.myElement == null)
        {
            return;
        }

        // Every item except currItem is unselected; currItem's own state is left to it.
        for (int i = 0; i < listRole.Count; i++)
        {
            if (currItem != listRole[i])
            {
                listRole[i].UnSelect();
            }
        }

        // The float cast avoids integer division, so 3 stars of 5 gives 0.6 instead of 0.
        fill_Star.fillAmount = ((float) currItem.myElement.attr_Star) / currItem.myElement.roleData.starMax;
        fill_NormalSkill_1.fillAmount =
            ((float) currItem.myElement.attr_SkillNormal_1) / currItem.myElement.attr_Highest_1;
        fill_NormalSkill_2.fillAmount =
            ((float) currItem.myElement.attr_SkillNormal_2) / currItem.myElement.attr_Highest_2;
        fill_NormalSkill_3.fillAmount =
            ((float) currItem.myElement.attr_SkillNormal_3) / currItem.myElement.attr_Highest_3;
        fill_NormalSkill_4.fillAmount =
            ((float) currItem.myElement.attr_SkillNormal_4) / currItem.myElement.attr_Highest_4;
        // A cap of 6 with a maximum of 10 fills 0.6 here, while the fills above use the level
        // reached.
        fill_btn_NormalSkill_1.fillAmount =
            ((float) currItem.myElement.attr_CurrHighest_1) / currItem.myElement.attr_Highest_1;
        fill_btn_NormalSkill_2.fillAmount =
            ((float) currItem.myElement.attr_CurrHighest_2) / currItem.myElement.attr_Highest_2;
        fill_btn_NormalSkill_3.fillAmount =
            ((float) currItem.myElement.attr_CurrHighest_3) / currItem.myElement.attr_Highest_3;
        fill_btn_NormalSkill_4.fillAmount =
            ((float) currItem.myElement.attr_CurrHighest_4) / currItem.myElement.attr_Highest_4;
        pic_NormalIcon_1.spriteName = currItem.myElement.skill_n1.icon;
        pic_NormalIcon_2.spriteName = currItem.myElement.skill_n2.icon;
        pic_NormalIcon_3.spriteName = currItem.myElement.skill_n3.icon;
        pic_NormalIcon_4.spriteName = currItem.myElement.skill_n4.icon;

        if (currItem.myElement.skill_Special != null)
        {
            pic_Icon_SpecialSkill.spriteName = currItem.myElement.skill_Special.icon;
        }

        Group_Unlocked.SetActive(currItem.myElement.IsUnLock);
        Group_Unlock.SetActive(!currItem.myElement.IsUnLock);

        // Only the role stored as selected shows Fighted instead of Fight.
        bool isSelectID = currItem.myElement.roleData.ID ==
                          ZModuleManager.GetRoleDataModule().RoleSelectedID;
        btn_Fight.gameObject.SetActive(!isSelectID);
        btn_Fighted.gameObject.SetActive(isSelectID);
        // The Max button and the level-up button are exclusive, chosen by IsMaxStar.
        btn_LevelUpMax.gameObject.SetActive(currItem.myElement.IsMaxStar);
        btn_LevelUp.gameObject.SetActive(!currItem.myElement.IsMaxStar);
        if (currItem != null)
        {
            // A locked role with a positive unlock_level shows the star count it needs instead of
            // the piece bar. Otherwise the bar shows owned over required pieces, so 12 of 30 fills
            // 0.4.
            if (currItem.myElement.roleData.unlock_level > 0 && !currItem.myElement.IsUnLock)
            {
                fill_Piece.gameObject.SetActive(false);
                starGroup.SetActive(true);
                lblStarNumber.text = "X " + currItem.myElement.roleData.needStar;
            }
            else
            {
                fill_Piece.gameObject.SetActive(true);
                starGroup.SetActive(false);
                lbl_Piece.text = string.Format("{0}/{1}", currItem.myElement.PieceNum,
                    currItem.myElement.levelUpData.pieceNum);
                fill_Piece.fillAmount =
                    ((float) currItem.myElement.PieceNum) / currItem.myElement.levelUpData.pieceNum;
            }
        }

        // Each plus mark follows NormalSkillCanUp for its slot.
        pic_plus_1.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(1));
        pic_plus_2.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(2));
        pic_plus_3.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(3));
        pic_plus_4.gameObject.SetActive(currItem.myElement.NormalSkillCanUp(4));


        if (currItem != null)
        {
            for (int i = 0; i < 5; i++)
            {
                // Star i is visible when attr_Star is at least i + 1, so 3 stars show slots 0 to
                // 2; null slots are skipped.
                if (stars[i] != null) stars[i].gameObject.SetActive(currItem.myElement.attr_Star >= i + 1);
            }
            pic_PieceIcon.spriteName =
                ZModuleManager.GetRoleDataModule().GetPieceIconAsRoleID(currItem.myElement.roleData.ID);
        }

        Role_Icon.spriteName = currItem.myElement.roleData.icon;

        lbl_role_name.text = ZLanguageManager.GetInfoByID(currItem.myElement.roleData.roleName);
        // Shows the special skill's name, or an empty text for roles without one.
        lbl_SkillS_Info.text = currItem.myElement.skill_Special == null
            ? string.Empty
            : ZLanguageManager
                .GetInfoByID(currItem.myElement.skill_Special.skillName);

        // All four special-skill widgets are hidden first so nothing from the previous role stays
        // visible. Then one background is shown, plus the icon when a special skill exists.
        attr_SpecialSkill_BG_Null.gameObject.SetActive(false);
        attr_SpecialSkill_BG_Unlock.gameObject.SetActive(false);
        attr_SpecialSkill_BG_Unlocked.gameObject.SetActive(false);
        pic_Icon_SpecialSkill.gameObject.SetActive(false);
        if (currItem.myElement.skill_Special != null)
        {
            pic_Icon_SpecialSkill.gameObject.SetActive(true);
            if (currItem.myElement.IsunLock_skillSpecial)
            {
                attr_SpecialSkill_BG_Unlocked.gameObject.SetActive(true);
            }
            else
            {
                attr_SpecialSkill_BG_Unlock.gameObject.SetActive(true);
            }
        }
        else
        {
            attr_SpecialSkill_BG_Null.gameObject.SetActive(true);
        }

        // The button state and both labels follow canLevelUp together, which also re-enables the
        // button that Refresh_RoleStarUp disabled.
        btn_LevelUp.isEnabled = currItem.myElement.canLevelUp;
        lbl_LevelUp_On.gameObject.SetActive(currItem.myElement.canLevelUp);
        lbl_LevelUp_Off.gameObject.SetActive(!currItem.myElement.canLevelUp);
        // For each skill, pip i is visible below the cap. Pips below the reached level get
        // jindutiao_02, and the rest up to the cap get jindutiao_01. With level 4 and cap 6, pips
        // 0-3 and 4-5 differ and pips 6-9 are hidden.
        for (int i = 0; i < 10; i++)
        {
            pic_normalSkill_1[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_1 > i);
            pic_normalSkill_2[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_2 > i);
            pic_normalSkill_3[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_3 > i);
            pic_normalSkill_4[i].gameObject.SetActive(currItem.myElement.attr_CurrHighest_4 > i);
            if (currItem.myElement.attr_SkillNormal_1 > i)
            {
                pic_normalSkill_1[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_1 > i)
            {
                pic_normalSkill_1[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_2 > i)
            {
                pic_normalSkill_2[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_2 > i)
            {
                pic_normalSkill_2[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_3 > i)
            {
                pic_normalSkill_3[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_3 > i)
            {
                pic_normalSkill_3[i].spriteName = "jindutiao_01";
            }

            if (currItem.myElement.attr_SkillNormal_4 > i)
            {
                pic_normalSkill_4[i].spriteName = "jindutiao_02";
            }
            else if (currItem.myElement.attr_CurrHighest_4 > i)
            {
                pic_normalSkill_4[i].spriteName = "jindutiao_01";
            }
        }

        // The battle tween plays for the selected role and is cleared for any other; the result is
        // kept in te_roleBattle for the next call.
        if (currItem.myElement.roleData.ID == ZModuleManager.GetRoleDataModule().RoleSelectedID)
        {
            te_roleBattle = ViewTools.PlayTweenElement(te_roleBattle, pic_roleBattle.transform, TweentriggerType._selected, 1);
        }
        else
        {
            te_roleBattle = ViewTools.ClearTweenElement(te_roleBattle, pic_roleBattle.transform, TweentriggerType._unSelect, 1);
        }
        // The lock overlay shows exactly while the role is locked.
        group_locked.SetActive(!currItem.myElement.IsUnLock);
        // Plays the detail panel's refresh tween once on every redraw.
        te_RefreshDetails = ViewTools.PlayTweenElement_Once(te_RefreshDetails, Group_details.transform, TweentriggerType._onRefresh, 0);
    }

    public void OnLanguageChange()
    {
    }

    public void OnLanguageChange(LanguageType languageType)
    {
    }

    /// <summary>
    /// On the first opening only, waits two frames, then moves the view under the game start view's
    /// role container at zero local position and rotation. It then sets the panel depths and puts
    /// the whole tree on layer 5.
    /// </summary>
    public void ViewOpen()
    {
        if (!isInit)
        {
            isInit = true;
            KEngine.KAsync.Start().WaitForFrames(1).Then(() =>
                {
                }).WaitForFrames(1)
                .Then(() =>
                {
                    m_gameobject.transform.parent = ZEntity<ZViewSystemManager>.GetEntity()
                        .GetViewModule<GameStartViewModule>(ViewNames.GAME_START_VIEW)
                        .GetRoleView().transform;
                    m_gameobject.transform.localPosition = UnityEngine.Vector3.zero;
                    m_gameobject.transform.localEulerAngles = UnityEngine.Vector3.zero;
                    // Of these four panels, Anchor_Center_Tips gets the highest depth and draws
                    // above the rest, followed by UIScrollView_Role, Anchor_TopLeft and
                    // Anchor_Center.
                    m_gameobjectDic["UIScrollView_Role"].GetComponent<UIPanel>().depth = 11011;
                    m_gameobjectDic["Anchor_TopLeft"].GetComponent<UIPanel>().depth = 11010;
                    m_gameobjectDic["Anchor_Center"].GetComponent<UIPanel>().depth = 11009;
                    m_gameobjectDic["Anchor_Center_Tips"].GetComponent<UIPanel>().depth = 11012;
                    NGUITools.SetLayer(m_gameobject, 5);
                });
        }
    }

    public void ViewClose()
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    /// <summary>
    /// Handles only onLanguageChange. It redraws the current selection when there is one, then
    /// forwards the change to every role item.
    /// </summary>
    public void OperateEvent(ZEventData eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int) EventCodeName.onLanguageChange:
                // The check is needed because a language change can arrive before any role has
                // been selected, while currItem is still null.
                if (currItem != null && currItem.myElement != null)
                {
                    DeployItemInfo();
                }

                for (int i = 0; i < listRole.Count; i++)
                {
                    listRole[i].OnLanguageChange();
                }

                break;
        }
    }

    /// <summary>
    /// True while the special-skill, new-skill or upgrade popup is active; comparing the last flag
    /// with isDrag, which is true, leaves its value unchanged.
    /// </summary>
    public bool CantDrag()
    {
        bool isDrag = true;
        return Group_Special.activeSelf || Group_NewSkill.activeSelf || Group_UpNormalSkill.activeSelf == isDrag;
    }
}
