using System;

/// <summary>
/// An achievement; it unlocks when its condition, an expression over the opened elements of the
/// nation just played, comes true.
/// </summary>
[Serializable]
public class Achievement
{
    public int id;
    public string picture;
    public string condition;

    public string PictureKey
    {
        get { return picture.Replace(".png", ""); }
    }

    public string LocalizedName
    {
        get { return string.Format("@achievement.{0}.title", id); }
    }

    public string LocalizedAbout
    {
        get { return string.Format("@achievement.{0}.about", id); }
    }
}
