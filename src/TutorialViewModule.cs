
/// <summary>
/// Walks through one tutorial item step by step: SetTutorialItem resets the step counter, and each
/// later StartTutorial call shows one step. A step finds its target by name under the item's view
/// root and gives the target layer 13 and a UIPanel one depth above this window's panel. An arrow
/// bounces above the target and, if the step has one, a dialog opens. The next call first undoes
/// that highlight. Once the steps run out, it restores the time scale, marks the item complete and
/// closes the tutorial.
/// </summary>
public class TutorialViewModule : IZViewInterface, ILanguage, ZEventExecute
{
	/// <summary>
	/// The m game object.
	/// </summary>
	public UnityEngine.GameObject mGameObject;

	/// <summary>
	/// The m UI object list.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> mGameobjectDic;
	
	private UISprite picArrow;
	
	private UISprite picRole;
	private UISprite picDialogBg;
	private UILabel lblText;
	private UILabel lblTitle;
	private UIButton btnMask;
	private TweenPosition twnArrowPos;
	private UnityEngine.GameObject groupDialogBg;
	
	private UnityEngine.GameObject pao1, pao2;

	/// <summary>
	/// Holds the item set by SetTutorialItem; StartTutorial reads its step list, view, pause flag
	/// and completion flag.
	/// </summary>
	public ZTutorialManager.TutorialItem tutorialItem;
	/// <summary>
	/// Index of the next step to show, advanced at the end of each StartTutorial call.
	/// </summary>
	private int tutorialIndex;
	private UnityEngine.GameObject pointToTarget;
	/// <summary>
	/// The target's original layer, saved so the next StartTutorial call can restore it.
	/// </summary>
	private int poinToTargetLayer;
	/// <summary>
	/// True only when the panel on the target was added here, so cleanup never removes a panel the
	/// target already had.
	/// </summary>
	private bool isAddPanel;
	
	public string GetName()
	{
		return ViewNames.TutorialViewModule;
	}

	public void ViewClose()
	{
	}

	public void ViewDestory()
	{
	}

	public UnityEngine.GameObject ViewInit()
	{
		mGameObject = UnityEngine.Object.Instantiate(ZLoadManager.Load<UnityEngine.GameObject>("Prefabs/UIWindow/UITutorialUIView"));
		mGameobjectDic = ViewTools.collectAllGameObjects(mGameObject);
		
		btnMask = mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton>();
		
		picArrow = mGameobjectDic["TutorialUI_picArrow"].GetComponent<UISprite>();
		twnArrowPos = mGameobjectDic["TutorialUI_picArrow"].GetComponent<TweenPosition>();
		
		picRole = mGameobjectDic["TutorialUI_picRole"].GetComponent<UISprite>();
		picDialogBg = mGameobjectDic["TutorialUI_picDialogBg"].GetComponent<UISprite>();
		lblText = mGameobjectDic["TutorialUI_lblText"].GetComponent<UILabel>();
		lblTitle = mGameobjectDic["TutorialUI_lblTitle"].GetComponent<UILabel>();
		
		groupDialogBg = mGameobjectDic["TutorialUI_GroupDialogBg"].gameObject;

		// The mask click calls test, which is empty, so clicking the mask does nothing.
		mGameobjectDic["TutorialUI_picMask"].GetComponent<UIButton> ().onClick.Add(new EventDelegate (test));
		
		pao1 = mGameobjectDic["TutorialUI_picDialogPao1"];
		pao2 = mGameobjectDic["TutorialUI_picDialogPao2"];
		return mGameObject;
	}
	
	public void SetTutorialItem(ZTutorialManager.TutorialItem item)
	{
		tutorialItem = item;
		// Restarts the item from its first step; no highlight is undone here.
		tutorialIndex = 0;
	}
	
