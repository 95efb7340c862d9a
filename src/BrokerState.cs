/*
 * Holds the pending Claim objects in a set, so equal claims are kept once.
 */
using System.Collections.Generic;

public class BrokerState : IState {
  public HashSet<Claim> PendingsList = new HashSet<Claim>();
}
