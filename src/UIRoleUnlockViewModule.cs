/*
 * Adapters that let the view system create and feed the four role-unlock popups. For each one,
 * ViewInit loads a prefab under Prefabs/UIWindow, clones it and keeps its component, and SetData
 * forwards a role to that component, so ViewInit must run before SetData or view is null. GetName
 * returns the ViewNames key the popups also pass to CloseView. Only the video adapter fills itself
 * in ViewOpen; the others wait for a caller's SetData.
 */
using UnityEngine;
using static LocalModels.Bean.Z_Role;

public class UIRoleUnlockViewModule : IZViewInterface, ZEventExecute
{
    private UIRoleUnlockView view;

    public GameObject ViewInit()
    {
        // Load gives the prefab's component; Instantiate clones the whole object and returns the
        // clone's component, whose gameObject is handed back to the view system.
        view = MonoBehaviour.Instantiate(ZLoadManager.Load<UIRoleUnlockView>("Prefabs/UIWindow/UIRoleUnlockView"));
        return view.gameObject;
    }
    public void ViewOpen()
    {
    }
    public void SetData(RoleDataElement role)
    {
        view.SetData(role);
    }
    public string GetName()
    {
        return ViewNames.UIRoleUnlockViewModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventObj)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }
}


public class UIRoleUnlockViewStarModule : IZViewInterface, ZEventExecute
{
    private UIRoleUnlockStarView view;

    public GameObject ViewInit()
    {
        view = MonoBehaviour.Instantiate(ZLoadManager.Load<UIRoleUnlockStarView>("Prefabs/UIWindow/UIRoleUnlockStarView"));
        return view.gameObject;
    }
    public void ViewOpen()
    {
    }
    public void SetData(RoleDataElement role)
    {
        view.SetData(role);
    }
    public string GetName()
    {
        return ViewNames.UIRoleUnlockViewStarModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventObj)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }
}

public class UIRoleUnlockViewVideoModule : IZViewInterface, ZEventExecute
{
    private UIRoleUnlockVideoView view;

    public GameObject ViewInit()
    {
        view = MonoBehaviour.Instantiate(ZLoadManager.Load<UIRoleUnlockVideoView>("Prefabs/UIWindow/UIRoleUnlockVideoView"));
        return view.gameObject;
    }
    public void ViewOpen()
    {
        // Fixes the trial role to id 8 on each open, replacing any role set by an earlier SetData.
        SetData(ZModuleManager.GetRoleDataModule().GetRoleAsID(8));
    }
    public void SetData(RoleDataElement role)
    {
        view.SetData(role);
    }
    public string GetName()
    {
        return ViewNames.UIRoleUnlockViewVideoModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventObj)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }
}




public class UIRoleUnlockViewLimitModule : IZViewInterface, ZEventExecute
{
    private UIRoleUnlockLimitView view;

    public GameObject ViewInit()
    {
        view = MonoBehaviour.Instantiate(ZLoadManager.Load<UIRoleUnlockLimitView>("Prefabs/UIWindow/UIRoleUnlockLimitView"));
        return view.gameObject;
    }
    public void ViewOpen()
    {
    }
    public void SetData(RoleDataElement role)
    {
        view.SetData(role);
    }
    public string GetName()
    {
        return ViewNames.UIRoleUnlockViewLimitModule;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventObj)
    {
    }

    public void ViewClose()
    {
    }

    public void ViewDestory()
    {
    }
}

public class UITest : MonoBehaviour
{
    public ScrollGrid sg;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            sg.SetGrid(20,setItem);
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            sg.GotoIndex(5);
        }
    }
    

    // Use this for initialization
    void Start()
    {
        sg.SetGrid(20, setItem);
    }


    /// <summary>
    /// Names each item by its absolute index: start 7 with three items gives "item 7", "item 8" and
    /// "item 9".
    /// </summary>
    private void setItem(Transform[] items, int start, int end)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].name = "item " + (start + i);
        }
    }
}
