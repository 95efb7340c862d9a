using System;

/// <summary>
/// A nation. The hash code is the id, which the data set and the saved history key it by; its
/// bundle is downloaded from link_androidhd.
/// </summary>
[Serializable]
public class Country : IBundleTaskConvertible
{
    public int id;
    public string picture;
    public float cost;
    public int priority;
    public int basic;
    public string link_androidhd;

    public CountryCodes CountryCode
    {
        get
        {
            switch (id)
            {
                case 878: return CountryCodes.Germany;
                case 251: return CountryCodes.Usa;
                case 252: return CountryCodes.France;
                case 81: return CountryCodes.Uk;
                default: return CountryCodes.Ussr;
            }
        }
    }

    public string PictureKey
    {
        get { return picture.Replace(".png", ""); }
    }

    public string LocalizedName
    {
        get { return string.Format("@nation.{0}.name", id); }
    }

    public string AsUrlString()
    {
        return link_androidhd;
    }

    /// <summary>
    /// The bundle's version for the cache: the data ships one version of each bundle.
    /// </summary>
    public uint GetCacheCode()
    {
        return 1;
    }

    public override int GetHashCode()
    {
        return id;
    }
}
