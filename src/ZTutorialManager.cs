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
    public static PlayViewModule GetViewByType(string view)
    {
        return ZEntity<ZViewSystemManager>.GetEntity().GetViewModule<PlayViewModule>(view);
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

    public void closeTutorial()
    {
        ZEntity<ZViewSystemManager>.GetEntity().CloseView(ViewNames.TutorialViewModule);
    }
}
