using System.Linq;

/// <summary>
/// A request to pay for a reward, kept by the broker until its payment is settled.
/// </summary>
public class Claim
{
    /// <summary>
    /// What the purchase dialog shows.
    /// </summary>
    public class ClaimPayload
    {
        public string Title;
        public string Brief;
        public string Cost;
        public string Icon;
    }

    public Rewards Reward;
    public PaymentMethods Payment;
    public string PaymentId;
    public ClaimPayload Payload;

    /// <summary>
    /// Title, brief and icon come from the store's item for the reward.
    /// </summary>
    public static Claim Create(Rewards reward, PaymentMethods payment, object context)
    {
        var item = StoreDataSource.GetData().SelectMany(g => g.Items).FirstOrDefault(i => i.Reward == reward)
                   ?? new StoreCellItem();
        return new Claim
        {
            Reward = reward,
            Payment = payment,
            PaymentId = reward.GetStoreId(),
            Payload = new ClaimPayload {Title = item.Title, Brief = item.Brief, Cost = reward.GetCost(), Icon = item.Icon}
        };
    }

    /// <summary>
    /// A nation is free once the player has found as many elements as the discount count asks,
    /// else it is bought in the store.
    /// </summary>
    public static Claim Create(Country country)
    {
        var free = Game.GetCountOpenedElements() >= Game.GetCountElementsForDiscount();
        return Create(country.CountryCode.GetReward(), free ? PaymentMethods.Free : PaymentMethods.Store, country);
    }
}
