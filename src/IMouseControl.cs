/// <summary>
/// The mouse input handler that MouseControl implements.
/// </summary>
public interface IMouseControl
{
}
