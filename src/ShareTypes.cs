/// <summary>
/// What a post shares.
/// </summary>
public enum ShareTypes
{
    Element,
    Achievement
}
