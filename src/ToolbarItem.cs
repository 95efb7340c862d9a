using System;
using UnityEngine.UI;

/// <summary>
/// A labelled button of a ButtonToolbar, the toolbar's counterpart of BarItem. Its object is named
/// after its look, e.g. "GreenButton".
/// </summary>
public class ToolbarItem : ButtonBehaviour
{
    public Text Label;

    public static ToolbarItem Create(ToolbarItemType type, string text)
    {
        return Create(type, type.GetDefaultAction(), text);
    }

    /// <summary>
    /// The IAction is wrapped so that a click dispatches it through the main Flux store.
    /// </summary>
    public static ToolbarItem Create(ToolbarItemType type, IAction action, string text)
    {
        return Create(type, Flux.Main.DispatchFunc(action), text);
    }

    /// <summary>
    /// A click runs this action alone: an action that should also close the dialog dispatches
    /// the Dismiss itself.
    /// </summary>
    public static ToolbarItem Create(ToolbarItemType type, Action action, string text)
    {
        var instance = Instantiate(LoadPrefab.Instance.LoadGameObject(type.GetPathPrefab()));
        instance.name = type.ToString();
        var item = instance.GetComponent<ToolbarItem>() ?? instance.AddComponent<ToolbarItem>();
        item.Label.SetText(text);
        item.SetActionClick(action);
        return item;
    }
}
