/// <summary>
/// Marker for the store's state and each of its slices.
/// </summary>
public interface IState
{
}
