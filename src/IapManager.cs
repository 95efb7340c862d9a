using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the rewards the store offers through Unity IAP and reports every answer of the store to
/// AppDelegate.
/// </summary>
public class IapManager : IStoreListener
{
    private static readonly Rewards[] Consumables =
    {
        Rewards.TipElement20, Rewards.TipGroup15, Rewards.TipCombination10,
        Rewards.BorderNoReaction, Rewards.BorderDuplicate, Rewards.BorderFinalElements
    };

    private static readonly Rewards[] NonConsumables =
    {
        Rewards.WrongactsAdsDisable, Rewards.GermanyUnlock, Rewards.UsaUnlock, Rewards.FranceUnlock, Rewards.UkUnlock
    };

    private IStoreController _controller;

    public void Init()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var reward in Consumables) builder.AddProduct(reward.GetStoreId(), ProductType.Consumable);
        foreach (var reward in NonConsumables) builder.AddProduct(reward.GetStoreId(), ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Before the store is ready the purchase fails at once, so no claim waits for ever.
    /// </summary>
    public void InitiatePurchase(string productId)
    {
        if (_controller == null)
        {
            AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Store, productId, PurchaseFailureReason.PurchasingUnavailable, "Store is not ready");
            return;
        }
        _controller.InitiatePurchase(productId);
    }

    /// <summary>
    /// The store's price text, or null while the store has none.
    /// </summary>
    public string GetLocalizedPrice(string productId)
    {
        var product = _controller == null ? null : _controller.products.WithID(productId);
        return product == null ? null : product.metadata.localizedPriceString;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        AppDelegate.ApplicationProcessPayment(PaymentProvider.Store, e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Store, product.definition.id, reason, reason.ToString());
    }
}
