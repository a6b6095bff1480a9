/*
 * Shows one role card with its lock state and unlock button, and for the role with ID 8 a daily
 * countdown, and routes taps to the matching unlock view. SetData compares the role's unlock_level
 * with the next level ID read at that moment. For ID 8 it instead starts a one-second repeating
 * timer that switches between countdown and button. The countdown end is written to ModulePrefs
 * when no value is stored yet. HideUI turns the card into a preview where taps play one of three
 * animations, and Update keeps the skinned model drawn just before the panel's widgets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelRoleModule : MonoBehaviour
{
    public UIPanel panel;
    public SkinnedMeshRenderer skinMesh;
    public UIButton btnUnlock;
    public UILabel lblUnlock;
    public UISprite sprLock;
    public UISprite sprChest;
    public Transform role;
    public GameObject timeGroup;
    public UILabel lblTime;
    public Animator animator;
    private RoleDataElement roleData;
    private List<string> animNames = new List<string>()
    {
        "bomb_before","death_before","load_before"
    };
    private int currentLevel;
    private bool canClick = true;
    /// <summary>
    /// Set by On_RoleGiftTimer; OnUnlock reads it to choose between the limited-offer view and the
    /// video reward.
    /// </summary>
    private bool haveTime = true;

    private bool fromUI = false;

    private void Awake()
    {
        lblUnlock.text = ZLanguageManager.GetInfoByID(1250);
        sprChest.gameObject.SetActive(false);
    }

    public void SetData(RoleDataElement roleData, bool fromUI)
    {
        this.roleData = roleData;
        this.fromUI = fromUI;
        lblUnlock.text = ZLanguageManager.GetInfoByID(1250);
        // Read once here; OnUnlock compares against this value, so it is only refreshed when
        // SetData runs again.
        currentLevel = ZModuleManager.GetLevelDataModule().GetNextLevelID();
        timeGroup.SetActive(false);
        if (roleData.roleData.ID == 8)
        {
            sprLock.gameObject.SetActive(false);
            // Runs once at once so the card shows the right state before the first repeat;
            // CancelInvoke first keeps a second SetData from adding another repeating timer.
            On_RoleGiftTimer();
            CancelInvoke("On_RoleGiftTimer");
            InvokeRepeating("On_RoleGiftTimer", 0, 1);
        }
        else
        {
            CancelInvoke("On_RoleGiftTimer");
            // Example: unlock_level 10 with next level ID 12 shows the unlock button; unlock_level
            // 15 shows the lock sprite instead.
            if (roleData.roleData.unlock_level <= currentLevel)
            {
                sprLock.gameObject.SetActive(false);
                sprChest.gameObject.SetActive(false);
                btnUnlock.gameObject.SetActive(true);
            }
            else
            {
                sprLock.gameObject.SetActive(true);
                sprChest.gameObject.SetActive(false);
                btnUnlock.gameObject.SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        CancelInvoke("On_RoleGiftTimer");
    }

    /// <summary>
    /// Seconds until the stored end time, negative once it has passed. The stored string defaults
    /// to "0", which makes the getter write today's local 23:59:59 as a file time. The value is not
    /// rewritten here afterwards, so once that moment passes Left stays at or below zero. A
    /// non-numeric stored string makes Convert.ToInt64 throw.
    /// </summary>
    private int Left
    {
        get
        {
            long endFileTime = Convert.ToInt64(ModulePrefs.GetString("role_end_time", "0"));
            if (endFileTime == 0)
            {
                DateTime now = DateTime.Now;
                endFileTime = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59).ToFileTime();
                ModulePrefs.SetString("role_end_time", endFileTime.ToString());
            }
            DateTime endTime = DateTime.FromFileTime(endFileTime);
            return (int)(endTime - DateTime.Now).TotalSeconds;
        }
    }

    private void On_RoleGiftTimer()
    {
        int secLeft = Left;
        // The countdown and the unlock button are never shown together.
        if (secLeft > 0)
        {
            haveTime = true;
            lblTime.text = new System.TimeSpan(0, 0, secLeft).ToString();
            btnUnlock.gameObject.SetActive(false);
            timeGroup.SetActive(true);
        }
        else
        {
            haveTime = false;
            btnUnlock.gameObject.SetActive(true);
            timeGroup.SetActive(false);
        }
    }

    public HomepageGiftDataModule HomePageDM
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift); }
    }

    /// <summary>
    /// Preview mode: overlays are hidden, the gift countdown stops, normal unlock taps are blocked,
    /// and fromUI makes taps play animations instead.
    /// </summary>
    public void HideUI()
    {
        CancelInvoke("On_RoleGiftTimer");
        sprLock.gameObject.SetActive(false);
        sprChest.gameObject.SetActive(false);
        btnUnlock.gameObject.SetActive(false);
        timeGroup.SetActive(false);
        canClick = false;
        panel.sortingOrder = 2;
        fromUI = true;
    }

    private void Update()
    {
        // Keeps the model one render queue below the panel's first queue so it renders before the
        // panel's widgets; each write runs only when the value differs.
        if (skinMesh.material.renderQueue != panel.startingRenderQueue - 1)
            skinMesh.material.renderQueue = panel.startingRenderQueue - 1;
        if (fromUI && skinMesh.sortingOrder != panel.sortingOrder)
            skinMesh.sortingOrder = panel.sortingOrder;
        // Rewritten every frame, so a language change shows on the next frame.
        lblUnlock.text = ZLanguageManager.GetInfoByID(1250);
    }

    public void OnUnlock()
    {
        if (fromUI)
        {
            // Random.Range with int arguments excludes the maximum, so the index is 0, 1 or 2.
            int index = UnityEngine.Random.Range(0, animNames.Count);
            animator.Play(animNames[index]);
        }
        else
        {
            if (!canClick)
                return;
            // Role ID 8 opens the limited view while the countdown runs; after it ends, the video
            // reward is granted directly.
            if (roleData.roleData.ID == 8)
            {
                if (haveTime)
                {
                    ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.UIRoleUnlockViewLimitModule);
                    ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<UIRoleUnlockViewLimitModule>(ViewNames.UIRoleUnlockViewLimitModule).SetData(roleData);
                }
                else
                {
                    DoVideoReward();
                }
            }
            else if (roleData.roleData.unlock_level <= currentLevel)
            {
                // Reached when unlock_level is at or below the currentLevel stored by SetData;
                // otherwise the plain unlock view opens.
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.UIRoleUnlockViewStarModule);
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<UIRoleUnlockViewStarModule>(ViewNames.UIRoleUnlockViewStarModule).SetData(roleData);
            }
            else
            {
                ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.UIRoleUnlockViewModule);
                ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<UIRoleUnlockViewModule>(ViewNames.UIRoleUnlockViewModule).SetData(roleData);
            }
        }
    }

    void DoVideoReward()
    { 
        UmengUtils.m_builder.SendMessageByID(GAEventType.UI_ciriok_cishu, roleData.roleData.ID.ToString()); //ciriok次数统计事件
        UmengUtils.m_builder.SendFirstMessageByID(GAEventType.UI_ciriok_renshu, roleData.roleData.ID.ToString()); //ciriok人数统计事件

        ViewTools.DoConsumption(-1, CurrencyType.Role, null, roleData.roleData.ID);
        ZModuleManager.GetRoleDataModule().SetRoleSelectedID(roleData.roleData.ID);
        // The reward has count 1, type 12 and a sprite name made from roleUI_touxiang and the role
        // ID; turntable reward 1 is passed along with it.
        LocalModels.Bean.Z_Turntable_table turntableReward = ZModuleManager.GetTurntableDataModule().GetReward(1);
        TurnReward reward = new TurnReward();
        reward.num = 1;
        reward.spriteName = "roleUI_touxiang" + roleData.roleData.ID;
        reward.type = 12;
        TurntableTipsViewModule._reward = turntableReward;
        TurntableTipsViewModule.Reward = reward;
        // TurntableTipsViewModule receives the reward through these static members before it
        // opens; after this Add the list has at least one entry, so the view always opens.
        TurntableTipsViewModule.listReward.Add(reward);
        TurntableTipsViewModule.IsInGame = true;

        if (TurntableTipsViewModule.listReward.Count > 0)
        {
            ZEntity<ZViewSystemManager>.GetEntity().OpenView("TurntableTipsViewModule");
        }

        //音效
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_02_sound", 1);
    }
}
