/// <summary>
/// A titled section of the store.
/// </summary>
public class StoreCellItemGroup
{
    public string Title;
    public StoreCellItem[] Items;
}
