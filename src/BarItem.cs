using System;
using UnityEngine;
using UnityEngine.UI;

public class BarItem : MonoBehaviour {
    public Action Action;

    public NavigationBar NavigationBar {
        get; set;
    }

    /// <summary>
    /// Метод создания элемента Bar
    /// </summary>
    /// <seealso cref="BarItemType"/>
    public static BarItem Create(BarItemType itemType, string text = "") {
        return Create(itemType, itemType.GetDefaultAction(), text);
    }
    /// <summary>
    /// The IAction is wrapped so that invoking the item dispatches it through the main Flux store.
    /// </summary>
    public static BarItem Create(BarItemType itemType, IAction action, string text = "") {
        return Create(itemType, Flux.Main.DispatchFunc(action), text);
    }

    public static BarItemSegments CreateSegments() {
        // The cast depends on Segments resolving to the Segments content branch in Create.
        return (BarItemSegments)Create(BarItemType.Segments, BarItemType.Segments.GetDefaultAction());
    }

    /// <summary>
    /// The prefab is chosen by item type, and the component fetched from it depends on the type's
    /// content kind. An unknown content kind throws.
    /// </summary>
    public static BarItem Create(BarItemType itemType, Action action, string text = "") {
        var path = itemType.GetPathPrefab();
        var prefab = LoadPrefab.Instance.LoadGameObject(path);
        var instance = Instantiate(prefab);
        instance.name = itemType.ToString();

        var typeContent = itemType.GetTypeContent();
        switch (typeContent) {
            case BarItemTypeContent.Text: {
                var barItem = instance.GetComponent<BarItemText>();
                barItem.Label.SetText(text);
                barItem.Action = action;
                return barItem;
            }
            case BarItemTypeContent.Button: {
                var barItem = instance.GetComponent<BarItemButton>();
                var iconPath = itemType.GetIconPath();
                barItem.Icon.SetSprite(iconPath, false);
                barItem.Action = action;
                return barItem;
            }
            case BarItemTypeContent.Segments: {
                var barItem = instance.GetComponent<BarItemSegments>();
                barItem.Action = action;
                return barItem;
            }
            default:
                throw new ArgumentOutOfRangeException("itemType", itemType, null);
        }
    }
}

[RequireComponent(typeof(Button))]
public class BarItemButton : BarItem {
    public Image Icon;

    private void Start() {
        var button = GetComponent<Button>() ?? gameObject.AddComponent<Button>();
        button.onClick.AddListener(TaskOnClick);
    }

    /// <summary>
    /// Without an action the click does nothing and plays no sound.
    /// </summary>
    public void TaskOnClick() {
        if (Action != null) {
            AudioFxSound.Instance.Play("menu_click");
            Action.Invoke();
        }
    }
}

public class SegmentControl {
    public string Label;
    public string KeyCode;
}
