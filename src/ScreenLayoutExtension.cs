/*
 * Extends ScreenLayout with a lookup that turns each of its five named values into a layout path.
 * It passes the member's own name to Documents.LayoutUrlByName, so Screen maps to the "Screen"
 * layout.
 */
using System;

public static class ScreenLayoutExtension
{
    public static string GetPrefabPath(this ScreenLayout input)
    {
        switch (input)
        {
            case ScreenLayout.Screen:
                return Documents.LayoutUrlByName("Screen");
            case ScreenLayout.Window:
                return Documents.LayoutUrlByName("Window");
            case ScreenLayout.Navigation:
                return Documents.LayoutUrlByName("Navigation");
            case ScreenLayout.Dialog:
                return Documents.LayoutUrlByName("Dialog");
            case ScreenLayout.Overlay:
                return Documents.LayoutUrlByName("Overlay");
            default:
                // Any value outside the five named members, such as an integer cast to
                // ScreenLayout, throws instead of returning a path.
                throw new ArgumentOutOfRangeException("input", input, null);
        }
    }
}