	public void StartTutorial(System.Action endAction = null)
	{
		groupDialogBg.SetActive(false);
		
		// Undoes the previous step's changes before moving on: restores the saved layer and
		// removes, at once, the UIPanel added to the target; a panel of the target's own stays.
		if (null != pointToTarget)
		{
			NGUITools.SetLayer(pointToTarget.gameObject, poinToTargetLayer);
			if (isAddPanel && null != pointToTarget.GetComponent<UIPanel>())
			{
				UnityEngine.Object.DestroyImmediate(pointToTarget.GetComponent<UIPanel>());
			}
		}
		
		// Completion path: resumes normal time, since a step may have paused the game, then marks
		// the item complete and runs the optional callback.
		if (tutorialIndex >= tutorialItem.stepList.Count)
		{
			UnityEngine.Time.timeScale = 1f;
			tutorialItem.IsCompleter = true;
			picArrow.gameObject.SetActive(false);
			ZTutorialManager.instance.closeTutorial ();
			if (null != endAction)
				endAction();
			return;
		}
	
		UnityEngine.GameObject viewRoot = ZTutorialManager.GetViewByType(tutorialItem.view).ViewRootObj;
		
		// A time scale of 0 freezes time-scaled gameplay while the step is shown.
		if (tutorialItem.isPauseGame) UnityEngine.Time.timeScale = 0f;
		
		// The Dictionary indexer throws if no object under the view root has the step's name.
		pointToTarget = ViewTools.collectAllGameObjects(viewRoot)[tutorialItem.stepList[tutorialIndex].PointToObjName];
		
		isAddPanel = null == pointToTarget.GetComponent<UIPanel>();
		if (isAddPanel)
			pointToTarget.AddComponent<UIPanel>();
		poinToTargetLayer = pointToTarget.gameObject.layer;
		// Layer 13 and a panel depth one above this window's panel let the target draw over the
		// tutorial mask.
		NGUITools.SetLayer(pointToTarget.gameObject, 13);
		pointToTarget.GetComponent<UIPanel>().depth = mGameObject.GetComponent<UIPanel>().depth + 1;
		
		// Toggling the target off and on makes its components run disable and enable again under
		// the new panel and layer.
		pointToTarget.SetActive(false);
		pointToTarget.SetActive(true);
		
		UIWidget widget = pointToTarget.GetComponent<UIWidget>();
		float pointObjHeight = 0;
		
		// Targets without a UIWidget use the height stored in the step data.
		if (null == widget) 
		{
			pointObjHeight = tutorialItem.stepList[tutorialIndex].pointToObjHeight;	
		}
		else
		{
			pointObjHeight = widget.height;
		}
		
		picArrow.gameObject.SetActive(true);

		picArrow.transform.position = new UnityEngine.Vector3(pointToTarget.transform.position.x, pointToTarget.transform.position.y, pointToTarget.transform.position.z);
		// Puts the arrow 10 units above the target's top edge: a target 80 high with a 40 high
		// arrow moves it up 40+20+10 = 70 from the target's centre.
		picArrow.transform.localPosition = new UnityEngine.Vector3(picArrow.transform.localPosition.x, picArrow.transform.localPosition.y + pointObjHeight/2 + picArrow.height / 2 + 10, picArrow.transform.localPosition.z);
		
		twnArrowPos.from = picArrow.transform.localPosition;
		// The arrow tween bounces between its resting point and 70 units above it.
		twnArrowPos.to.Set(picArrow.transform.localPosition.x, picArrow.transform.localPosition.y + 70, picArrow.transform.localPosition.z);
		twnArrowPos.PlayForward();

		if (tutorialItem.stepList[tutorialIndex].isHaveDialogBg)
			OpenDialogView();
		// The index moves on only after OpenDialogView, so the dialog reads the current step's
		// data.
		tutorialIndex++;
	}

	public void showMask ()
	{
		picArrow.gameObject.SetActive(false);
		groupDialogBg.SetActive(false);
	}
	
	private void OpenDialogView()
	{
		// Every dialog field comes from the step at tutorialIndex, which StartTutorial has not
		// advanced yet.
		groupDialogBg.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPos;
		pao1.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao1Pos;
		pao2.transform.localPosition = tutorialItem.stepList[tutorialIndex].dialogPao2Pos;
		lblText.text = ZLanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogText);
		lblTitle.text = ZLanguageManager.GetInfoByID(tutorialItem.stepList[tutorialIndex].dialogTitle);
		picRole.spriteName = tutorialItem.stepList[tutorialIndex].roleImageName;
		groupDialogBg.SetActive(true);
	}
	
	/// <summary>
	/// Opens the view.
	/// </summary>
	public void ViewOpen()
	{
	}

	public void Close()
	{
	}

	/// <summary>
	/// Registers the events.
	/// </summary>
	/// <param name="eventSystem">Event system.</param>
	public void RegisterEvents(ZEventManager eventSystem)
	{
	}

	public void test()
	{
	}

	/// <summary>
	/// Raises the language change event.
	/// </summary>
	/// <param name="languageType">Language type.</param>
	public void OnLanguageChange(LanguageType languageType)
	{

	}

	/// <summary>
	/// Operates the event.
	/// </summary>
	/// <param name="eventObject">Event object.</param>
	public void OperateEvent(ZEventData eventObject)
	{
		// Events arriving before ViewInit creates the window are ignored.
		if (null == mGameObject)return;
		int nEventId = eventObject.m_eventId;

		// The language change event carries a LanguageType.
		if (ZEventTypeList.LanguageChange == nEventId)
		{
			LanguageType type = (LanguageType)eventObject.m_eventObject;
			OnLanguageChange(type);
			return;
		}
	}
}
