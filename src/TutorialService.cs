using UnityEngine;

/// <summary>
/// Guides the first play. Each step shows its help popups on the overlay; TutorialMiddleware moves
/// to the next step when the player does what the step asks, and the step after the last one
/// saves the tutorial as completed.
/// </summary>
public static class TutorialService
{
    private static NotifyScreenController _controller;

    /// <summary>
    /// Step n asks for the n-th action of TutorialDataSource's script, counted after the first.
    /// </summary>
    private static readonly HelpContainer.PopupItem[][] Steps =
    {
        new HelpContainer.PopupItem[0],
        new[] { Popup(PopupType.BottomArrow, "@tutorial.welcomemsg", 0, -400) },
        new[] { Popup(PopupType.TopArrow, "@tutorial.taponnation", 0, 300) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.tapongroupfirst", -250, -200) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.taponsecondgroup", 250, -200) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.taponelementfirst", -250, -200) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.taponelementsecond", 250, -200) },
        new[] { Popup(PopupType.Message, "@tutorial.startcreating", 0, 300) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.opengroupstart", -250, -200) },
        new[] { Popup(PopupType.BottomArrow, "@tutorial.doubletapelement", -250, -200) },
        new[] { Popup(PopupType.Message, "@tutorial.closedetail", 0, 400) },
        new[] { Popup(PopupType.TopArrow, "@tutorial.activatedtip.1", 0, 300) },
        new[] { Popup(PopupType.BigMessage, "@tutorial.activatedtip.2", 0, 300) }
    };

    public static int TutorialStep { get; private set; }

    public static bool IsTutorialCompleted
    {
        get { return Game.IsTutorialCompleted(); }
    }

    /// <summary>
    /// The overlay of a new run; the tutorial starts over from step 0.
    /// </summary>
    public static void SetController(NotifyScreenController controller)
    {
        _controller = controller;
        TutorialStep = 0;
    }

    public static void NextTutorial()
    {
        if (IsTutorialCompleted)
        {
            return;
        }
        TutorialStep++;
        if (TutorialStep < Steps.Length)
        {
            _controller.ShowPopups(Steps[TutorialStep]);
            return;
        }
        _controller.ClearPopups();
        Game.SetTutorialCompleted();
    }

    private static HelpContainer.PopupItem Popup(PopupType type, string message, float x, float y)
    {
        return new HelpContainer.PopupItem
        {
            Type = type,
            Message = message,
            Position = new Vector3(x, y),
            Rotate = Quaternion.identity,
            Anchor = new Vector2(0.5f, 0.5f)
        };
    }
}
