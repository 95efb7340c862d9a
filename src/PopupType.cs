/// <summary>
/// The help popups' kinds: plain messages and messages with an arrow; PopupTypeExtensions gives
/// each one's prefab.
/// </summary>
public enum PopupType
{
    BigMessage,
    Message,
    TopArrow,
    LeftArrow,
    BottomArrow
}
