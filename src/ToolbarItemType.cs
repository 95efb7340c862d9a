/// <summary>
/// The toolbar buttons' looks. GreenButton is 0.
/// </summary>
public enum ToolbarItemType
{
    GreenButton,
    GreyButton
}
