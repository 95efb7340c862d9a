using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog over the screen beneath, which stays shown: a dimming layer covers the screen and the
/// dialog's framed wrapper sits inside its margin. A tap on the dimming dismisses the dialog when
/// IsDimmingClosed.
/// </summary>
public class DialogController : ScreenController
{
    public bool IsDimmingClosed;
    public bool BackgroundImageFrame = true;
    public Color DimmingColor = new Color(0f, 0f, 0f, 0.5f);

    public DialogController()
    {
        ModalTransitionStyle = ModalTransitionStyle.Cover;
        ModalPresentationStyle = ModalPresentationStyle.OverCurrentContext;
        Margin = new RectOffset(40, 40, 200, 200);
    }

    public override IEnumerator DidLoad(object options)
    {
        var dimming = transform.CreateArea("Dimming");
        dimming.SetAsFirstSibling();
        dimming.gameObject.AddComponent<Image>().color = DimmingColor;
        dimming.gameObject.AddComponent<Button>().onClick.AddListener(DidTapDimming);
        if (BackgroundImageFrame)
        {
            var frame = Outlets.Wrapper.CreateArea("Frame");
            frame.SetAsFirstSibling();
            frame.gameObject.AddComponent<Image>();
        }
        return base.DidLoad(options);
    }

    private void DidTapDimming()
    {
        if (IsDimmingClosed)
        {
            Flux.Main.Dispatch(new NavigationActions.Dismiss { Animate = true });
        }
    }
}
