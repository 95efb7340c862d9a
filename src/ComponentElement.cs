using System;

/// <summary>
/// One element of a group. The hash code is the id, which the data set keys it by.
/// </summary>
[Serializable]
public class ComponentElement
{
    public int id;
    public int group;
    public int basic;
    /// <summary>
    /// File name of the picture, e.g. "element_182.png".
    /// </summary>
    public string picture;

    public string PictureKey
    {
        get { return picture.Replace(".png", ""); }
    }

    public string LocalizedName
    {
        get { return string.Format("@element.{0}.name", id); }
    }

    public string LocalizedFlavor
    {
        get { return string.Format("@element.{0}.flavour", id); }
    }

    public string LocalizedDescription
    {
        get { return string.Format("@element.{0}.description", id); }
    }

    public override int GetHashCode()
    {
        return id;
    }
}
