using System;

public static class ToolbarItemTypeExtensions
{
    /// <summary>
    /// Every toolbar button closes its dialog unless it is given its own action.
    /// </summary>
    public static Action GetDefaultAction(this ToolbarItemType target)
    {
        return Flux.Main.DispatchFunc(new NavigationActions.Dismiss { Animate = true });
    }

    /// <summary>
    /// Each look has its prefab, e.g. "Prefabs/Components/ToolbarItem/GreenButton".
    /// </summary>
    public static string GetPathPrefab(this ToolbarItemType target)
    {
        return Documents.ComponentUrl(string.Format("ToolbarItem/{0}", target));
    }
}
