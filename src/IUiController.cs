/*
 * Contract for a UI controller. It covers a tag, an interaction flag, transition settings, its
 * RectTransform and GameObject, links to its navigation controller, presenter and window,
 * appearance callbacks, and adding or removing child controllers. DidLoad, Present and Dismiss
 * return IEnumerator, so a caller can yield on them inside a Unity coroutine and wait until
 * loading, presenting or dismissing has finished.
 */
using System.Collections;
using UnityEngine;

public interface IUiController
{
    int Tag { get; set; }
    bool IsUserInteractionEnabled { get; set; }

    ITransitioningDelegate TransitioningDelegate { get; set; }
    ModalTransitionStyle ModalTransitionStyle { get; set; }
    ModalPresentationStyle ModalPresentationStyle { get; set; }

    RectTransform Transform { get; }
    GameObject GameObject { get; }

    NavigationController NavigationController { get; }
    IUiController Presenter { get; set; }
    Window Window { get; }

    void WakeUp(object options);
    void DidMove(IUiController toParentViewController);

    void WillAppear();
    void DidAppear();
    void WillDisappear();
    void DidDisappear();

    void AddScreenController(IUiController screenController);
    void RemoveScreenController(IUiController screenController);

    IEnumerator DidLoad(object options);
    IEnumerator Present(IUiController screenController, bool animated);
    IEnumerator Dismiss(bool animated);
}
