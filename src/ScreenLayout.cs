/// <summary>
/// The layout prefabs under Prefabs/Layout that controllers are built on; ScreenLayoutExtension
/// gives each one's path.
/// </summary>
public enum ScreenLayout
{
    Screen,
    Window,
    Navigation,
    Dialog,
    Overlay
}
