/// <summary>
/// Game slice: completion flag, error count, chosen country and recipe, and the left and right
/// pairs.
/// </summary>
public class GameState : IState {
  public bool           IsComplete;
  public int            CountError;
  public Country        Country;
  public Recipe         Recipe;
  public PairGroupElement  Left;
  public PairGroupElement  Right;
}
