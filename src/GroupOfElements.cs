using System;

/// <summary>
/// A group of elements of one nation. The hash code is the id, which the data set keys it by.
/// </summary>
[Serializable]
public class GroupOfElements
{
    public int id;
    public int nation;
    public string picture;

    public string PictureKey
    {
        get { return picture.Replace(".png", ""); }
    }

    public string LocalizedName
    {
        get { return string.Format("@group.{0}.name", id); }
    }

    public override int GetHashCode()
    {
        return id;
    }
}
