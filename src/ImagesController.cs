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

    /// <summary>
    /// The bundle's sprite of that name, or null.
    /// </summary>
    public static Sprite GetSprite(string name)
    {
        return _bundle == null ? null : _bundle.LoadAsset<Sprite>(name);
    }
}
