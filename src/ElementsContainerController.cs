/*
 * Builds and manages the slots that show one group's elements on one side of the screen. Generate
 * stores the group and side, then creates one prefab per slot position: the group's open elements
 * go into the first slots and the remaining slots are left empty. Each slot's click and drag
 * events are passed on through this container's own events, so an owner only has to subscribe
 * here. Show, ActivateElement and HideThenDestroy act on the Elements list, which Awake creates
 * empty and HideThenDestroy clears.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.datahelpers;

public class ElementsContainerController : MonoBehaviour
{
	private const float elementScale = 0.47f;

	private GroupElements groupElements;
	public GameObject ElementPrefab;
	public RegionSide Side;
	private Vector2 elemsCount;
	public event SelectElementHandler OnSelectElement;
	public event EndDraggingHandler OnEndDragging;
	public event StartDraggingHandler OnStartDragging;

	// Массив позиций слотов
	public Vector2[] ElementsPositions;

	// Массив контроллеров элементов
	public List<ElementController> Elements;

	// Размер элемента в минимальном состоянии в % от оригинального скэйла
	public float RelativeScaleFactorEachElement;

	// Отступ элементов по вертикали для минимального элемента
	public float ParentElementOffset;

	public void Show()
	{
		foreach (ElementController elementController in Elements)
			elementController.Show();
	}

	/// <summary>
	/// Schedules every slot object for destruction after 0.5 s and asks each one to hide. All the
	/// hide callbacks share the captured action, so action runs at most once, from whichever hide
	/// finishes first. Elements is emptied at once, while the objects stay alive until their
	/// delayed destruction.
	/// </summary>
	public void HideThenDestroy(Action action = null)
	{
		foreach (ElementController elementController in Elements)
		{
			Destroy(elementController.gameObject, 0.5f);
			elementController.Hide(delegate()
			{
				// action is a single captured variable shared by every closure, so nulling it here
				// stops later hide completions from calling it again.
				if (action != null) {
					action();
					action = null;
				}
			});
		}
		
		Elements.Clear();
	}

	private void selectElement(ElementController elementController)
	{
		if (OnSelectElement != null)
			OnSelectElement (elementController);
	}

	/// <summary>
	/// Only the controller whose Element equals element is selected, and all others are deselected;
	/// passing null deselects every slot.
	/// </summary>
	public void ActivateElement(Element element = null)
	{
		foreach (ElementController elementController in Elements)
		{
			if (element != null && elementController.Element == element)
			{
				elementController.Selected = true;
			}
			else
			{
				elementController.Selected = false;
			}
		}
	}

	private void generateElementObjects() {
		// The three border flags are read once per generation and passed to every filled slot.
		bool borderNoReaction = GameData.Instance.BordersIsEnabled ("border.noreactionnew");
		bool borderLastElement = GameData.Instance.BordersIsEnabled ("border.lastelementnew");
		bool borderNoDuplicates = GameData.Instance.BordersIsEnabled ("border.duplicatenew");
		
		// Only open elements fill slots, in list order, but the loop counts all of the group's
		// elements. For example, 5 elements with 3 open give slots 0–2 filled and slots 3–4 empty.
		List<ru.cyvomex.tanks.Element> openedElements = this.groupElements.Elements.FindAll(delegate(ru.cyvomex.tanks.Element oFind)
		{
			return oFind.IsOpen();
		});

		int elementsCount = groupElements.Elements.Count;
		
		float offsetY = 0f;
		
		for (int i = 0; i < elementsCount; i++)
		{
			// Elements beyond the number of configured positions get no slot.
			if (i > ElementsPositions.Length - 1)
				break;
			
			Vector2 e = ElementsPositions[i];
			
			// Any side other than Left mirrors x. For example, (1.2, -0.5) becomes (-1.2, -0.5) on
			// the right.
			Vector2 position = new Vector2((Side != RegionSide.Left ? -1 * e.x : e.x), e.y + offsetY);
			
			GameObject go = (GameObject)GameObject.Instantiate(this.ElementPrefab, position, this.transform.rotation);
			
			// Assigning transform.parent keeps the world position given to Instantiate.
			go.transform.parent = this.transform;
			
			
			ElementController elementController = go.GetComponent<ElementController> ();
			
			elementController.ElementsContainer = this;
			
			// Empty slots raise clicks as well.
			elementController.OnClick += selectElement;
			
			if (i < openedElements.Count)
			{
				elementController.SetElement(openedElements[i], borderNoReaction, borderLastElement, borderNoDuplicates);
				// Only filled slots forward their drag start and end to the container's events.
				elementController.OnEndDragging += delegate(ElementController dragged, ElementController dropTarget) {
					if (OnEndDragging != null)
						OnEndDragging(dragged, dropTarget);
				};
				elementController.OnStartDragging += delegate(ElementController dragged) {
					if (OnStartDragging != null)
						OnStartDragging(dragged);
				};
			} else {
				// An empty slot gets no element and all border flags off.
				elementController.SetElement(null, false, false, false);
			}
			
			Elements.Add(elementController);
		}
	}

	/// <summary>
	/// Must run after Awake, since it adds to Elements. Slots are appended; only HideThenDestroy
	/// empties the list.
	/// </summary>
	public void Generate(RegionSide side, GroupElements group)
	{
		groupElements = group;
		Side = side;
		
		generateElementObjects ();
	}

	private void Awake()
	{
		Elements = new List<ElementController>();
	}
}
