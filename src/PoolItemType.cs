/// <summary>
/// The pools' ids in Resources/PoolConfig.json: Element 0, Group 1, EmptyButton 2, Notify 3.
/// </summary>
public enum PoolItemType
{
    Element,
    Group,
    EmptyButton,
    Notify
}
