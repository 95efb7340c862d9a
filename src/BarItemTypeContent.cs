/// <summary>
/// Three content kinds for bar items: text, button and segments.
/// </summary>
public enum BarItemTypeContent
{
    Text,
    Button,
    Segments
}
