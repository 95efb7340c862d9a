using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The stack of screens and dialogs; the last one pushed is on top. Pushing and popping run the
/// controllers' steps (DidMove, WillAppear, DidAppear; WillDisappear, DidDisappear) and the
/// transition the coordinator picks, and a popped controller is destroyed. The controller beneath
/// a pushed one disappears unless the pushed one is presented over it (a dialog).
/// </summary>
public class NavigationController : ScreenController, IEnumerable<IUiController>
{
    public NavigationController()
    {
        TransitioningDelegate = new NavigationTransitionCoordinator();
        Stack = new List<IUiController>();
    }

    /// <summary>
    /// From the bottom (the root) to the top.
    /// </summary>
    public List<IUiController> Stack { get; private set; }

    public bool IsTopLevel
    {
        get { return Stack.Count <= 1; }
    }

    private IUiController Top
    {
        get { return Stack.Count > 0 ? Stack[Stack.Count - 1] : null; }
    }

    public IEnumerator PushScreenController(IUiController vc, bool animate = true)
    {
        var below = Top;
        var covering = below != null && Covers(vc);
        Stack.Add(vc);
        AddScreenController(vc);
        vc.DidMove(this);
        if (covering)
        {
            below.WillDisappear();
        }
        vc.WillAppear();
        if (animate && below != null)
        {
            yield return TransitioningDelegate.AnimateForPresentated(below, vc, this);
        }
        if (covering)
        {
            below.DidDisappear();
        }
        vc.DidAppear();
    }

    public IEnumerator PopScreenController(bool animate)
    {
        return PopScreenController(Top, animate);
    }

    /// <summary>
    /// Takes the controller off the stack and destroys it; the one beneath, when it was on top,
    /// comes back.
    /// </summary>
    public IEnumerator PopScreenController(IUiController vc, bool animate)
    {
        var index = Stack.IndexOf(vc);
        if (index < 0)
        {
            yield break;
        }
        Stack.RemoveAt(index);
        var below = index == Stack.Count ? Top : null;
        var covering = below != null && Covers(vc);
        vc.WillDisappear();
        if (covering)
        {
            below.WillAppear();
        }
        if (animate && below != null)
        {
            yield return TransitioningDelegate.AnimateForDismissed(below, vc, this);
        }
        else if (below != null)
        {
            below.Transform.Stretch();
        }
        vc.DidDisappear();
        if (covering)
        {
            below.DidAppear();
        }
        RemoveScreenController(vc);
    }

    /// <summary>
    /// Makes the controller the only one on the stack, sliding it in, and destroys the others.
    /// </summary>
    public IEnumerator SetRootScreenController(IUiController vc)
    {
        var previous = new List<IUiController>(Stack);
        yield return PushScreenController(vc);
        Stack.RemoveAll(previous.Contains);
        previous.ForEach(RemoveScreenController);
    }

    public IEnumerator<IUiController> GetEnumerator()
    {
        for (var i = Stack.Count - 1; i >= 0; i--)
        {
            yield return Stack[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private static bool Covers(IUiController vc)
    {
        return vc.ModalPresentationStyle != ModalPresentationStyle.OverCurrentContext;
    }
}
