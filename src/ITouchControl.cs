/// <summary>
/// The touch input handler that TouchControl implements.
/// </summary>
public interface ITouchControl
{
}
