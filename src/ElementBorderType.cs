/// <summary>
/// Border styles numbered from 1, so a zero value matches no named member.
/// </summary>
public enum ElementBorderType
{
    SolidYellow = 1,
    SolidRed = 2,
    DashedGreen = 3,
    Empty = 4,
    DashedRed = 5
}
