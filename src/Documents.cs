/*
 * Maps short asset names to folder-relative paths with no file extension, with one helper per
 * asset kind.
 */
using UnityEngine;

public static class Documents
{
    public static string ComponentUrl(string path)
    {
        return string.Format("Prefabs/Components/{0}", path);
    }

    /// <summary>
    /// The name is used as both the folder and the file, so "Header" gives
    /// "Prefabs/Components/Header/Header".
    /// </summary>
    public static string ComponentUrlByName(string name)
    {
        return ComponentUrl(string.Format("{0}/{0}", name));
    }

    public static string LayoutUrlByName(string name)
    {
        return string.Format("Prefabs/Layout/{0}", name);
    }

    public static string ImagesUrl(string path)
    {
        return string.Format("Images/{0}", path);
    }

    public static string SoundsUrl(string path)
    {
        return string.Format("Audio/Sound/{0}", path);
    }

    public static string DataUrl(string path)
    {
        return string.Format("Data/{0}", path);
    }
    public static string MusicUrl(string path)
    {
        return string.Format("Audio/Music/{0}", path);
    }

}
