/*
 * Creates and configures pooled cell transforms for the groups and elements on one side of a game
 * box, serving as both presenter and storage delegate. Group cells get a picture, title, arrow and
 * a tap that reports the group. Opened elements get drag, drop, hover, tap and double-tap handlers
 * that report pairs to Delegate. Unopened elements get an empty placeholder. UpdateOnSelection
 * stores the selected element and sets duplicate-recipe borders, and the hover handlers stay idle
 * while that stored selection is non-null. Each new cell starts at zero scale at its Geometry
 * slot.
 */
using UnityEngine;

public class GameBoxPresenter :
    GameBoxSettings.IElementPresenter,
    GameBoxSettings.IGroupPresenter,
    GameBoxStorage<ComponentElement, Transform>.IGameBoxStorageDelegate,
    GameBoxStorage<GroupOfElements, Transform>.IGameBoxStorageDelegate
{
    /// <summary>
    /// Callbacks through which cell gestures reach the owner. Every handler calls Delegate without
    /// a null check, so it must be assigned before any cell is tapped or dropped on.
    /// </summary>
    public interface IDelegate
    {
        void DidDrop(GameBoxPresenter presenter, PairGroupElement left, PairGroupElement right);
        void DidClick(GameBoxPresenter presenter, PairGroupElement pair);
        void DidDblClick(GameBoxPresenter presenter, PairGroupElement pair);
    }
    
    public IDelegate Delegate;
    public IGeometry Geometry;

    public Transform Container;
    /// <summary>
    /// Sets the arrow direction on group cells and the argument order of DidDrop.
    /// </summary>
    public Side Side;

    /// <summary>
    /// Set on every UpdateOnSelection call. While it is non-null, the drag-over and drag-out
    /// handlers do nothing, so hover cannot overwrite selection borders.
    /// </summary>
    private ComponentElement _cacheOtherSelected = null;

    public Transform Instantiate(GroupOfElements item, int index)
    {
        Transform cell = PoolDirector.Main.Instantiate<GroupCell>();
        cell.GetComponent<GroupCell>()
            .SetPicture(item.PictureKey)
            .SetTitle(item.LocalizedName)
            .SetArrow(Side)
            .SetSingleTapHandler(() => Delegate.DidClick(this, new PairGroupElement() { Group = item }));

        return ParepareTransform(cell, index);
    }

    public void UpdateOnSelection(ComponentElement selected, GroupOfElements item, Transform value)
    {
    }

    public void Destroy(GroupOfElements item, Transform trans)
    {
        PoolDirector.Main.Destroy(trans);
    }

    public Transform Instantiate(ComponentElement item, int index)
    {
        // Unopened elements become placeholder cells with no handlers at all.
        if (Game.IsOpenedElement(item.id))
        {
            Transform cell = PoolDirector.Main.Instantiate<ElementCell>();
            cell.GetComponent<ElementCell>()
                .SetPicture(item.PictureKey)
                .SetTitle(item.LocalizedName)
                .SetBorder(Game.GetBorderForElement(item.id))
                .SetDropHandle((drop) =>
                {
                    var draggedPair = Game.CreatePairGroupElement(item.id);
                    var targetPair = Game.CreatePairGroupElement(drop.id);
                    // On the left side, dragging A onto B gives DidDrop(A, B); on the right it
                    // gives DidDrop(B, A). The dragged element therefore sits in the argument
                    // matching this presenter's side.
                    if (Side == Side.Left)
                    {
                        Delegate.DidDrop(this, draggedPair, targetPair);
                    }
                    else
                    {
                        Delegate.DidDrop(this, targetPair, draggedPair);
                    }
                }, item)
                .SetDragOverHandle((target, drop) =>
                {
                    if (_cacheOtherSelected != null)
                        return;

                    // Hovering turns the border red only when the BorderDuplicate hint is active
                    // and the recipe of this item with the hovered one is already opened.
                    var isActive = Game.HintsContainer.IsActive(Hints.BorderDuplicate);
                    if (!isActive) return;

                    var isOpened = Game.IsOpenedRecipe(item, drop);
                    var elementCell = cell.GetComponent<ElementCell>();
                    if (isOpened && elementCell)
                    {
                        elementCell.SetBorder(ElementBorderType.SolidRed);
                    }
                })
                .SetDragOutHandle((target, drop) =>
                {
                    if (_cacheOtherSelected != null)
                        return;

                    var elementCell = cell.GetComponent<ElementCell>();
                    if (elementCell)
                    {
                        // Leaving restores the border the element has without hover.
                        elementCell.SetBorder(Game.GetBorderForElement(item.id));
                    }
                })
                .SetSingleTapHandler(() =>
                {
                    Delegate.DidClick(this, Game.CreatePairGroupElement(item.id));
                })
                .SetDoubleTapHandler(() =>
                {
                    Delegate.DidDblClick(this, Game.CreatePairGroupElement(item.id));
                });

            return ParepareTransform(cell, index);
        }

        Transform emptyCell = PoolDirector.Main.Instantiate<EmptyElementCell>();
        return ParepareTransform(emptyCell, index);
    }

    public void UpdateOnSelection(ComponentElement selected, ComponentElement item, Transform value)
    {
        // Stored before the null check on the cell, so placeholder cells also update the cache.
        _cacheOtherSelected = selected;

        var cell = value.GetComponent<ElementCell>();
        if (cell == null) return;

        var isActive = Game.HintsContainer.IsActive(Hints.BorderDuplicate);
        // With the hint off or nothing selected, the element keeps its default border.
        if (!isActive || selected == null)
        {
            cell.SetBorder(Game.GetBorderForElement(item.id));
            return;
        }

        var isOpened = Game.IsOpenedRecipe(selected, item);
        cell.SetBorder(isOpened
            ? ElementBorderType.SolidRed
            : Game.GetBorderForElement(item.id));
    }

    public void Destroy(ComponentElement item, Transform trans)
    {
        PoolDirector.Main.Destroy(trans);
    }

    private Transform ParepareTransform(Transform cell, int index)
    {
        // The parent is kept in world space, and the position is then set in world coordinates
        // from the index slot. Zero scale keeps the cell invisible until a scale tween grows it.
        cell.SetParent(Container, true);
        cell.localScale = Vector3.zero;
        cell.position = Geometry.GetTranslateAtIndex(index);

        return cell;
    }
}
