using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The areas of a screen, made when first asked for: the wrapper fills the screen inside its
/// margin and safe area and holds the bars, and the body in it holds the content.
/// </summary>
public class Outlets
{
    public readonly RectTransform Wrapper;
    public readonly RectTransform Body;

    public Outlets(Transform owner)
    {
        Wrapper = owner.CreateArea("Wrapper");
        Body = Wrapper.CreateArea("Body");
    }
}

/// <summary>
/// A screen built on a layout copy. Factory adds it at run time and sets Tag, then WakeUp runs
/// DidLoad to its end at once: a subclass sets the sizes, adds its content and bars, and then the
/// base DidLoad lays them out. The navigation bar, the status bar and the header stack at the top,
/// HeadHeight each; the toolbar sits at the bottom, FooterHeight high; the body fills the rest,
/// inside Padding. Its container calls DidMove and the appear and disappear steps; a screen that
/// disappears hides its content until it appears again.
/// </summary>
public class ScreenController : MonoBehaviour, IUiController
{
    public const float KDurationBarTime = 0.3f;

    public float HeadHeight = 100f;
    public float FooterHeight = 100f;
    public RectOffset Padding = new RectOffset(0, 0, 0, 0);
    public RectOffset Margin = new RectOffset(0, 0, 0, 0);

    private Outlets _outlets;
    private Component _navigationBar;
    private Component _header;
    private Component _toolbar;

    public int Tag { get; set; }
    public bool IsUserInteractionEnabled { get; set; }
    public ITransitioningDelegate TransitioningDelegate { get; set; }
    public ModalTransitionStyle ModalTransitionStyle { get; set; }
    public ModalPresentationStyle ModalPresentationStyle { get; set; }
    public IUiController Presenter { get; set; }
    public StatusBar StatusBar { get; private set; }

    public RectTransform Transform
    {
        get { return (RectTransform)transform; }
    }

    public GameObject GameObject
    {
        get { return gameObject; }
    }

    public NavigationController NavigationController
    {
        get { return GetComponentInParent<NavigationController>(); }
    }

    public Window Window
    {
        get { return GetComponentInParent<Window>(); }
    }

    public Outlets Outlets
    {
        get { return _outlets ?? (_outlets = new Outlets(transform)); }
    }

    /// <summary>
    /// Clips the content to the body's bounds.
    /// </summary>
    public bool MasksToBounds
    {
        set { (Outlets.Body.GetComponent<UnityEngine.UI.Mask>() ?? Outlets.Body.gameObject.AddComponent<UnityEngine.UI.Mask>()).enabled = value; }
    }

    #region Lifecycle

    public void WakeUp(object options)
    {
        Run(DidLoad(options));
    }

    public virtual IEnumerator DidLoad(object options)
    {
        Layout();
        yield break;
    }

    public virtual void DidMove(IUiController toParentViewController)
    {
    }

    public virtual void WillAppear()
    {
        SetContentShown(true);
    }

    public virtual void DidAppear()
    {
    }

    public virtual void WillDisappear()
    {
    }

    public virtual void DidDisappear()
    {
        SetContentShown(false);
    }

    /// <summary>
    /// The safe area's inset of the content; none unless a subclass gives one.
    /// </summary>
    protected virtual RectOffset WouldSafeAreaOffset()
    {
        return new RectOffset(0, 0, 0, 0);
    }

    #endregion

    #region Child controllers

    /// <summary>
    /// Shows the controller above this one's children and runs its steps up to DidAppear.
    /// </summary>
    public IEnumerator Present(IUiController screenController, bool animated = false)
    {
        AddScreenController(screenController);
        screenController.DidMove(this);
        screenController.WillAppear();
        screenController.DidAppear();
        yield break;
    }

    public IEnumerator Dismiss(bool animated)
    {
        return NavigationController.PopScreenController(this, animated);
    }

    public void AddScreenController(IUiController screenController)
    {
        screenController.Presenter = this;
        screenController.Transform.SetParent(transform, false);
        screenController.Transform.Stretch();
    }

    public void RemoveScreenController(IUiController screenController)
    {
        Destroy(screenController.GameObject);
    }

    #endregion

    #region Content and bars

    /// <summary>
    /// Adds a copy of the component's prefab, Prefabs/Components/T/T, to the body.
    /// </summary>
    public T AddChild<T>() where T : Component
    {
        return Place<T>(Outlets.Body);
    }

