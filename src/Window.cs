using UnityEngine;

/// <summary>
/// The root of the interface, filling the canvas: it presents the navigation layer and then the
/// overlay, which draws above it.
/// </summary>
public class Window : ScreenController
{
    public Canvas Canvas { get; private set; }

    public void MakeKeyAndVisible(Canvas canvas, UnityEngine.Transform parent)
    {
        Canvas = canvas;
        transform.SetParent(parent, false);
        Transform.Stretch();
        gameObject.SetActive(true);
    }
}
