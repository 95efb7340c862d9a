/*
 * Slides two same-sized screens together, anchoring the presenting one top-right and the presented
 * one top-left so they sit side by side. Presenting starts both screens at zero and moves both to
 * the same offset derived from the source size. Dismissing starts both at that offset and moves
 * them back to zero.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class NavigationScreenTransitioning : ITransitioningDelegate
{
    public const float KDurationPresentTime = 0.3f;
    public const float KDurationDismissTime = 0.3f;

    public IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;

        var size = source.Transform.rect.size;

        presenting.Transform.AnchorOrientation(ExtensionMethods.AnchorOrientationType.TopRight);
        presented.Transform.AnchorOrientation(ExtensionMethods.AnchorOrientationType.TopLeft);

        // Giving both screens the source's size keeps them equal, so one offset moves them in
        // step.
        presenting.Transform.SetSideDelta(size);
        presented.Transform.SetSideDelta(size);

        presenting.Transform.SetAnchorPosition(Vector2.zero);
        presented.Transform.SetAnchorPosition(Vector2.zero);

        // Both tweens are inserted at time 0, so they run in parallel for 0.3 s and the coroutine
        // resumes only when both have ended.
        yield return
            DOTween.Sequence()
                .Insert(0, presented.Transform.DOAnchorPos(size.Towards(Vector2.left), KDurationPresentTime))
                .Insert(0, presenting.Transform.DOAnchorPos(size.Towards(Vector2.left), KDurationPresentTime))
                .WaitForCompletion();
    }

    public IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;
        var size = source.Transform.rect.size;

        presenting.Transform.AnchorOrientation(ExtensionMethods.AnchorOrientationType.TopRight);
        presented.Transform.AnchorOrientation(ExtensionMethods.AnchorOrientationType.TopLeft);

        presenting.Transform.SetSideDelta(size);
        presented.Transform.SetSideDelta(size);

        // Dismiss begins where present ended, so the two methods play as exact reverses of each
        // other.
        presenting.Transform.SetAnchorPosition(size.Towards(Vector2.left));
        presented.Transform.SetAnchorPosition(size.Towards(Vector2.left));

        yield return
            DOTween.Sequence()
                .Insert(0, presented.Transform.DOAnchorPos(Vector2.zero, KDurationDismissTime))
                .Insert(0, presenting.Transform.DOAnchorPos(Vector2.zero, KDurationDismissTime))
                .WaitForCompletion();
    }
}