    /// <summary>
    /// The first child of the body that carries T, or null.
    /// </summary>
    public T GetChild<T>() where T : Component
    {
        if (_outlets == null)
        {
            return null;
        }
        foreach (UnityEngine.Transform child in _outlets.Body)
        {
            var component = child.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    public T AddHeader<T>() where T : Component
    {
        var header = Place<T>(Outlets.Wrapper);
        _header = header;
        return header;
    }

    public T AddNavigatonBar<T>() where T : MonoBehaviour, IToolbar
    {
        var bar = Place<T>(Outlets.Wrapper);
        bar.NavigationController = NavigationController;
        _navigationBar = bar;
        return bar;
    }

    public T AddToolbarBar<T>() where T : MonoBehaviour, IToolbar
    {
        var bar = Place<T>(Outlets.Wrapper);
        bar.NavigationController = NavigationController;
        _toolbar = bar;
        return bar;
    }

    public T AddStatusBar<T>() where T : StatusBar
    {
        var bar = Place<T>(Outlets.Wrapper);
        StatusBar = bar;
        return bar;
    }

    public void SetStatuBarHidden(bool hidden)
    {
        SetBarHidden(StatusBar, hidden);
    }

    public void SetNavigationBarHidden(bool hidden)
    {
        SetBarHidden(_navigationBar, hidden);
    }

    public IEnumerator SetStatuBarHiddenAnimated(bool hidden)
    {
        return SetBarHiddenAnimated(StatusBar, hidden);
    }

    public IEnumerator SetNavigationBarHiddenAnimated(bool hidden)
    {
        return SetBarHiddenAnimated(_navigationBar, hidden);
    }

    #endregion

    private T Place<T>(UnityEngine.Transform parent) where T : Component
    {
        var prefab = LoadPrefab.Instance.LoadGameObject(Documents.ComponentUrlByName(typeof(T).Name));
        var child = this.SmartInstantiate(prefab, typeof(T)).GetComponent<T>();
        child.transform.SetParent(parent, false);
        ((RectTransform)child.transform).Stretch();
        return child;
    }

    private void Layout()
    {
        if (_outlets == null)
        {
            return;
        }
        var safe = WouldSafeAreaOffset();
        _outlets.Wrapper.SetFrame(Vector2.zero, Vector2.one,
            new Vector2(Margin.left + safe.left, Margin.bottom + safe.bottom),
            new Vector2(-Margin.right - safe.right, -Margin.top - safe.top));

        var top = 0f;
        foreach (var bar in new[] { _navigationBar, StatusBar, _header })
        {
            if (bar == null)
            {
                continue;
            }
            ((RectTransform)bar.transform).SetFrame(Vector2.up, Vector2.one, new Vector2(0, -top - HeadHeight), new Vector2(0, -top));
            top += HeadHeight;
        }

        var bottom = 0f;
        if (_toolbar != null)
        {
            bottom = FooterHeight;
            ((RectTransform)_toolbar.transform).SetFrame(Vector2.zero, Vector2.right, Vector2.zero, new Vector2(0, bottom));
        }

        _outlets.Body.SetFrame(Vector2.zero, Vector2.one,
            new Vector2(Padding.left, Padding.bottom + bottom),
            new Vector2(-Padding.right, -Padding.top - top));
    }

    private void SetContentShown(bool shown)
    {
        if (_outlets != null)
        {
            _outlets.Wrapper.gameObject.SetActive(shown);
        }
    }

    private static void SetBarHidden(Component bar, bool hidden)
    {
        if (bar == null)
        {
            return;
        }
        var group = bar.GetComponent<CanvasGroup>();
        if (group != null)
        {
            group.alpha = 1f;
        }
        bar.gameObject.SetActive(!hidden);
    }

    /// <summary>
    /// Fades the bar out or in through its CanvasGroup; a hidden bar is inactive.
    /// </summary>
    private static IEnumerator SetBarHiddenAnimated(Component bar, bool hidden)
    {
        if (bar == null)
        {
            yield break;
        }
        bar.gameObject.SetActive(true);
        yield return ((RectTransform)bar.transform).DOFade(hidden ? 0f : 1f, KDurationBarTime).WaitForCompletion();
        bar.gameObject.SetActive(!hidden);
    }

    /// <summary>
    /// Runs a routine and the routines it yields to their end at once; DidLoad waits on nothing.
    /// </summary>
    private static void Run(IEnumerator routine)
    {
        var routines = new Stack<IEnumerator>();
        routines.Push(routine);
        while (routines.Count > 0)
        {
            var current = routines.Peek();
            if (!current.MoveNext())
            {
                routines.Pop();
            }
            else if (current.Current is IEnumerator)
            {
                routines.Push((IEnumerator)current.Current);
            }
        }
    }
}
