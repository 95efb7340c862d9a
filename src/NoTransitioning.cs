/*
 * Performs no animation: both coroutines end on their first step without touching either
 * controller.
 */
using System.Collections;

public class NoTransitioning : ITransitioningDelegate
{
    public IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source)
    {
        yield break;
    }

    public IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source)
    {
        yield break;
    }
}
