using System;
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

    public static ZTutorialManager instance;

    /// <summary>
    /// The tutorial running now.
    /// </summary>
    public TutorialItem GetTutorialItem
    {
        get
        {
            throw new NotImplementedException("issue 15");
        }
    }

    /// <summary>
    /// The view module of view (a ViewNames key).
    /// </summary>
    public static PlayViewModule GetViewByType(string view)
    {
        throw new NotImplementedException("issue 15");
    }

    public TutorialViewModule getTutorialView()
    {
        throw new NotImplementedException("issue 15");
    }

    public void closeTutorial()
    {
        throw new NotImplementedException("issue 15");
    }
}
