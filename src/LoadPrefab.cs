using ru.cyvomex.tanks.utils;

/// <summary>
/// The screens' name for the cached Resources loader.
/// </summary>
public static class LoadPrefab
{
    public static readonly HashPrefab Instance = HashPrefab.Instance;
}
