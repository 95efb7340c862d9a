using UnityEngine;

/// <summary>
/// The download of one nation's asset bundle; tasks of the same URL stand for the same bundle.
/// </summary>
public class BundleTask
{
    public object UserData;
    public string Url;
    public uint Version;
    public AssetBundle AssetBundle;
    public bool IsDone;
    public bool HasError;
    public float Progress;

    public bool IsSuccess
    {
        get { return IsDone && !HasError; }
    }

    public static BundleTask Create(Country country)
    {
        return new BundleTask {UserData = country, Url = country.AsUrlString(), Version = country.GetCacheCode()};
    }

    /// <summary>
    /// True while the nation's bundle still needs downloading.
    /// </summary>
    public static bool Check(Country country)
    {
        return !Caching.IsVersionCached(country.AsUrlString(), (int) country.GetCacheCode());
    }

    /// <summary>
    /// Makes the task ready to run again, as a retry does.
    /// </summary>
    public void Reset()
    {
        AssetBundle = null;
        IsDone = false;
        HasError = false;
        Progress = 0;
    }
}
