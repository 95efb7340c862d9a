using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The dialogs' transition: the controller beneath stays put while the dialog, dimming and all,
/// fades in or out.
/// </summary>
public class CoverScreenTransitioning : ITransitioningDelegate
{
    public const float KDurationPresentTime = 0.3f;
    public const float KDurationDismissTime = 0.3f;

    public IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;

        var fade = presenting.Transform.DOFade(1f, KDurationPresentTime);
        presenting.GameObject.GetComponent<CanvasGroup>().alpha = 0f;
        yield return fade.WaitForCompletion();
    }

    public IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source)
    {
        if (presented == null || presenting == null)
            yield break;

        yield return presenting.Transform.DOFade(0f, KDurationDismissTime).WaitForCompletion();
    }
}
