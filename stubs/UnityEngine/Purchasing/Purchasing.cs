// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no app store behind it. It knows
// the products it was built with and has no prices for them; every purchase answers unpaid
// (OnPurchaseFailed with PaymentDeclined), unless a test has called StandInStore.PayNext for it. As a real store
// does, it answers later: on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        /// <summary>
        /// No app store tells a price here, so it is null.
        /// </summary>
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The ProductType is not kept, so consumable, non-consumable and subscription products
            // are bought alike.
            products.all.Add(new Product {definition = new ProductDefinition {id = id}});
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called inside this call, before Initialize returns, and
            // initialization never fails; Unity IAP answers later, once the store replies.
            listener.OnInitialized(new StandInStore(listener, builder.products), new StandInStore.Extensions());
        }
    }

    /// <summary>
    /// The store the stand-in initializes. Only a test's own PayNext call makes a purchase pay.
    /// </summary>
    public class StandInStore : IStoreController
    {
        internal class Extensions : IExtensionProvider
        {
        }

        private class Answers : MonoBehaviour
        {
        }

        private static Answers _answers;

        private static readonly List<string> Paying = new List<string>();
        private readonly IStoreListener _listener;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        /// <summary>
        /// The next purchase of productId pays.
        /// </summary>
        public static void PayNext(string productId)
        {
            Paying.Add(productId);
        }

        public void InitiatePurchase(string productId)
        {
            if (_answers == null) _answers = new GameObject("Store").AddComponent<Answers>();
            _answers.StartCoroutine(AnswerNextFrame(() => Answer(productId)));
        }

        private static IEnumerator AnswerNextFrame(Action answer)
        {
            yield return null;
            answer();
        }

        private void Answer(string productId)
        {
            var product = products.WithID(productId);
            if (product == null)
            {
                _listener.OnPurchaseFailed(new Product {definition = new ProductDefinition {id = productId}}, PurchaseFailureReason.ProductUnavailable);
            }
            else if (Paying.Remove(productId))
            {
                // The returned PurchaseProcessingResult is dropped, so a Pending answer is never
                // kept or delivered again, as Unity IAP does until the purchase is confirmed.
                _listener.ProcessPurchase(new PurchaseEventArgs {purchasedProduct = product});
            }
            else
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
