/// <summary>
/// Root state passed to reducers and subscribers, holding the Game, Broker, Nations, Metrika and
/// Navigation slices.
/// </summary>
public class AppState : IState {
	public GameState Game;
  public BrokerState Broker;
  public NationsState Nations;
  public MetrikaState Metrika;
  public NavigationState Navigation;
}
