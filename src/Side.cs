/// <summary>
/// The two sides of the board a pair is chosen on.
/// </summary>
public enum Side
{
    Left,
    Right
}
