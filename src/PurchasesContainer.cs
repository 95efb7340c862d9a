using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every settled payment by store id and by who settled it. Saved under "tanks.purchases".
/// </summary>
[Serializable]
public class PurchasesContainer
{
    [Serializable]
    public class Purchase
    {
        public string Id;
        public PaymentProvider Provider;
    }

    public List<Purchase> Purchases = new List<Purchase>();

    public void AddPurchase(string storeId, PaymentProvider provider)
    {
        Purchases.Add(new Purchase {Id = storeId, Provider = provider});
    }

    public bool IsPurchased(string storeId)
    {
        return Purchases.Any(p => p.Id == storeId);
    }

    public bool IsPurchaseFromStore(string storeId)
    {
        return Purchases.Any(p => p.Id == storeId && p.Provider == PaymentProvider.Store);
    }

    /// <summary>
    /// True once the player has paid in the store for anything.
    /// </summary>
    public bool HasPurchases()
    {
        return Purchases.Any(p => p.Provider == PaymentProvider.Store);
    }
}
