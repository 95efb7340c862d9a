/*
 * Animates a popup screen's wrapper in and out. On present it grows from zero scale while fading
 * in, and on dismiss it shrinks back to zero while fading out. Both methods are coroutines that
 * size the wrapper to the source controller's rect, centre it horizontally, and finish when their
 * DOTween sequence completes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FromBottomScreenTransition : ITransitioningDelegate
{
    public const float KDurationPresentTime = 0.3f;
    public const float KDurationDismissTime = 0.3f;

    public IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;

        // The presenting controller must be a ScreenController, because the cast throws otherwise.
        // Source must be non-null, since its rect supplies the size.
        var popupController = (ScreenController)presenting;
        var size = source.Transform.rect.size;

        popupController.transform.SetLayoutEnabled(false);
        popupController.Outlets.Wrapper.localScale = Vector3.zero;
        popupController.Outlets.Wrapper.AnchorOrientation(ExtensionMethods.AnchorOrientationType.CenterX);
        popupController.Outlets.Wrapper.SetAnchorPosition(size.Towards(new Vector2(.5f, 0)));
        popupController.Outlets.Wrapper.SetSideDelta(size);

        yield return
            DOTween.Sequence().Insert(0, popupController.Outlets.Wrapper.DOScale(Vector3.one, KDurationPresentTime))
                .Insert(0, popupController.Outlets.Wrapper.DOFade(1f, KDurationPresentTime))
                .WaitForCompletion();
    }

    public IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;

        var popupController = (ScreenController)presenting;
        var size = source.Transform.rect.size;

        popupController.transform.SetLayoutEnabled(false);
        popupController.Outlets.Wrapper.AnchorOrientation(ExtensionMethods.AnchorOrientationType.CenterX);
        popupController.Outlets.Wrapper.SetAnchorPosition(size.Towards(new Vector2(.5f, 0)));

        // The fade lasts 0.2 s while the scale lasts 0.3 s, so the popup is fully transparent
        // before it finishes shrinking.
        yield return
            DOTween.Sequence().Insert(0, popupController.Outlets.Wrapper.DOScale(Vector3.zero, KDurationDismissTime))
                .Insert(0, popupController.Outlets.Wrapper.DOFade(0, KDurationDismissTime - 0.1f))
                .WaitForCompletion();
    }
}
