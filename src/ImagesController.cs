using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the bundle of the nation being played and hands out its sprites by name.
/// </summary>
public static class ImagesController
{
    private static AssetBundle _bundle;
    private static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// Unloads the bundle, so the next download can load it again.
    /// </summary>
    public static void Flush()
    {
        if (_bundle != null) _bundle.Unload(false);
        _bundle = null;
        Sprites.Clear();
    }

    public static void SetAssetBundle(AssetBundle bundle)
    {
        _bundle = bundle;
    }

    /// <summary>
    /// The bundle's sprite of that name, or null without a bundle.
    /// </summary>
    public static Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (!Sprites.TryGetValue(name, out sprite) && _bundle != null)
        {
            sprite = _bundle.LoadAsset<Sprite>(name);
            Sprites[name] = sprite;
        }
        return sprite;
    }
}
