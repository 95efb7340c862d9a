/// <summary>
/// Holds one element's integer Q and R layout coordinates.
/// </summary>
public class ElementPositionInLayout
{
  public int Q;
  public int R;

  public ElementPositionInLayout(int q, int r)
  {
    Q = q;
    R = r;
  }
}
