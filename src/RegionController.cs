/*
 * Drives one side of the game screen through three states, Hidden, GroupVisible and
 * ElementsVisible, using a groups container and an elements container found as children in Awake.
 * A click on a group toggles the active group stored in the active game and changes state. A click
 * on an element toggles the active element, and a second click within 500 ms raises OnElementInfo.
 * State changes are reported 0.7 s later through Invoke; when a Hidden report arrives, the groups
 * are cleared. Drag events from the elements container are passed on outward, and Create builds a
 * region from its prefab and sets Side.
 */
using System;
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.utils;
using UnityEngine;

public class RegionController : MonoBehaviour {
    public event SelectElementHandler OnSelectElement;
    public event GroupsClickedHandler OnSelectGroup;
    public event ChangeStateHandler OnChangeState;
    public event EndDraggingHandler OnEndDragging;
    public event StartDraggingHandler OnStartDragging;
    public event ElementInfoHandler OnElementInfo;

    /// <summary>
    /// Start uses this as a horizontal offset: -31 on the left side and +31 on the other side.
    /// </summary>
    private const float groupSelectedOffsetFromCenter = 31;
    public RegionSide Side;
    public ElementsContainerController ElementsContainerController = null;
    public GroupsContainerController GroupsContainer = null;
    private Vector2 groupSelectedPosition;
    /// <summary>
    /// Assigned only at the end of changeState, so the branches inside it compare against the
    /// previous state.
    /// </summary>
    private RegionState state = RegionState.Hidden;
    /// <summary>
    /// Time of the last element click, for the 500 ms double-click check; the default value makes
    /// the first click count as a slow one.
    /// </summary>
    private DateTime elementSelectedAt;
    private ElementController previousSelectedElement = null;

