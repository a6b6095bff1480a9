using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorials: which one is running, and the tutorial view that points at its steps.
/// </summary>
public class ZTutorialManager
{
    /// <summary>
    /// One step of a tutorial: the object pointed at and the dialog shown beside it.
    /// </summary>
    public class TutorialStep
    {
        /// <summary>
        /// Name of the object pointed at, under the root of the tutorial's view.
        /// </summary>
        public string PointToObjName;

        /// <summary>
        /// Height used for the arrow when the object has no widget.
        /// </summary>
        public float pointToObjHeight;

        public bool isHaveDialogBg;
        public Vector3 dialogPos;
        public Vector3 dialogPao1Pos;
        public Vector3 dialogPao2Pos;

        /// <summary>
        /// Language id of the dialog text.
        /// </summary>
        public int dialogText;

        /// <summary>
        /// Language id of the dialog title.
        /// </summary>
        public int dialogTitle;

        public string roleImageName;
    }

    /// <summary>
    /// One tutorial: its steps in order, in the view named view.
    /// </summary>
    public class TutorialItem
    {
        public List<TutorialStep> stepList;

        /// <summary>
        /// ViewNames key of the view the steps point into.
        /// </summary>
        public string view;

        /// <summary>
        /// Whether the game is paused while a step shows.
        /// </summary>
        public bool isPauseGame;

        /// <summary>
        /// How many of the pointed-at prop the player is given for the tutorial.
        /// </summary>
        public int itemCount;

        public bool IsCompleter;
    }

    public static ZTutorialManager instance = new ZTutorialManager();

    /// <summary>
    /// ModulePrefs key (+ PropType) of a prop tutorial that is done.
    /// </summary>
    private const string KEY_PROP_DONE = "Prefs_PropTutorial_";

    /// <summary>
    /// The prop tutorial. The first time the player enters the level at which a prop becomes usable
    /// (GameDefine.KVP_Props), it points at the prop's slot in the props view (CustomspassUI), then at
    /// the prop's button in the level (PLAY_VIEW), where it holds the game until the prop is used; then
    /// it is done. A prop with no button in the level is done once its level is entered.
    /// </summary>
    public void StartPropTutorial(string view, int levelID)
    {
        foreach (KeyValuePair<PropsDataModule.PropType, int> prop in GameDefine.KVP_Props)
        {
            if (prop.Value + 1 != levelID || ModulePrefs.GetBool(KEY_PROP_DONE + prop.Key, false))
            {
                continue;
            }
            bool inLevel = view == ViewNames.PLAY_VIEW;
            TutorialStep step = new TutorialStep();
            step.PointToObjName = inLevel ? prop.Key.ToString() : "Item_" + prop.Key;
            if (!ViewTools.collectAllGameObjects(GetViewByType(view).ViewRootObj).ContainsKey(step.PointToObjName))
            {
                ModulePrefs.SetBool(KEY_PROP_DONE + prop.Key, true);
                return;
            }
            step.isHaveDialogBg = true;
            step.dialogTitle = PropsDataModule.GetInstance.GetShopLanguageID(prop.Key);
            step.dialogText = inLevel ? 1271 : 1270;
            TutorialItem item = new TutorialItem();
            item.stepList = new List<TutorialStep>();
            item.stepList.Add(step);
            item.view = view;
            item.isPauseGame = inLevel;
            item.itemCount = 1;

            ZEntity<ZViewSystemManager>.GetEntity().OpenView(ViewNames.TutorialViewModule);
            getTutorialView().SetTutorialItem(item);
            GetViewByType(view).SetTutorialItemData();
            getTutorialView().StartTutorial();
            return;
        }
    }

    /// <summary>
    /// The tutorial running now (the one the open tutorial view walks through), or null.
    /// </summary>
    public TutorialItem GetTutorialItem
    {
        get
        {
            TutorialViewModule view = getTutorialView();
            return view == null ? null : view.tutorialItem;
        }
    }

    /// <summary>
    /// The view module of view (a ViewNames key).
    /// </summary>
    public static ITutorialView GetViewByType(string view)
    {
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<ITutorialView>(view);
    }

    /// <summary>
    /// The tutorial view while a tutorial shows, else null.
    /// </summary>
    public TutorialViewModule getTutorialView()
    {
        if (!ZEntity<ZViewSystemManager>.GetEntity().IsOpened(ViewNames.TutorialViewModule))
        {
            return null;
        }
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<TutorialViewModule>(ViewNames.TutorialViewModule);
    }

    /// <summary>
    /// Closes the tutorial view; a prop tutorial is done once its step in the level (which points at
    /// the button's parent, named after the prop) is.
    /// </summary>
    public void closeTutorial()
    {
        TutorialItem item = GetTutorialItem;
        if (item != null && item.IsCompleter && item.view == ViewNames.PLAY_VIEW)
        {
            ModulePrefs.SetBool(KEY_PROP_DONE + item.stepList[0].PointToObjName, true);
        }
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.TutorialViewModule);
    }
}
