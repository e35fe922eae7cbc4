// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reachable here, so initialisation fails and nothing is
// paid. Only a test's own call may set StandardPurchasingModule.useFakeStoreAlways, which pays every purchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, Unknown }

    public interface IExtensionProvider { }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition { public string id; }
    public class ProductMetadata { public string localizedPriceString; }
    public class Product
    {
        public ProductDefinition definition; public ProductMetadata metadata;
    }
    public class ProductCollection
    {
        internal List<Product> list = new List<Product>();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }
    public class PurchaseEventArgs { public Product purchasedProduct { get; internal set; } }

    public class StandardPurchasingModule
    {
        static StandardPurchasingModule instance;
        public bool useFakeStoreAlways;
        public static StandardPurchasingModule Instance() => instance ?? (instance = new StandardPurchasingModule());
        internal static void Reset() { instance = null; }
    }

    public class ConfigurationBuilder
    {
        internal StandardPurchasingModule module;
        internal ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder { module = module };
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.list.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedPriceString = "$0.01" } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        class FakeStore : IStoreController, IExtensionProvider
        {
            public IStoreListener listener; public ProductCollection products { get; set; }
            public void InitiatePurchase(Product product) => listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (!builder.module.useFakeStoreAlways) { listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable); return; }
            var store = new FakeStore { listener = listener, products = builder.products };
            listener.OnInitialized(store, store);
        }
    }
}
