/*
 * Runs a step-by-step tutorial driven by SceneController screen changes. The nations screen gets
 * hint popups and blocker 1. The game screen chains steps: open the left group, open the right
 * group, pick two elements, open element details, then use a combination tip. Each step shows a
 * popup and a blocker, subscribes a handler that removes itself when it fires, and calls the next
 * step from it. Progress is kept in GameData flags, and popups made by createPopup are tracked so
 * they can be cleared together. Wrong combinations are also counted to trigger interstitial
 * adverts and a hint popup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using SmartLocalization;

using ru.cyvomex.tanks;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.audio;



public class TutorialController: MonoBehaviour
{
	/// <summary>
	/// Delay in seconds before the two-elements hint appears, and before popups clear after the
	/// wrong-actions hint is tapped.
	/// </summary>
	private const float FADEOUT_HINT_TIMEOUT = 1.5f;

	/// <summary>
	/// Length of a run of wrong or nothing-new combinations that brings up the hint popup, unless
	/// an advert is due on the same call.
	/// </summary>
	private const int WRONG_ACTS_HINT_AFTER = 20;

	/// <summary>
	/// Raised by 3 after each advert while below the maximum, so it goes 7, 10, 13, 16 and stays at
	/// 16 because 16 is not below 15. Being static, the raised value is shared by all instances.
	/// </summary>
	public static int WRONG_ACTS_FOR_ADVERT = 7;
	public static int MAX_WRONG_ACTS_FOR_ADVERT = 15;

	private ElementsBlocker elementsBlocker;

	/// <summary>
	/// Filled in Awake for six dialog types; createPopup indexes it directly, so a type without an
	/// entry throws KeyNotFoundException.
	/// </summary>
	private Dictionary<DialogType, GameObject> popupPrefabs;

	private List<TutorialDialogController> tutorialPopups; 

	public static TutorialController Instance { get; private set; }

	/// <summary>
	/// Reset by a combination with a new element or after the hint shows; raised by wrong
	/// combinations and by successful ones that add nothing new.
	/// </summary>
	private int wrongCombinationsInSeries = 0;

	/// <summary>
	/// Counts only wrong combinations; reset after each advert and when the ad-block purchase flag
	/// is found set.
	/// </summary>
	private int wrongCombinationsForAdvert = 0;

	/// <summary>
	/// Each popup runs its own hide animation and is destroyed about a second later.
	/// wrongCombination also calls this method by name through Invoke, so renaming it breaks that
	/// delayed call.
	/// </summary>
	private void clearAllPopups()
	{
		foreach (TutorialDialogController popup in tutorialPopups)
		{
			popup.HideThenDestroy();
		}
		tutorialPopups.Clear();
	}

	private void clearPopup(TutorialDialogController popupCtrl)
	{
		tutorialPopups.Remove(popupCtrl);
		popupCtrl.HideThenDestroy();
	}

	/// <summary>
	/// The popup is registered for clearing but not shown; callers call Show themselves. Parenting
	/// with worldPositionStays false keeps the given position as its local position under the
	/// canvas.
	/// </summary>
	private TutorialDialogController createPopup(DialogType type, Vector2 position, string text)
	{
		GameObject popup = (GameObject)GameObject.Instantiate(
			popupPrefabs[type], position, Quaternion.identity
		);
		popup.transform.SetParent(SceneController.Instance.Canvas.transform, false);

		TutorialDialogController dlgCtrl = popup.GetComponent<TutorialDialogController>();
		dlgCtrl.SetText(text);
		tutorialPopups.Add(dlgCtrl);

		return dlgCtrl;
	}

	/// <summary>
	/// The cast requires the main screen to be the active screen. Blocker 7 is made clickable with
	/// RemoveOnClick set, and the click clears popups before running callback, which is how the
	/// caller learns the welcome was dismissed.
	/// </summary>
	public void ShowWelcomeMessage(Action callback)
	{
		MainScreenController mainScreen = 
			(MainScreenController)SceneController.Instance.ActiveScreenController;
		mainScreen.HideForTutorial();

		TutorialDialogController popupCtrl = createPopup(
			DialogType.Welcome, new Vector2(0, 370), LanguageManager.Instance.GetTextValue("tutorial.welcomemsg")
		);
		popupCtrl.Show();

		var blockerObj = elementsBlocker.ShowBlocker(7);
		var blocker = blockerObj.GetComponent<BlockerCtrl>();
		blocker.RemoveOnClick = true;
		blocker.MakeInteractable();
		blocker.OnBlockerClick += () => 
		{
			clearAllPopups();
			callback();
		};
	}

	/// <summary>
	/// True once GetElementsCount(true) for the USSR nation exceeds 4; with exactly 4 the start
	/// reaction still counts as pending.
	/// </summary>
	private bool startReactionIsCompleted() {
		if (GameData.Instance.USSR.GetElementsCount(true) > 4)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void showElementDetailsDialog()
	{
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		// Declared null first so the lambda can refer to itself and unsubscribe, making each step
		// handler fire once; the other steps use the same pattern.
		OpenElementDialogHandler handler = null;

		TutorialDialogController popupCtrl = createPopup(
				DialogType.CenterBottom, new Vector2(21, 199), LanguageManager.Instance.GetTextValue("tutorial.doubletapelement")
			);
			popupCtrl.Show(0.3f);
		elementsBlocker.ShowBlocker(6);

		// Opening any element dialog ends this step: the element-details flag is cleared, and
		// closing that same dialog leads into the tip step.
		handler = (ElementDialogController edc) => {
			gameScreen.OpenElementDialog -= handler;
			clearAllPopups();
			elementsBlocker.ClearBlockers();
			GameData.Instance.SetTutorialElementDetailsDisabled();

			CloseElementDialogHandler closehandler = null;
			closehandler = (ElementDialogController edc2) => {
				edc.CloseElementDialog -= closehandler;
				onActivatedTipToTutorial();
			};
			edc.CloseElementDialog += closehandler;
		};
		gameScreen.OpenElementDialog += handler;
	}

	/// <summary>
	/// Either called directly or run as the result container's OnClose handler. It removes itself
	/// first so later closes do not restart the step; removing a handler that was never added has
	/// no effect.
	/// </summary>
	private void onResultElementsClosed()
	{
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		gameScreen.GameHolder.ResultElementsContainerController.OnClose -= onResultElementsClosed;

		GroupsClickedHandler onLeftGroupClicked = null;

		TutorialDialogController popupCtrl2 = createPopup(
				DialogType.CenterBottom, new Vector2(-12, 294), LanguageManager.Instance.GetTextValue("tutorial.tapongroupfirst") 
			); 
		popupCtrl2.Show(0.5f);

		elementsBlocker.ShowBlocker(2);

		onLeftGroupClicked = (GroupElementController groupCtrl) => {
			gameScreen.GameHolder.LeftRegion.OnSelectGroup -= onLeftGroupClicked;
			clearPopup(popupCtrl2);

			// While the start reaction is pending, the group click leads to the right-group step;
			// otherwise it goes straight to element details.
			if (!startReactionIsCompleted()) {
				onLeftGroupOpen();
			}
			else 
			{
				showElementDetailsDialog();
			}
		};
		gameScreen.GameHolder.LeftRegion.OnSelectGroup += onLeftGroupClicked;
	}

	private void onActivatedTipToTutorial() {
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;

		// The tip walkthrough runs only when the combination-tip balance is exactly 3; any other
		// balance marks the tip step done and the tutorial completed with nothing shown.
		if (ShopInventoryWrapper.GetItemBalance("tip.combination.item") != 3)
		{
			GameData.Instance.SetTutorialIsActiveTipDisabled();
			GameData.Instance.SetTutorialCompleted(true);
			return;
		}

		TutorialDialogController popupCtrl1 =
			createPopup(DialogType.CenterBottomToRight, new Vector2(-129, 247), LanguageManager.Instance.GetTextValue("tutorial.activatedtip.1"));
		// Anchoring to bottom centre and resizing the panel and text adapts the
		// CenterBottomToRight prefab to this message; the prefab must contain children named Panel
		// and Panel/Text.
		popupCtrl1.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.0f);
		popupCtrl1.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.0f);

		RectTransform panelRT = popupCtrl1.transform.FindChild("Panel").GetComponent<RectTransform>();
		panelRT.sizeDelta = new Vector2(824, 335);
		RectTransform textRT = panelRT.FindChild("Text").GetComponent<RectTransform>();
		textRT.sizeDelta = new Vector2(721, 153);

		popupCtrl1.Show(0.5f);

		elementsBlocker.ShowBlocker(8);

		ShowTipsMenuHandler onShowTipsMenu = null;
		// Opening the tips menu swaps in the second popup and blocker 9, then a tip combination
		// marks the tip step done and completes the tutorial.
		onShowTipsMenu = () => {

			gameScreen.GameMenuController.OnShowTips -= onShowTipsMenu;
			clearPopup(popupCtrl1);
			elementsBlocker.ClearBlockers();

			TutorialDialogController popupCtrl2 =
				createPopup(DialogType.FooterLeft, new Vector2(102, 544), LanguageManager.Instance.GetTextValue("tutorial.activatedtip.2"));
			popupCtrl2.Show(0.5f);

			elementsBlocker.ShowBlocker(9);

			var tipsController = gameScreen.GameMenuController.TipsController;
			TipCombinationHandler onTipCombinationHandler = null;
			onTipCombinationHandler = () => {
				tipsController.OnTipCombination -= onTipCombinationHandler;
				clearPopup(popupCtrl2);
				elementsBlocker.ClearBlockers();
				GameData.Instance.SetTutorialIsActiveTipDisabled();
				GameData.Instance.SetTutorialCompleted(true);
			};
			tipsController.OnTipCombination += onTipCombinationHandler;

		};
		gameScreen.GameMenuController.OnShowTips += onShowTipsMenu;
	}

	private void enterOnNationsScreen()
	{
		if (!GameData.Instance.TutorialIsEnabled()) 
		{
			return;
		}

		// Popups appear only while the start reaction is pending, but blocker 1 is shown in every
		// case once the tutorial is enabled.
		if (!startReactionIsCompleted()) {
			TutorialDialogController popupCtrl = createPopup(
				DialogType.RightTopArrow, new Vector2(-53, 174), LanguageManager.Instance.GetTextValue("Tutorial.SelectNation")
			); 
			popupCtrl.Show(0.8f);

			TutorialDialogController popupCtrl1 = createPopup(
				DialogType.NoArrow, new Vector2(-110, 436), LanguageManager.Instance.GetTextValue("tutorial.taponnation")
			);
			popupCtrl1.Show(0.1f);
		}


		elementsBlocker.ShowBlocker(1);

		ScreenChangedHandler onExitScreen = null;
		// Runs on the next screen change. Because the Start subscription was added earlier,
		// handleGameScreenEnter runs before this handler calls enterOnGameScreen for the same
		// change.
		onExitScreen = (newActiveScreen) => {
			SceneController.Instance.OnScreenChanged -= onExitScreen;
			clearAllPopups();
			elementsBlocker.ClearBlockers();

			if (newActiveScreen is GameScreenController)
			{
				enterOnGameScreen();
			}
		};
		SceneController.Instance.OnScreenChanged += onExitScreen;
	}

	private void onLeftGroupOpen()
	{
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		GroupsClickedHandler onRightGroupOpen = null;

		TutorialDialogController popupCtrl =
			createPopup(DialogType.CenterBottomToRight, new Vector2(-11, 329), LanguageManager.Instance.GetTextValue("tutorial.taponsecondgroup"));
		popupCtrl.Show(0.3f);
		elementsBlocker.ShowBlocker(3);

		// Any group selection in the right region completes this step and starts element
		// selection.
		onRightGroupOpen = (GroupElementController groupCtrl) => {
			gameScreen.GameHolder.RightRegion.OnSelectGroup -= onRightGroupOpen;
			clearPopup(popupCtrl);
			bothGroupOpened();
		};
		gameScreen.GameHolder.RightRegion.OnSelectGroup += onRightGroupOpen;
	}

	private void bothGroupOpened()
	{
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		SelectElementHandler onElementSelected = null;

		TutorialDialogController popupCtrl =
			createPopup(DialogType.CenterBottom, new Vector2(21, 322), LanguageManager.Instance.GetTextValue("tutorial.taponelementfirst"));
		popupCtrl.Show(0.3f);
		elementsBlocker.ShowBlocker(4);

		// One handler listens on both regions. While a left element is selected it shows blocker 5
		// and the second-element popup; a selection event with no left element selected ends the
		// step and unsubscribes from both regions. popupCtrl is captured and reassigned, so a
		// repeated left selection replaces the hint rather than stacking another.
		onElementSelected = (ElementController elementController) => {
			ActiveGame game = GameData.Instance.ActiveGame;
			if (game.SelectedLeftElement != null)
			{
				elementsBlocker.ShowBlocker(5);
				clearPopup(popupCtrl);
				popupCtrl =
					createPopup(DialogType.CenterBottomToRight, new Vector2(-103, 273), LanguageManager.Instance.GetTextValue("tutorial.taponelementsecond") );
				popupCtrl.Show(0.3f);
			} else {
				elementsBlocker.ClearBlockers();
				clearAllPopups();
				gameScreen.GameHolder.LeftRegion.OnSelectElement -= onElementSelected;
				gameScreen.GameHolder.RightRegion.OnSelectElement -= onElementSelected;
			}
		};
		gameScreen.GameHolder.LeftRegion.OnSelectElement += onElementSelected;
		gameScreen.GameHolder.RightRegion.OnSelectElement += onElementSelected;
	}

	private void firstReactionTutorial()
	{
		GameScreenController gameScreen = 
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		GroupsClickedHandler clickOnLeftGroup = null;

		TutorialDialogController popupCtrl = createPopup(
				DialogType.NoArrow, new Vector2(-110, 436), 
				LanguageManager.Instance.GetTextValue("tutorial.startcreating")
			);
		popupCtrl.Show();
		TutorialDialogController popupCtrl2 =
			createPopup(DialogType.CenterBottom, new Vector2(-12, 294), 
				LanguageManager.Instance.GetTextValue("tutorial.opengroupstart")
			); 
		popupCtrl2.Show(0.5f);

		elementsBlocker.ShowBlocker(2);

		// Only popupCtrl2 is removed here; the intro popup stays until a later clearAllPopups.
		clickOnLeftGroup = (GroupElementController groupCtrl) => {
			gameScreen.GameHolder.LeftRegion.OnSelectGroup -= clickOnLeftGroup;
			clearPopup(popupCtrl2);
			onLeftGroupOpen();
		};
		gameScreen.GameHolder.LeftRegion.OnSelectGroup += clickOnLeftGroup;
	}

	private void enterOnGameScreen()
	{
		ActiveGame game = GameData.Instance.ActiveGame;
		GameScreenController gameScreen =
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		ScreenChangedHandler onExitScreen = null;

		// Tutorial steps on the game screen apply only to the USSR nation.
		if (game.ActiveNation != GameData.Instance.USSR)
		{
			return;
		}

		// Also removes the combination handlers that handleGameScreenEnter added, so they are not
		// left attached after leaving the screen.
		onExitScreen = (newActiveScreen) => {
			SceneController.Instance.OnScreenChanged -= onExitScreen;
			gameScreen.GameHolder.OnWrongCombination -= wrongCombination;
			gameScreen.GameHolder.OnSuccessCombination -= successCombination;
			clearAllPopups();
		}; 
		SceneController.Instance.OnScreenChanged += onExitScreen;

		if (GameData.Instance.TutorialIsEnabled())
		{
			// Starts the first pending step in order: start reaction, then element details, then
			// active tip.
			if (!startReactionIsCompleted())
			{
				firstReactionTutorial();
			} 
			else if (GameData.Instance.TutorialElementDetailsIsEnabled())
			{
				onResultElementsClosed();
			}
			else if (GameData.Instance.TutorialIsActiveTipIsEnabled())
			{
				onActivatedTipToTutorial();
			}
		}
	}

	private void handleGameScreenEnter()
	{
		GameScreenController gameScreen =
			(GameScreenController)SceneController.Instance.ActiveScreenController;
		ScreenChangedHandler onExitScreen = null;

		// Added before the tip step's own OnShowTips handler, so it runs first and clears older
		// hints, and the tip step's new popup and blocker 9 survive.
		ShowTipsMenuHandler onShowTips = () => {
			clearAllPopups();
			elementsBlocker.ClearBlockers();
		};
		onExitScreen = (newActiveScreen) => {
			SceneController.Instance.OnScreenChanged -= onExitScreen;
			gameScreen.GameMenuController.OnShowTips -= onShowTips;
			gameScreen.GameHolder.OnWrongCombination -= wrongCombination;
			gameScreen.GameHolder.OnSuccessCombination -= successCombination;
		}; 
		gameScreen.GameMenuController.OnShowTips += onShowTips;
		gameScreen.GameHolder.OnWrongCombination += wrongCombination;
		gameScreen.GameHolder.OnSuccessCombination += successCombination;

		if (GameData.Instance.ActiveGame.ActiveNation == GameData.Instance.USSR) 
		{
			// For the USSR with element details pending, that step starts now when the tutorial is
			// off, or after the result container closes when it is on.
			if (GameData.Instance.TutorialElementDetailsIsEnabled()) 
			{
				if (!GameData.Instance.TutorialIsEnabled()) {
					onResultElementsClosed();
				} else {
					gameScreen.GameHolder.ResultElementsContainerController.OnClose += onResultElementsClosed;
				}
			}
		}

		SceneController.Instance.OnScreenChanged += onExitScreen;
	}

	private void twoElementsHint()
	{
		TutorialDialogController popupCtrl = createPopup(
				DialogType.RightTopArrow, new Vector2(66, -119), 
				LanguageManager.Instance.GetTextValue("tutorial.secondelementhint")
			);
		// The hint fades in only after FADEOUT_HINT_TIMEOUT seconds, while blocker 7 appears at
		// once.
		popupCtrl.Show(FADEOUT_HINT_TIMEOUT);

		var blockerObj = elementsBlocker.ShowBlocker(7);
		var blocker = blockerObj.GetComponent<BlockerCtrl>();
		blocker.RemoveOnClick = true;
		blocker.MakeInteractable();
		blocker.OnBlockerClick += () => 
		{
			// Clicking turns off the two-elements hint flag, so later multi-result combinations no
			// longer show it.
			GameData.Instance.SetTutorialHintTwoElementsDisabled();
			clearAllPopups();
		};
	}

	private void wrongCombination()
	{
		// The ad-block flag is consumed: it resets the advert counter and is set back to 0.
		if (PlayerPrefs.GetInt("buy_advertise_block") > 0)
		{
			wrongCombinationsForAdvert = 0;
			PlayerPrefs.SetInt("buy_advertise_block", 0);
		}

		wrongCombinationsInSeries++;
		wrongCombinationsForAdvert++;
		Debug.Log("wrongCombinationsForAdvert" + wrongCombinationsForAdvert);
		// An advert takes priority over the hint. With the starting threshold the seventh wrong
		// combination shows an interstitial, unless the wrongacts.interstitial.disable item is
		// set.
		if (wrongCombinationsForAdvert >= WRONG_ACTS_FOR_ADVERT
		    && !GameData.Instance.GetItemStatus("wrongacts.interstitial.disable")) //Advert
		{
			if (WRONG_ACTS_FOR_ADVERT < MAX_WRONG_ACTS_FOR_ADVERT)
			{
				WRONG_ACTS_FOR_ADVERT += 3;
			}
			AdvertiseService.Instance.ShowInterstitial();
			wrongCombinationsForAdvert = 0;
			Debug.Log("Advertisement");
		} else if (wrongCombinationsInSeries >= WRONG_ACTS_HINT_AFTER)
		{
			// Narrow screens, such as 9:16 with aspect 0.5625, get the lower position -259.
			float posY = Camera.main.aspect < 0.6 ? -259 : -153;
			TutorialDialogController popupCtrl = createPopup(
				DialogType.CenterBottom, new Vector2(84, posY), 
				LanguageManager.Instance.GetTextValue("tutorial.tenwrongactions")
			);
			popupCtrl.Show();

			var blockerObj = elementsBlocker.ShowBlocker(7);
			var blocker = blockerObj.GetComponent<BlockerCtrl>();
			blocker.RemoveOnClick = true;
			blocker.MakeInteractable();
			blocker.OnBlockerClick += () => 
			{
				// Clearing is delayed by name so the hint stays visible briefly after the tap.
				base.Invoke("clearAllPopups", FADEOUT_HINT_TIMEOUT);
			};

			wrongCombinationsInSeries = 0;
		}
	}

	private void successCombination(ElementCombination combination)
	{
		if (combination.HasNewElement())
		{
			wrongCombinationsInSeries = 0;

			// Only a result with more than one element brings up the two-elements hint.
			if (combination.result.Count > 1)
			{
				if (GameData.Instance.TutorialHintTwoElementsIsEnabled()) 
				{
					twoElementsHint();
				}
			}
		} else 
		{
			// A combination that yields nothing new counts toward the hint run but not toward
			// adverts.
			wrongCombinationsInSeries++;
		}
	}

	/// <summary>
	/// Sets the static Instance and keeps the object across scene loads. The ElementsBlocker must
	/// be on the same GameObject, and the popup prefabs are loaded once here.
	/// </summary>
	void Awake ()
	{
		DontDestroyOnLoad(this);
		Instance = this;

		tutorialPopups = new List<TutorialDialogController>();

		elementsBlocker = GetComponent<ElementsBlocker>();

		popupPrefabs = new Dictionary<DialogType, GameObject>();
		popupPrefabs[DialogType.RightTopArrow] = 
			Resources.Load("Prefabs/PopUp/Tutorial Popup TR Arrow") as GameObject;
		popupPrefabs[DialogType.NoArrow] = 
			Resources.Load("Prefabs/PopUp/Tutorial Popup") as GameObject;
		popupPrefabs[DialogType.CenterBottom] = 
			Resources.Load("Prefabs/PopUp/Tutorial Popup BC Arrow") as GameObject;
		popupPrefabs[DialogType.CenterBottomToRight] = 
			Resources.Load("Prefabs/PopUp/Tutorial Popup BC2 Arrow") as GameObject;
		popupPrefabs[DialogType.Welcome] = 
			Resources.Load("Prefabs/PopUp/Tutorial Welcome Popup") as GameObject;
		popupPrefabs[DialogType.FooterLeft] = 
			Resources.Load("Prefabs/PopUp/Tutorial Popup FL Arrow") as GameObject;
	}

	void Start ()
	{
		// This handler stays subscribed for the object's lifetime, so every later screen change
		// goes to the nations or game entry step.
		SceneController.Instance.OnScreenChanged += (scrnController) => {
			if (scrnController is NationsScreenController)
			{
				enterOnNationsScreen();
			}
			else if (scrnController is GameScreenController) 
			{
				handleGameScreenEnter();
			}
		};
	}
}
