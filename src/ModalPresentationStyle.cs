/// <summary>
/// FullScreen, the screens' default, hides the controller beneath, which disappears;
/// OverCurrentContext, the dialogs' default, leaves it shown and running.
/// </summary>
public enum ModalPresentationStyle
{
    FullScreen,
    OverCurrentContext
}
