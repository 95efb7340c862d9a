/*
 * Coordinates the two region panels of the game screen and turns the player's clicks and drags
 * into combination attempts. Awake creates the left and right RegionControllers and subscribes to
 * their select, drag and group events. A valid pair from GameData.FindValidCombination goes
 * through RunElementCombination, which hides the regions and hands both elements to the result
 * container; an invalid pair plays a sound and a wrong-combination animation. When the result
 * container closes, the handler added in Start clears the selected groups, restores the UI and
 * shows the regions again. Selection state is kept in GameData.Instance.ActiveGame.
 */
using UnityEngine;

using System;
using SmartLocalization;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.audio;

public class GameHolderController : MonoBehaviour
{
	// Событие перехода к меню нации
	public event GameExitHandler OnHide;

	// Событие неправильной комбинации
	public event WrongCombinationPlayed OnWrongCombination;

	// Событие правильной комбинации
	public event SuccessCombinationPlayed OnSuccessCombination;
	
	// Событие выбора нового элемента
	public event ActiveElementChangedHandler OnActiveElementChanged;
	
	// Контроллер меню
	private GameMenuController gameMenuController;

	/// <summary>
	/// Awake looks this up by scene path, so it replaces any value assigned in the inspector.
	/// </summary>
	public ResultElementsContainerController ResultElementsContainerController;

	// Контроллер левого региона
	[HideInInspector]
	public RegionController LeftRegion;

	// Контроллер правого региона
	[HideInInspector]
	public RegionController RightRegion;
	
	/// <summary>
	/// Static, so it is shared by all instances. It is set true when a result animation starts and
	/// false when the result container closes.
	/// </summary>
	public static bool AnimationInProgress;

	public void Show()
	{
		Show (null, true);
	}

	/// <summary>
	/// The callback is one-shot: the handler unsubscribes itself on the left region's first state
	/// change, so it runs only once.
	/// </summary>
	public void Show(Action callback, bool updateGroups)
	{
		if (callback != null) {
			// Declared as null first so the anonymous method can refer to itself when it
			// unsubscribes.
			ChangeStateHandler callbackFn = null;
			callbackFn = delegate(RegionState newState) {
				LeftRegion.OnChangeState -= callbackFn;
				callback();
			};
			LeftRegion.OnChangeState += callbackFn;
		}

		if (updateGroups) {
			LeftRegion.UpdateGroups();
			RightRegion.UpdateGroups();
		}

		ActiveGame activeGame = GameData.Instance.ActiveGame;

		// Both regions reopen on the groups and elements stored in ActiveGame.
		LeftRegion.Show (activeGame.SelectedLeftGroup, activeGame.SelectedLeftElement);

		RightRegion.Show (activeGame.SelectedRightGroup, activeGame.SelectedRightElement);
	}

	public void Hide()
	{
		LeftRegion.Hide();
		RightRegion.Hide();
	}

	// Этот метод вызывается после проигрывания анимации закрытия окна
	public void AnimationEventOnHide()
	{
		if (OnHide != null)
			OnHide ();
	}

	/// <summary>
	/// Locks selection, deselects both elements, hides the UI and the regions, flags unopened
	/// results as new, then sets AnimationInProgress and starts the result animation before raising
	/// OnSuccessCombination.
	/// </summary>
	public void RunElementCombination(ElementCombination elementCombination, ElementController leftElement, ElementController rightElement)
	{
		ActiveGame activeGame = GameData.Instance.ActiveGame;
		
		activeGame.isDisableSelectedElement = true;
		
		// Убираем выделение с обоих перетаскиваемых элементов
		if (leftElement)
			leftElement.Selected = false;
		
		if (rightElement)
			rightElement.Selected = false;

		GameScreenController gameScreenController = (GameScreenController)SceneController.Instance.ActiveScreenController;
		
		gameScreenController.HideUI ();
		
		// When both elements come from the same side, the other region hides completely and the
		// shared one keeps both elements; otherwise each region keeps its own single element.
		if (leftElement.ElementsContainer.Side == rightElement.ElementsContainer.Side) {
			if (leftElement.ElementsContainer.Side == RegionSide.Left) {
				RightRegion.Hide();
				LeftRegion.HideForCombination(leftElement, rightElement);
			} else {
				LeftRegion.Hide();
				RightRegion.HideForCombination(leftElement, rightElement);
			}
		} else {
			LeftRegion.HideForCombination(leftElement, null);
			RightRegion.HideForCombination(rightElement, null);
		}

		// Results that are not open yet are flagged as new before the animation plays.
		foreach(ru.cyvomex.tanks.Element item in elementCombination.result) {
			if (!item.IsOpen()) {
				item.IsNewElement = true;
			}
		}

		leftElement.BringToFront();
		
		AnimationInProgress = true;
		
		ResultElementsContainerController.PlayElementCombination(new ElementController[] { leftElement, rightElement }, elementCombination);
		
		if (OnSuccessCombination != null)
			OnSuccessCombination(elementCombination);
	}

