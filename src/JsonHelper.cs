using UnityEngine;

/// <summary>
/// JSON through JsonUtility: public fields of [Serializable] classes.
/// </summary>
public static class JsonHelper
{
    /// <summary>
    /// Empty text (nothing saved yet) gives a new object.
    /// </summary>
    public static T FromJson<T>(string json) where T : new()
    {
        return string.IsNullOrEmpty(json) ? new T() : JsonUtility.FromJson<T>(json);
    }

    /// <summary>
    /// Reads the TextAsset at a Resources path, e.g. "Data/data".
    /// </summary>
    public static T FromJsonFile<T>(string resourcesPath) where T : new()
    {
        return FromJson<T>(Resources.Load<TextAsset>(resourcesPath).text);
    }

    public static string ToJson(object obj)
    {
        return JsonUtility.ToJson(obj);
    }
}
