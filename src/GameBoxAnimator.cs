/*
 * Builds DOTween sequences that animate the group and element transforms of one or two game boxes:
 * layout updates after a selection change, hiding, a two-step move of the selected pair for
 * combination, and a shake for a wrong pairing. Each method reads a box's Groups and Elements
 * collections, its Selected group and element, and its Geometry, then inserts tweens at time zero
 * so they all run in parallel. The sequence is returned to the caller to chain or play. Highlight
 * flags on cells are set at once, not animated.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public static class GameBoxAnimator
{
    /// <summary>
    /// Seconds used by layout, hide and pre-combination fade tweens.
    /// </summary>
    private const float DurationUpdate = 0.15f;
    /// <summary>
    /// The combination paths last much longer than the fade, so AnimatePreCombination's total
    /// length is this value.
    /// </summary>
    private const float DurationPathUpdate = 1.3f;
    private const float DurationPostCombintation = 0.5f;
    private const float DurationWrongCombination = 0.75f;

    #region Input animations

    // MARK: Input animations

    public static Tween AnimateUpdateGroups(GameBoxSettings box)
    {
        // Every tween is inserted at time zero, so all groups move together and the sequence lasts
        // DurationUpdate.
        Sequence result = DOTween.Sequence();
        // idx follows the enumeration order of box.Groups, so geometry slot i goes to whichever
        // group the collection yields i-th.
        int idx = 0;
        foreach (var layouts in box.Groups)
        {
            // Once any group is selected, every other group shrinks to zero; with no selection
            // each group takes its normal geometry scale.
            Vector3 scale = box.Selected.Group != null ? Vector3.zero : box.Geometry.Group.GetScaleAtIndex(idx);
            Vector3 position = box.Geometry.Group.GetTranslateAtIndex(idx);

            if (box.Selected.Group != null && box.Selected.Group.Equals(layouts.Key))
            {
                // The selected group grows and moves to its active slot, e.g. base scale (1,1,1)
                // and active scale (0.2,0.2,0) give (1.25,1.25,1.05).
                scale = box.Geometry.Group.GetScaleAtIndex(idx) * 1.05f 
                        + box.Geometry.ActiveGroup.GetScaleAtIndex(idx);
                position = box.Geometry.ActiveGroup.GetTranslateAtIndex(idx);
            }
            var cell = layouts.Value.GetComponent<GroupCell>();
            if (cell != null)
            {
                // Only the selected group's key matches; with no selection every group is
                // unhighlighted.
                cell.IsHighlight = layouts.Key.Equals(box.Selected.Group);
            }
            result.Insert(0f, layouts.Value.DOScale(scale, DurationUpdate));
            result.Insert(0f, layouts.Value.DOMove(position, DurationUpdate));
            idx++;
        }
        return result;
    }

    public static Tween AnimateUpdateElements(GameBoxSettings box)
    {
        Sequence result = DOTween.Sequence();
        int idx = 0;
        foreach (var layouts in box.Elements)
        {
            // The reverse of the group rule: elements show only while a group is selected and
            // collapse to zero otherwise.
            Vector3 scale = box.Selected.Group != null ? box.Geometry.Element.GetScaleAtIndex(idx) : Vector3.zero;
            Vector3 position = box.Geometry.Element.GetTranslateAtIndex(idx);
            Quaternion rotation = box.Geometry.Element.GetRotateAtIndex(idx);

            var cell = layouts.Value.GetComponent<ElementCell>();
            if (cell != null)
            {
                cell.IsHighlight = layouts.Key.Equals(box.Selected.Element);
            }

            result.Insert(0f, layouts.Value.DOScale(scale, DurationUpdate));
            result.Insert(0f, layouts.Value.DOMove(position, DurationUpdate));
            result.Insert(0f, layouts.Value.DORotate(rotation, DurationUpdate));
            idx++;
        }
        return result;
    }

    #endregion

    #region Hide animations

    // MARK: Hide animations

    public static Tween AnimateHideAllGroups(GameBoxSettings box)
    {
        // Only scale is animated; positions are left as they are for the next layout update.
        Sequence result = DOTween.Sequence();
        foreach (var layouts in box.Groups)
        {
            result.Insert(0f, layouts.Value.DOScale(Vector3.zero, DurationUpdate));
        }
        return result;
    }

    public static Tween AnimateHideAllElements(GameBoxSettings box)
    {
        Sequence result = DOTween.Sequence();
        foreach (var layouts in box.Elements)
        {
            result.Insert(0f, layouts.Value.DOScale(Vector3.zero, DurationUpdate));
        }
        return result;
    }

    #endregion

    #region Combinate animations

    // MARK: Combinate animations

    // Hide all elements except the selected ones and move the selected elements along random paths
    public static Tween AnimatePreCombination(GameBoxSettings boxLeft, GameBoxSettings boxRight)
    {
        Sequence result = DOTween.Sequence();
        Transform poolLeft, poolRight;
        // If either box has no transform for its selected element, an empty sequence is returned
        // and nothing is hidden or moved.
        if (!boxLeft.Elements.TryGetValue(boxLeft.Selected.Element, out poolLeft)) return result;
        if (!boxRight.Elements.TryGetValue(boxRight.Selected.Element, out poolRight)) return result;

        // Collects everything except the two selected elements: the other elements and all groups
        // from both boxes.
        var allTransforms = new System.Collections.Generic.List<Transform>();
        allTransforms.AddRange(boxLeft.Elements.Where(i => !i.Key.Equals(boxLeft.Selected.Element)).Select(i => i.Value));
        allTransforms.AddRange(boxLeft.Groups.Values);
        allTransforms.AddRange(boxRight.Elements.Where(i => !i.Key.Equals(boxRight.Selected.Element)).Select(i => i.Value));
        allTransforms.AddRange(boxRight.Groups.Values);

        foreach (var trans in allTransforms)
        {
            result.Insert(0f, trans.DOScale(Vector3.zero, DurationUpdate));
        }

        // The right path is picked first because the left path is chosen with the right one as
        // input.
        Vector3[] selectedRightPath = WayPointsController.GetRandomPath(null);
        Vector3[] selectedLeftPath = WayPointsController.GetRandomPath(selectedRightPath);

        // Catmull-Rom path in top-down 2D mode with resolution 10; the magenta colour applies only
        // to the path gizmo.
        result.Insert(0f, poolRight.DOPath(selectedRightPath, DurationPathUpdate, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.magenta).SetEase(Ease.OutSine));
        result.Insert(0f, poolLeft.DOPath(selectedLeftPath, DurationPathUpdate, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.magenta).SetEase(Ease.OutSine));
        return result;
    }

    public static Tween AnimatePostCombination(GameBoxSettings boxLeft, GameBoxSettings boxRight, bool reverse)
    {
        Sequence result = DOTween.Sequence();

        Transform poolLeft, poolRight;
        // Same early exit as the pre-combination step: no transform for either selected element
        // means an empty sequence.
        if (!boxLeft.Elements.TryGetValue(boxLeft.Selected.Element, out poolLeft)) return result;
        if (!boxRight.Elements.TryGetValue(boxRight.Selected.Element, out poolRight)) return result;

        var cellLeft = poolLeft.GetComponent<ElementCell>();
        var cellRight = poolRight.GetComponent<ElementCell>();

        // Highlights are cleared before the move whether or not the destinations are swapped.
        cellRight.IsHighlight = false;
        cellLeft.IsHighlight = false;

        // Both destinations come from slot 0 of each box's Combination geometry.
        var posLeft = boxLeft.Geometry.Combination.GetTranslateAtIndex(0);
        var posRight = boxRight.Geometry.Combination.GetTranslateAtIndex(0);
        // With reverse set, each selected element travels to the other box's combination slot.
        if (reverse)
        {
            result.Insert(0f, poolRight.DOMove(posLeft, DurationPostCombintation).SetEase(Ease.OutSine));
            result.Insert(0f, poolLeft.DOMove(posRight, DurationPostCombintation).SetEase(Ease.OutSine));
        }
        else
        {
            result.Insert(0f, poolRight.DOMove(posRight, DurationPostCombintation).SetEase(Ease.OutSine));
            result.Insert(0f, poolLeft.DOMove(posLeft, DurationPostCombintation).SetEase(Ease.OutSine));
        }
        return result;
    }

    #endregion

    // MARK: End Combinate animations

    #region Special animations

    // MARK: Special animations

    public static Tween AnimateWrongCombination(GameBoxSettings box)
    {
        Transform poolSelected;
        // Returns an empty sequence rather than null so callers can always combine the result.
        if (!box.Elements.TryGetValue(box.Selected.Element, out poolSelected)) return DOTween.Sequence();

        // Shakes about the z axis by 10 degrees with 8 vibrations, then forces local rotation back
        // to identity so no tilt remains whatever angle the punch ends on.
        return poolSelected.DOPunchRotation(new Vector3(0f, 0f, 10f), DurationWrongCombination, 8, 1.0f)
                           .OnComplete(()=>poolSelected.localRotation=Quaternion.identity);
    }

    /// <summary>
    /// Runs the given tweens in parallel rather than one after another, so the result lasts as long
    /// as its longest tween.
    /// </summary>
    public static Tween Sequence(params Tween[] tweens)
    {
        Sequence result = DOTween.Sequence();
        foreach(Tween t in tweens)
        {
            result.Insert(0f, t);
        }
        return result;
    }

    #endregion

    /// <summary>
    /// Changes highlight flags only and returns an empty sequence, so it fits where the other
    /// animation methods return a Tween.
    /// </summary>
    public static Tween AnimateHighlightElement(GameBoxSettings box)
    {
        foreach (var layouts in box.Elements)
        {
            var cell = layouts.Value.GetComponent<ElementCell>();
            if (cell != null)
            {
                cell.IsHighlight = layouts.Key.Equals(box.Selected.Element);
            }
        }
        return DOTween.Sequence();
    }
}
