/*
 * Extension methods that hide or show a GameObject's UI by switching the enabled flag of each
 * Image on it and on its active children.
 */
using UnityEngine;
using UnityEngine.UI;

public static class BaseBehavior
{
    public static void DisableElement(this GameObject go)
    {
        foreach (var img in go.GetComponentsInChildren<Image>())
            img.enabled = false;
    }

    public static void EnableElement(this GameObject go)
    {
        foreach (var img in go.GetComponentsInChildren<Image>())
            img.enabled = true;
    }
}
