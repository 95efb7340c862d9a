using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Hex layouts of the groups on one side of the board, one per group count, as
/// Resources/Data/positions holds them.
/// </summary>
[Serializable]
public class HexPositions
{
    [Serializable]
    public class PositionInLayout
    {
        public int q;
        public int r;
    }

    [Serializable]
    public class ItemSchema
    {
        public int count;
        public PositionInLayout[] positions;
        public float offsetRight;
        public float offsetTop;
        public float scale;
    }

    public List<ItemSchema> items;

    /// <summary>
    /// The layout made for count groups, else the first one.
    /// </summary>
    public ItemSchema GetMatchedLayout(int count)
    {
        return items.FirstOrDefault(i => i.count == count) ?? items.FirstOrDefault();
    }
}
