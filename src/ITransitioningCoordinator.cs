/// <summary>
/// A transition delegate that can also choose a delegate for a given pair of presented and
/// presenting controllers.
/// </summary>
public interface ITransitioningCoordinator : ITransitioningDelegate
{
    ITransitioningDelegate TransitioningDelegate(IUiController presented, IUiController presenting);
}
