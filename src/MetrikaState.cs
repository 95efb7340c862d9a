/// <summary>
/// Metrika slice, holding only the CountShowAds counter.
/// </summary>
public class MetrikaState : IState {
  public int CountShowAds;
}
