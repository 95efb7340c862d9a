/*
 * Stores a layout for a group of elements: an element count, each element's Q and R position read
 * from JSON, and hexagon size and spacing values. ParsePositions fills the positions, and
 * GetElementPosition reads them back by index.
 */
using ru.cyvomex.tanks;

public class GroupElementLayout
{
  // Количество элементов
  public int Count;
  // положения элементов в базисе q
  private ElementPositionInLayout [] elementPositionsInLayout;  
  // промежутки между гранями шестиугольников
  public float OffsetRight;
  public float OffsetTop;  
  // размер гекса
  public float Scale;
  // отступ между hexagon
  public float MarginHexagons;
 
  public GroupElementLayout(int count)
  {
    Count = count;
    // Only this constructor creates the position array, sized to Count, and ParsePositions and
    // GetElementPosition both need that array.
    elementPositionsInLayout = new ElementPositionInLayout[Count];
  }

  public GroupElementLayout(float scale, float margin, int count = 1)
  {
    Scale = scale;
    MarginHexagons = margin;
    Count = count;
  }

  // массив базиса q
  public void ParsePositions(JSONObject data)
  {
    int i = 0;
    // Entries are stored in list order from index 0, so the list may hold at most Count entries; q
    // and r are cast to int and truncated, so 2.7 becomes 2.
    foreach (JSONObject jsonPosition in data.list)
    {
      elementPositionsInLayout[i] = new ElementPositionInLayout((int)jsonPosition.GetField("q").n,
                                                          (int)jsonPosition.GetField("r").n);
      i++;
    }
  }
  
  public ElementPositionInLayout GetElementPosition(int index)
  {
    // Any index at or past the end returns a new (0, 0) position instead of throwing.
    if (index >= elementPositionsInLayout.Length)
      return new ElementPositionInLayout(0, 0);
    
    return elementPositionsInLayout[index];
  }  
}
