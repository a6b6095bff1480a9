/*
 * Shows a small reward popup of up to three item icons with counts, placed above the static Target
 * object and filled from the static Rewards string through LevelBoxDataModule. Callers set Target
 * and Rewards and then call Show, which closes and reopens the view so ViewOpen runs again with
 * the new values. ViewOpen starts two coroutines: one follows Target, fades the popup in and out
 * over AutoCloseSeconds and then closes it, and the other closes it as soon as UI selection moves
 * away from the popup. ViewClose stops both coroutines and resets the container position.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LocalModels.Bean;

public class LevelBoxViewModule : IZViewInterface, ZEventExecute
{
    /// <summary>
    /// Wraps one reward slot; its write-only properties push values straight into the slot's sprite
    /// and label, and SetActive toggles only the icon object.
    /// </summary>
    public class UIBoxItem
    {
        public UISprite Sprite_Icon;

        public UILabel Label_Count;

        public string Icon
        {
            set
            {
                Sprite_Icon.spriteName = value;
            }
        }

        public int Count
        {
            set
            {
                // Shown with an "x" prefix, so 5 becomes "x5".
                Label_Count.text = "x" + value;
            }
        }

        public UIAtlas Atlas
        {
            set
            {
                Sprite_Icon.atlas = value;
            }
        }

        public void SetActive(bool visible)
        {
            Sprite_Icon.gameObject.SetActive(visible);
        }
    }

    public static GameObject Target = null;
    public static string Rewards = string.Empty;

    private GameObject UIRoot;

    private Dictionary<string, GameObject> UIObjDic;

    private UIGrid Grid_ItemList;

    private GameObject UIContainerObj;

    private UIAtlas Atlas_Common;

    private UIAtlas Atlas_Role;

    private List<UIBoxItem> ItemList = new List<UIBoxItem>();

    /// <summary>
    /// Total display time in seconds; the fade-out starts one second before it ends.
    /// </summary>
    private readonly float AutoCloseSeconds = 3f;

    public LevelBoxViewModule()
    {

    }

    public static void Show()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);
        ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.LevelBoxUI);
    }

    private BoxDataModule GetBoxDataModule
    {
        get
        {
            return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
        }
    }

    #region IZView

    public string GetName()
    {
        return ViewNames.LevelBoxUI;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void ViewClose()
    {
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.LevelBox);
        ZCoroutineController.RemoveCoroutine(ZCoroutineType.LevelBoxUpdate);
        // The position is reset because OnYieldClose kept moving the container onto Target.
        this.UIContainerObj.transform.position = Vector3.zero;
    }

    public void ViewDestory()
    {

    }

    public GameObject ViewInit()
    {
        this.UIRoot = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UILevelBoxUIView"));        
        UIObjDic = ViewTools.collectAllGameObjects(this.UIRoot);

        this.UIContainerObj = UIObjDic["Container_Center"];              

        Grid_ItemList = UIObjDic["Grid"].GetComponent<UIGrid>();

        // Builds exactly three slots from the children named Sprite_Item1 to Sprite_Item3 and
        // Label_Count1 to Label_Count3.
        for (int i = 1; i <= 3; i++)
        {
            string spriteItem = "Sprite_Item" + i;
            string labelCount = "Label_Count" + i;

            UIBoxItem boxItem = new UIBoxItem()
            {
                Sprite_Icon = UIObjDic[spriteItem].GetComponent<UISprite>(),
                Label_Count = UIObjDic[labelCount].GetComponent<UILabel>()
            };
            ItemList.Add(boxItem);
        }
        

        return this.UIRoot;
    }

    public void ViewOpen()
    {
        ZCoroutineController.CoroutineInit(ZCoroutineType.LevelBox, OnYieldClose());
        ZCoroutineController.CoroutineInit(ZCoroutineType.LevelBoxUpdate, OnUpdateShow());

        int length = ItemList.Count;
        for (int i = 0; i < length; i++)
        {
            UIBoxItem item = ItemList[i];
            item.SetActive(false);
        }

        List<BoxReward> rewards = LevelBoxDataModule.GetInstance.GetRewardList(Rewards);
        int rewardCount = rewards.Count;
        // Every slot was hidden first; each reward now fills the slot with the same index, so the
        // list from GetRewardList must hold no more than three rewards.
        for (int i = 0; i < rewardCount; i++)
        {
            BoxReward reward = rewards[i];
            UIBoxItem item = ItemList[i];

            item.Icon = GetBoxDataModule.GetItemIconName(reward.itemID);
            item.Count = reward.num;            
            item.SetActive(true);            
        }

        Grid_ItemList.Reposition();        
    }

    /// <summary>
    /// Sets alpha to 1 at once, then each frame moves the container to Target's world position plus
    /// 165 units up in local space, so it tracks a moving target. At 2 s (AutoCloseSeconds minus
    /// one) a one-second fade to 0 starts, and at 3 s the view closes itself.
    /// </summary>
    private IEnumerator OnYieldClose()
    {
        TweenAlpha.Begin(this.UIContainerObj, 0f, 1f);        

        bool isHiding = false;
        float elapsed = 0f;
        while(elapsed < AutoCloseSeconds)
        {            
            this.UIContainerObj.transform.position = Target.transform.position;
            this.UIContainerObj.transform.localPosition += Vector3.up * 165f;

            elapsed += Time.deltaTime;

            if(elapsed >= (AutoCloseSeconds - 1f) && !isHiding)
            {
                isHiding = true;
                TweenAlpha.Begin(this.UIContainerObj, 1f, 0f);
            }

            yield return null;
        }

        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);        
    }
    
    private IEnumerator OnUpdateShow()
    {
        // Selecting the container first means that any later selection of another object while no
        // drag is in progress counts as a tap elsewhere and closes the popup; the check starts
        // only after the end of this frame.
        UICamera.selectedObject = this.UIContainerObj;
        yield return new WaitForEndOfFrame();

        while(true)
        {
            if (UICamera.selectedObject != this.UIContainerObj && UICamera.dragCount <= 0)
            {                
                ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.LevelBoxUI);
                break;
            }

            yield return null;
        }
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        
    }

    #endregion
}
