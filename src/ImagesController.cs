using UnityEngine;

/// <summary>
/// Holds the bundle of the nation being played.
/// </summary>
public static class ImagesController
{
    private static AssetBundle _bundle;

    /// <summary>
    /// Unloads the bundle, so the next download can load it again.
    /// </summary>
    public static void Flush()
    {
        if (_bundle != null) _bundle.Unload(false);
        _bundle = null;
    }

    public static void SetAssetBundle(AssetBundle bundle)
    {
        _bundle = bundle;
    }
}
