using System;

/// <summary>
/// Two elements a and b that make the results. The hash code stands for the pair in the data set
/// and in the saved history, so it is the same for both orders and in every run.
/// </summary>
[Serializable]
public class Recipe
{
    public int a;
    public int b;
    public int[] results;

    public int Count
    {
        get { return results.Length; }
    }

    /// <summary>
    /// Each side is taken by its hash code (an element's is its id); ids stay below 21474, so
    /// every real pair gives a distinct positive number and the basic pair (0, 0) gives 0.
    /// </summary>
    public static int CreateHash(object a, object b)
    {
        var x = a.GetHashCode();
        var y = b.GetHashCode();
        return Math.Min(x, y) * 100000 + Math.Max(x, y);
    }

    public override int GetHashCode()
    {
        return CreateHash(a, b);
    }
}
