using UnityNightPool;

/// <summary>
/// Pooled slot of an element not opened yet; it shows nothing and takes no input.
/// </summary>
public class EmptyElementCell : PoolObject
{
}
