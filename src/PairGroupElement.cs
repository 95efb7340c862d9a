/// <summary>
/// One side of the board: a group, and the element chosen in it. Two pairs are equal when they
/// hold the same group and element, as the tutorial compares them.
/// </summary>
public class PairGroupElement
{
    public static PairGroupElement Empty
    {
        get { return new PairGroupElement(); }
    }

    public GroupOfElements Group;
    public ComponentElement Element;

    public bool IsComplete
    {
        get { return Group != null && Element != null; }
    }

    public PairGroupElement WithoutElement()
    {
        return new PairGroupElement {Group = Group};
    }

    public override bool Equals(object obj)
    {
        var other = obj as PairGroupElement;
        return other != null && Equals(Group, other.Group) && Equals(Element, other.Element);
    }

    public override int GetHashCode()
    {
        return (Group == null ? 0 : Group.GetHashCode()) * 31 + (Element == null ? 0 : Element.GetHashCode());
    }
}
