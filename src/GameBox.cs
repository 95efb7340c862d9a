using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The board: a left and a right side, each showing the country's opened groups, or the
/// elements of its open group. It hands the player's taps, double taps and drops to the screen's
/// actions, and plays the selection, wrong pair, combination and hide animations the screen asks for.
/// </summary>
public class GameBox : MonoBehaviour, GameBoxPresenter.IDelegate
{
    private Action<PairGroupElement, PairGroupElement> _dropAction;
    private Action<PairGroupElement, Side> _singleClickAction;
    private Action<PairGroupElement, Side> _doubleClickAction;
    private GameBoxSettings _left;
    private GameBoxSettings _right;

    public void SetDropAction(Action<PairGroupElement, PairGroupElement> action)
    {
        _dropAction = action;
    }

    public void SetSingleClickAction(Action<PairGroupElement, Side> action)
    {
        _singleClickAction = action;
    }

    public void SetDoubleClickAction(Action<PairGroupElement, Side> action)
    {
        _doubleClickAction = action;
    }

    /// <summary>
    /// Builds the two sides, each in its own area (Left, Right), and shows the opened groups.
    /// </summary>
    public void SetCountry(Country country)
    {
        _left = GameBoxSettings.Create(country, Side.Left, transform.CreateArea("Left"), this);
        _right = GameBoxSettings.Create(country, Side.Right, transform.CreateArea("Right"), this);
        Select(_left, _right, PairGroupElement.Empty);
        Select(_right, _left, PairGroupElement.Empty);
    }

    /// <summary>
    /// Shows the pair on its side unless that side shows it already.
    /// </summary>
    public IEnumerator SelectIfNeeded(PairGroupElement pair, Side side)
    {
        var box = side == Side.Left ? _left : _right;
        if (pair == null || pair.Equals(box.Selected))
        {
            yield break;
        }
        yield return Select(box, side == Side.Left ? _right : _left, pair).WaitForCompletion();
    }

    public IEnumerator WrongCombination(PairGroupElement left, PairGroupElement right)
    {
        yield return GameBoxAnimator.Sequence(
            GameBoxAnimator.AnimateWrongCombination(_left),
            GameBoxAnimator.AnimateWrongCombination(_right)).WaitForCompletion();
    }

    /// <summary>
    /// The two elements fly to the combination spots; the recipe's first ingredient ends on the
    /// left, as the Combination screen shows it.
    /// </summary>
    public IEnumerator Combination(PairGroupElement left, PairGroupElement right, Recipe recipe)
    {
        yield return GameBoxAnimator.AnimatePreCombination(_left, _right).WaitForCompletion();
        yield return GameBoxAnimator.AnimatePostCombination(_left, _right, left.Element.id != recipe.a).WaitForCompletion();
    }

    public IEnumerator HideAll()
    {
        yield return GameBoxAnimator.Sequence(
            GameBoxAnimator.AnimateHideAllGroups(_left),
            GameBoxAnimator.AnimateHideAllElements(_left),
            GameBoxAnimator.AnimateHideAllGroups(_right),
            GameBoxAnimator.AnimateHideAllElements(_right)).WaitForCompletion();
    }

    public void DidDrop(GameBoxPresenter presenter, PairGroupElement left, PairGroupElement right)
    {
        _dropAction(left, right);
    }

    /// <summary>
    /// A tap on the open group (it shows the back arrow) goes back to the groups.
    /// </summary>
    public void DidClick(GameBoxPresenter presenter, PairGroupElement pair)
    {
        var box = presenter.Side == Side.Left ? _left : _right;
        if (pair.Element == null && pair.Group.Equals(box.Selected.Group))
        {
            pair = PairGroupElement.Empty;
        }
        _singleClickAction(pair, presenter.Side);
    }

    public void DidDblClick(GameBoxPresenter presenter, PairGroupElement pair)
    {
        _doubleClickAction(pair, presenter.Side);
    }

    /// <summary>
    /// Reloads the side's groups and the elements of its open group, then marks the pairs already
    /// found (red borders) on both sides against the other side's element.
    /// </summary>
    private static Tween Select(GameBoxSettings box, GameBoxSettings other, PairGroupElement pair)
    {
        box.Selected = pair;
        var groups = Game.GetOpenedGroups(box.Country.id);
        ((GeometryGroup)box.Geometry.Group).Measure(groups.Count);
        box.Groups.ReloadIfNeeded(groups);
        box.Elements.ReloadIfNeeded(pair.Group == null
            ? new List<ComponentElement>()
            : Game.GetAvailableElementGroup(pair.Group.id).ToList());
        box.Elements.UpdateOnSelection(other.Selected == null ? null : other.Selected.Element);
        other.Elements.UpdateOnSelection(pair.Element);
        return GameBoxAnimator.Sequence(GameBoxAnimator.AnimateUpdateGroups(box), GameBoxAnimator.AnimateUpdateElements(box));
    }
}
