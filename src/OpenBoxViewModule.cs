/*
 * Builds the open-box window once in ViewInit, then on each ViewOpen looks up the shown box's
 * table row by BoxDataModule.showBoxID and the role level. It plays the open animation on a render
 * texture and fills the labels. Rewards are granted only while m_isGet is true, but the labels are
 * filled either way. ViewClose sets m_isGet back to true, so a show-only open covers just one
 * opening.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// Opens chest BoxDataModule.showBoxID: grants its stars (starMin), its role pieces (totalNum, to
/// one role) and its fixed rewards, and shows them. Closing raises EventNameList.On_CloseBoxView.
/// </summary>
public class OpenBoxViewModule : IZViewInterface
{
    /// <summary>
    /// Whether the next open grants the chest; ViewTools.OpenBoxView(false) only shows a chest already kept in a slot.
    /// </summary>
    public static bool m_isGet = true;

    private UITexture tex_Box;
    /// <summary>
    /// Created on the first ViewOpen and kept for later opens.
    /// </summary>
    private Camera_RenderTex m_renderTex;
    private BoxDetailItem m_detail;
    private BoxGetItem m_getItem;

    public string GetName()
    {
        return ViewNames.OPENBOX_VIEW;
    }

    public GameObject ViewInit()
    {
        GameObject root = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIOpenBoxView"));
        Dictionary<string, GameObject> dic = ViewTools.collectAllGameObjects(root);
        tex_Box = dic["tex_Box"].GetComponent<UITexture>();
        m_detail = dic["BoxDetailItem"].GetComponent<BoxDetailItem>();
        m_getItem = dic["BoxGetItem"].GetComponent<BoxGetItem>();
        UIEventListener.Get(dic["btn_Close"]).onClick = go => ZEntity<ZViewSystemManager>.GetEntity().CloseView(GetName());
        return root;
    }

    public void ViewOpen()
    {
        GameDataModule gameDM = ZModuleManager.GetGameDataModule();
        BoxDataModule boxDM = gameDM.BoxDM;
        Z_Box_Sheet1 element = boxDM.GetBoxElementByBoxID(boxDM.showBoxID, gameDM.roleLvl);
        if (m_renderTex == null)
        {
            m_renderTex = Camera_RenderTex.LoadRenderTex(tex_Box.transform);
        }
        ViewTools.ShowBox(tex_Box, tex_Box.transform, boxDM.showBoxID, m_renderTex);
        m_renderTex.PlayAnim(BoxAnimType.Open2.ToString());
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/unlock_box", 1.0f);

        List<int> roles = new List<int>(ZModuleManager.GetRoleDataModule().dicRole.Keys);
        // A role is drawn from dicRole's keys on every open, granted or not, and its name goes on
        // the pieces label.
        int roleID = roles[Random.Range(0, roles.Count)];
        if (m_isGet)
        {
            ViewTools.DoAward(AwardType.Star, element.starMin);
            ViewTools.DoAward(AwardType.Rolepiece, element.totalNum, roleID);
        }
        // Sums only the Diamonds-type fixed rewards: fixed rewards of 30 and 20 diamonds plus one
        // of another type give 50. The diamond row is hidden when the sum is 0.
        int diamonds = 0;
        BoxFixedRewardInfo[] fixedRewards = boxDM.GetBoxFixedRewarInfo(element);
        if (fixedRewards != null)
        {
            foreach (BoxFixedRewardInfo info in fixedRewards)
            {
                if (m_isGet)
                {
                    ViewTools.DoAward(info.type, info.num);
                }
                diamonds += info.type == AwardType.Diamonds ? info.num : 0;
            }
        }

        m_getItem.icon.spriteName = element.icon;
        m_getItem.num.text = ZLanguageManager.GetInfoByID(element.nameIndex);
        m_getItem.roleSLabel.text = ZLanguageManager.GetInfoByID(ZModuleManager.GetRoleDataModule().GetRoleAsID(roleID).roleData.roleName);
        m_detail.star_label.text = "+" + element.starMin;
        // Labels show the row's amounts with a plus sign whether or not they were granted; a
        // starMin of 5 shows +5.
        m_detail.part_num_label.text = "+" + element.totalNum;
        m_detail.diamon_label.text = "+" + diamonds;
        m_detail.OpenBox_Money_Diamond.SetActive(diamonds > 0);
    }

    public void ViewClose()
    {
        // Set back here so the next open grants unless the caller sets it false again.
        m_isGet = true;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CloseBoxView, null);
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
