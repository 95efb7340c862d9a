/*
 * Coroutine animations for presenting and dismissing a controller; each receives the presented,
 * presenting and source controllers.
 */
using System.Collections;

public interface ITransitioningDelegate
{
    IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source);
    IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source);
}
