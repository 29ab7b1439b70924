// Stand-in for the Unity engine's store module (UnityEngine.Purchasing). No store is reachable here: it has no
// price list, and every purchase is answered unpaid; only a test's own call sets OdemeKabul.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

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
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    }

    public class StandardPurchasingModule { public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); } }

    public class ConfigurationBuilder
    {
        internal List<string> urunler = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { urunler.Add(id); return this; }
    }

    public class ProductDefinition { public string id; }
    public class ProductMetadata { public string localizedPriceString = "fiyat yok", isoCurrencyCode = "(magaza yok)", localizedTitle; }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs { public Product purchasedProduct; }

    public static class UnityPurchasing
    {
        public static bool OdemeKabul;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new Magaza { dinleyici = listener, products = new ProductCollection { all = builder.urunler.Select(id => new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedTitle = id } }).ToArray() } }, null);
        }

        class Magaza : IStoreController
        {
            internal IStoreListener dinleyici;
            public ProductCollection products { get; set; }
            public void InitiatePurchase(Product product)
            {
                if (OdemeKabul) dinleyici.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else dinleyici.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
