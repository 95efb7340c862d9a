/// <summary>
/// How a controller comes in and goes out; NavigationTransitionCoordinator picks the animation.
/// None, the screens' default, slides; No does not animate; Cover, the dialogs' default, fades
/// in over the screen beneath; FromBottom grows the dialog from the bottom edge.
/// </summary>
public enum ModalTransitionStyle
{
    None,
    No,
    Cover,
    FromBottom
}