	// Этот метод вызывается, когда выбран элемент
	private void elementSelected(RegionSide side, ElementController elementController = null)
	{
		ActiveGame activeGame = GameData.Instance.ActiveGame;
		
		Element leftElement = activeGame.GetActiveElement (RegionSide.Left);		
		Element rightElement = activeGame.GetActiveElement (RegionSide.Right);

		ElementController leftElementController = LeftRegion.GetElementController(leftElement);
		ElementController rightElementController = RightRegion.GetElementController(rightElement);

		// An active element whose controller is not in its shown panel takes no part in a combination.
		if (leftElement != null && rightElement != null && leftElementController && rightElementController) {
			ElementCombination elementCombination = GameData.Instance.FindValidCombination(leftElement, rightElement);

			// Пытаемся объединить элементы
			activeGame.SetActiveElement(RegionSide.Left, null);
			activeGame.SetActiveElement(RegionSide.Right, null);
			
			if (leftElementController)
				leftElementController.Selected = false;
			
			if (rightElementController)
				rightElementController.Selected = false;
			
			changeActiveElement(null);
			
			if (elementCombination != null) {
				RunElementCombination(elementCombination, leftElementController, rightElementController);
			} else {
				// One of the three clips is played at random.
				AudioFxSound.Instance.PlayRandomClips("Tank_Masters_9_1", "Tank_Masters_9_2", "Tank_Masters_9_3");

				// Неправильная комбинация
				if (leftElementController)
					leftElementController.PlayWrongCombination();
				
				if (rightElementController)
					rightElementController.PlayWrongCombination();
				
				if (OnWrongCombination != null)
					OnWrongCombination();
			}
		} else {
			changeActiveElement(elementController);
		}
	}

	/// <summary>
	/// A null argument reports that no element is active.
	/// </summary>
	private void changeActiveElement(ElementController elementController)
	{
		if (OnActiveElementChanged != null)
			OnActiveElementChanged (elementController);
	}

	private void onDragStart(ElementController dragged)
	{
		changeActiveElement (dragged);
	}

	/// <summary>
	/// The left side takes priority: the right side is checked only when the left has no active
	/// element. A controller is reported only if it is found and still Selected; otherwise null is
	/// reported.
	/// </summary>
	private void restoreActiveElement()
	{
		ActiveGame activeGame = GameData.Instance.ActiveGame;
		
		RegionSide activeSide = RegionSide.Left;
		
		Element element = activeGame.GetActiveElement (activeSide);

		if (element == null)
		{
			activeSide = RegionSide.Right;
			element = activeGame.GetActiveElement (activeSide);
		}

		if (element == null) {
			changeActiveElement (null);
		} else {
			ElementController elementController;
			
			if (activeSide == RegionSide.Left)
			{
				elementController = LeftRegion.GetElementController (element);
			}
			else
			{
				elementController = RightRegion.GetElementController(element);
			}
			
			if (elementController != null && elementController.Selected)
			{
				changeActiveElement (elementController);
			}
			else
			{
				changeActiveElement (null);
			}
		}
	}

