/*
 * Chooses how a screen change is animated from the presenting controller's ModalTransitionStyle.
 * It then forwards the present or dismiss call to a newly created delegate of that kind.
 */
using System.Collections;

public class NavigationTransitionCoordinator : ITransitioningCoordinator, ITransitioningDelegate
{
    public IEnumerator AnimateForPresentated(IUiController presented, IUiController presenting, IUiController source)
    {
        return TransitioningDelegate(presented, presenting).AnimateForPresentated(presented, presenting, source);
    }

    public IEnumerator AnimateForDismissed(IUiController presented, IUiController presenting, IUiController source)
    {
        return TransitioningDelegate(presented, presenting).AnimateForDismissed(presented, presenting, source);
    }

    public ITransitioningDelegate TransitioningDelegate(IUiController presented, IUiController presenting)
    {
        // Presenting is dereferenced here, before any delegate runs its own null check, so it must
        // be non-null.
        switch (presenting.ModalTransitionStyle)
        {
            case ModalTransitionStyle.Cover:
                return new CoverScreenTransitioning();
            case ModalTransitionStyle.FromBottom:
                return new FromBottomScreenTransition();
            // None and any unlisted style both fall back to the sliding navigation transition;
            // only No skips animation.
            case ModalTransitionStyle.None:
                return new NavigationScreenTransitioning();
            case ModalTransitionStyle.No:
                return new NoTransitioning();
        }

        return new NavigationScreenTransitioning();
    }
}