    public void UpdateGroups() {
        Nation nation = GameData.Instance.ActiveGame.ActiveNation;
        GroupsContainer.RegenerateContent(nation);
        GroupsContainer.AlignElements(Side);
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming this method breaks those string
    /// references.
    /// </summary>
    private void stateChanged() {
        // Delayed call for ChangeState event
        if (OnChangeState != null)
            OnChangeState(state);
    }

    private void changeState(RegionState newState) {
        // Cancelling the pending report means that, after several quick changes, only the last
        // state is reported.
        CancelInvoke("stateChanged");

        if (newState == RegionState.Hidden) {
            GroupsContainer.Hide();

            ElementsContainerController.HideThenDestroy();

            Invoke("stateChanged", 0.7f);
        }
        else {
            // With no active game, any visible state falls back to Hidden; the recursive call
            // assigns the state itself, so return skips the assignment below.
            if (GameData.Instance.ActiveGame == null) {
                Debug.Log("Cant switch to " + newState + " because ActiveGame is Null");
                changeState(RegionState.Hidden);
                return;
            }

            if (newState == RegionState.GroupVisible) {
                // Coming from the elements view, the elements fade out, the group is deactivated
                // afterwards and the game's active group is cleared; from any other state, the
                // groups are simply shown.
                if (state == RegionState.ElementsVisible) {
                    ElementsContainerController.HideThenDestroy(() => {
                        GroupsContainer.DeactivateGroup();
                    });
                    GameData.Instance.ActiveGame.SetActiveGroup(Side, null);
                }
                else {
                    GroupsContainer.Show();
                }
                Invoke("stateChanged", 0.7f);
            }
            else if (newState == RegionState.ElementsVisible) {
                GroupElements activeGroup = GameData.Instance.ActiveGame.GetActiveGroup(Side);
                if (activeGroup == null) {
                    Debug.Log("Cant switch to RegionState.ElementsVisible because no ActiveGroup found");
                    changeState(RegionState.GroupVisible);
                    return;
                }

                // When elements are already showing (switching groups), the current elements are
                // hidden first, then the state is reset to Hidden and the region enters
                // ElementsVisible again from there. The early return leaves the delayed report and
                // the state assignment to that later call.
                if (state == RegionState.ElementsVisible) {
                    GroupsContainer.DeactivateGroup();
                    ElementsContainerController.HideThenDestroy(() => {
                        state = RegionState.Hidden;
                        changeState(RegionState.ElementsVisible);
                    });
                    return;
                }

                GroupsContainer.ActivateGroup(activeGroup,
                    () => {
                        // Elements are built only if the game screen is still active when the
                        // activation callback runs, so a late callback after leaving that screen
                        // builds nothing.
                        if (SceneController.Instance.ActiveScreenController is GameScreenController) {
                            ElementsContainerController.Generate(Side, activeGroup);
                            ElementsContainerController.Show();
                        }
                    });

                if (OnSelectGroup != null) {
                    GroupElementController gec = GroupsContainer.FindGroupElementControllerByGroup(activeGroup);
                    OnSelectGroup(gec);
                }
                Invoke("stateChanged", 0.7f);
            }
        }

        state = newState;
    }

    /// <summary>
    /// Only whether openedGroup is null picks the state; ElementsVisible then reads the actual
    /// group from the active game, and selectedElement is not read.
    /// </summary>
    public void Show(GroupElements openedGroup = null, Element selectedElement = null) {
        if (openedGroup != null)
            changeState(RegionState.ElementsVisible);
        else
            changeState(RegionState.GroupVisible);
    }

    public void Hide() {
        changeState(RegionState.Hidden);
    }

    /// <summary>
    /// Acts as a toggle: if any group is already active on this side, it is closed; otherwise the
    /// clicked group becomes active.
    /// </summary>
    private void clickOnGroupElement(GroupElementController selectedGroupController) {
        var activeGame = GameData.Instance.ActiveGame;
        GroupElements groupState = activeGame.GetActiveGroup(Side);
        if (groupState != null) {
            AudioFxSound.Instance.Play("group_close");

            activeGame.SetActiveGroup(Side, null);
            changeState(RegionState.GroupVisible);
        }
        else {
            activeGame.SetActiveGroup(Side, selectedGroupController.GroupElements);
            changeState(RegionState.ElementsVisible);
        }
    }

    private void clickOnElement(ElementController selectedElement) {
        if (GameData.Instance.ActiveGame.isDisableSelectedElement)
            return;
        var activeGame = GameData.Instance.ActiveGame;
        
        Element activeEl = activeGame.GetActiveElement(Side);
        // Example: clicks at 0 ms and 300 ms raise OnElementInfo on the second click, provided it
        // is the same element or the active one; a click at 700 ms plays the click sound instead.
        // The time is reset on every click, so the window is measured from the previous click.
        if ((DateTime.Now - elementSelectedAt).TotalMilliseconds < 500) {
            if (previousSelectedElement == selectedElement || activeEl == selectedElement.Element) {
                if (OnElementInfo != null)
                    OnElementInfo(selectedElement.Element);
            }
        }
        else {
            AudioFxSound.Instance.PlayRandomClips("Tank_Masters_3_1", "Tank_Masters_3_2", "Tank_Masters_3_3");
        }

        // Clicking the active element deselects it: null is passed to ActivateElement and
        // SetActiveElement, and OnSelectElement receives null.
        if (activeEl == selectedElement.Element) {
            previousSelectedElement = selectedElement;
            selectedElement = null;
            activeEl = null;
        }
        else {
            previousSelectedElement = selectedElement;
            activeEl = selectedElement.Element;
        }

        elementSelectedAt = DateTime.Now;
        ElementsContainerController.ActivateElement(activeEl);
        activeGame.SetActiveElement(Side, activeEl);

        if (OnSelectElement != null) {
            OnSelectElement(selectedElement);
        }
    }

    void Awake() {
        state = RegionState.Hidden;
        var elementsContainer = transform.FindChild("Elements Container").gameObject;
        var groupsContainer = transform.FindChild("Groups Container").gameObject;

        ElementsContainerController = elementsContainer.GetComponent<ElementsContainerController>();
        GroupsContainer = groupsContainer.GetComponent<GroupsContainerController>();

        GroupsContainer.OnClick += clickOnGroupElement;
        ElementsContainerController.OnSelectElement += clickOnElement;
        ElementsContainerController.OnEndDragging += (dragged, dropTarget) => {
            if (OnEndDragging != null) {
                OnEndDragging(dragged, dropTarget);
            }
        };
        ElementsContainerController.OnStartDragging += (dragged) => {
            if (OnStartDragging != null) {
                OnStartDragging(dragged);
            }
        };

        // Subscribed here, so it runs on the delayed report and clears the groups only after the
        // 0.7 s hide delay.
        OnChangeState += newState => {
            if (newState == RegionState.Hidden) {
                GroupsContainer.Clear();
            }
        };
    }

    void Start() {
        groupSelectedPosition = Vector2.zero;
        // Create sets Side after Instantiate has already run Awake but before Start, so Start sees
        // the correct side.
        groupSelectedPosition.x = Side == RegionSide.Left ? -groupSelectedOffsetFromCenter : groupSelectedOffsetFromCenter;
    }

    public static RegionController Create(Transform parent, RegionSide side) {
        var prefab = HashPrefab.Instance.get("Prefabs/Region");
        var go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject
        ;
        // Setting parent directly keeps the world position, which is zero here.
        go.transform.parent = parent;

        var script = go.GetComponent<RegionController>();
        script.Side = side;
        return script;
    }

    /// <summary>
    /// Linear search through the displayed elements; returns null if the element is not shown.
    /// </summary>
    public ElementController GetElementController(Element element) {
        foreach (ElementController elementController in ElementsContainerController.Elements) {
            if (elementController.Element == element) {
                return elementController;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides every element except the one or two passed in; with no arguments, all are hidden. Any
    /// active group collapses and the groups are cleared once it is hidden, and the back arrow is
    /// hidden as well.
    /// </summary>
    public void HideForCombination(ElementController combinationElement = null, ElementController secondElement = null) {
        foreach (ElementController elementController in ElementsContainerController.Elements) {
            if (elementController != combinationElement && elementController != secondElement) {
                elementController.Hide();
            }
        }

        if (GroupsContainer.ActiveGroupController != null)
        {
            GroupsContainer.ActiveGroupController.ChangeState(GroupElementState.hidden, () => {
                GroupsContainer.Clear();
            });
        }

        GroupsContainer.GroupBackArrow.Hide();
    }

    public void DismissNewElementsForGroup(GroupElements group) {
        // Groups are matched by Id, and the search stops at the first match.
        foreach (GroupElementController groupController in GroupsContainer.Groups) {
            if (groupController.GroupElements.Id == group.Id) {
                groupController.NewElements.Hide();
                break;
            }
        }
    }
}
