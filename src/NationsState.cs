/// <summary>
/// Nations slice, holding the currently selected Country.
/// </summary>
public class NationsState : IState {
  public Country SelectedCountry;
}