	/// <summary>
	/// Dropping onto nothing only restores the active element. RunElementCombination expects the
	/// left element first, so a drag that starts on the right passes dropTarget as left. Dropping
	/// onto an empty slot sends the dragged element back without a sound or event.
	/// </summary>
	private void onDragEnd(ElementController dragged, ElementController dropTarget, RegionSide dragFromSide)
	{
		ElementCombination elementCombination = null;
		
		if (dropTarget == null) {
			restoreActiveElement();
			return;
		}
		
		if (dragged.Element != null && dropTarget.Element != null) {
			elementCombination = GameData.Instance.FindValidCombination(dragged.Element, dropTarget.Element);
		}
		
		if (elementCombination != null)
		{
			changeActiveElement(null);
			
			if (dragFromSide == RegionSide.Left)
			{
				RunElementCombination(elementCombination, dragged, dropTarget);
			}
			else
			{
				RunElementCombination(elementCombination, dropTarget, dragged);
			}
		}
		else
		{
			restoreActiveElement();
			
			if (dropTarget.Element != null)
			{
				AudioFxSound.Instance.PlayRandomClips("Tank_Masters_9_1", "Tank_Masters_9_2", "Tank_Masters_9_3");

				// Неправильная комбинация
				dragged.RevertElementToStartPosition();
				
				dropTarget.PlayWrongCombination();
				
				if (OnWrongCombination != null)
					OnWrongCombination();
			}
			else
			{
				dragged.RevertElementToStartPosition();
			}
		}
	}

	// Обработчик выбора группы в каком-либо регионе
	private void onGroupSelected(GroupElementController selectedGroup) {
		// Clears the new-element marks in the stored data and in both regions before restoring the
		// active element.
		AudioFxSound.Instance.Play ("group_open");

		// отменяем в базе отметки нового элемента
		GameData.Instance.ActiveGame.ActiveNation.Groups[selectedGroup.GroupElements.Id].DismissNewElements();

		// отменяем в элементах отметки нового элемента
		LeftRegion.DismissNewElementsForGroup (selectedGroup.GroupElements);
		RightRegion.DismissNewElementsForGroup (selectedGroup.GroupElements);
		
		// Invoke finds the method by its string name, so renaming restoreActiveElement would stop
		// this call without a compile error.
		Invoke ("restoreActiveElement", 0.5f);
	}

	private void Awake()
	{
		// GameObject.Find returns only active objects, so this object must be active at this path
		// when Awake runs.
		GameObject resultObject = GameObject.Find ("GameHolder/Result Elements Container");
		
		ResultElementsContainerController = resultObject.GetComponent<ResultElementsContainerController> ();
		
		// Инициализируем регионы здесь, т.к. в awake game manager'a не происходит инициализация game holder controller
		LeftRegion = RegionController.Create (this.transform, RegionSide.Left);
		RightRegion = RegionController.Create (this.transform, RegionSide.Right);
		
		// The side is fixed by the region that raised the event. The drag-end handlers pass their
		// side so onDragEnd can put the left element first.
		LeftRegion.OnSelectElement += delegate(ElementController ec) {this.elementSelected(RegionSide.Left, ec);};
		RightRegion.OnSelectElement += delegate(ElementController ec) {this.elementSelected(RegionSide.Right, ec);};
		
		LeftRegion.OnEndDragging += delegate(ElementController dragged, ElementController dropTarget) {
			this.onDragEnd(dragged, dropTarget, RegionSide.Left);
		};
		RightRegion.OnEndDragging += delegate(ElementController dragged, ElementController dropTarget) {
			this.onDragEnd(dragged, dropTarget, RegionSide.Right);
		};

		// событие выбора группы в регионах
		LeftRegion.OnSelectGroup += this.onGroupSelected;
		RightRegion.OnSelectGroup += this.onGroupSelected;

		LeftRegion.OnStartDragging += onDragStart;
		RightRegion.OnStartDragging += onDragStart;
	}

	// Use this for initialization
	void Start()
	{
		// Runs after a combination result closes: it releases the lock, clears both selected
		// groups, shows the UI and hides both regions, then calls Show by name 0.2 s later to
		// reopen them.
		ResultElementsContainerController.OnClose += delegate() {
			AnimationInProgress = false;

			ActiveGame activeGame = GameData.Instance.ActiveGame;
			
			activeGame.SelectedLeftGroup = null;
			activeGame.SelectedRightGroup = null;

			activeGame.isDisableSelectedElement = false;

			GameScreenController gameScreenController = (GameScreenController)SceneController.Instance.ActiveScreenController;
			
			gameScreenController.ShowUI ();
			
			LeftRegion.Hide();
			RightRegion.Hide();

			Invoke("Show", 0.2f);

			int elementsOpenCount = GameData.Instance.ActiveGame.ActiveNation.GetElementsCount(true);
			int nationId = GameData.Instance.ActiveGame.ActiveNation.Id;
		};
	}
}
