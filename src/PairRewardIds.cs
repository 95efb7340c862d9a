using System;
using System.Linq;

/// <summary>
/// The reward a store id stands for; Nothing for an id no reward has.
/// </summary>
public static class PairRewardIds
{
    public static Rewards GetReward(string paymentId)
    {
        return Enum.GetValues(typeof(Rewards)).Cast<Rewards>().FirstOrDefault(r => r.GetStoreId() == paymentId);
    }
}
