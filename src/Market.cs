/*
 * Sells four consumable gold packs through Unity IAP. Start registers one product per Urunler name
 * and initializes the store with this object as listener. Once OnInitialized hands over the
 * controller, prices are written into the Fiyatlar labels and SatinAl can start purchases.
 * ProcessPurchase maps the bought product id back to a pack, credits the gold and shows a message
 * in both languages.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
public class Market : MonoBehaviour, IStoreListener
{
    private IStoreController controller;

    [System.Serializable]
    public enum Urunler
    {
        gold_10,
        gold_50,
        gold_100,
        gold_200
    }


    public TextMeshProUGUI[] Fiyatlar;
    private void Start()
    {
        StandardPurchasingModule modul = StandardPurchasingModule.Instance();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(modul);
        // Product ids are the enum names themselves, so gold_10 through gold_200 must match the
        // ids set up in the store.
        foreach(string urun in System.Enum.GetNames(typeof(Urunler)))
        {
            builder.AddProduct(urun, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// urun is cast straight to Urunler, so 0 to 3 map to gold_10 to gold_200; before
    /// initialization controller is null and the call only logs that nothing was found.
    /// </summary>
    public void SatinAl(int urun)
    {
        Product product = controller != null ? controller.products.WithID(UrunIsmi((Urunler)urun)) : null;
        if (product != null && product.availableToPurchase)
        {
            Debug.Log("Ürün Alınıyor...");
            controller.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("Ürün bulunamadı");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider provider)
    {
        Debug.Log("Sistem hazır");
        this.controller = controller;
        Product[] butunurunler = this.controller.products.all;
        // Labels are filled by position in products.all, so Fiyatlar needs at least as many
        // entries as there are products; for example "$0.99" becomes "0.99 USD".
        for(int i = 0; i < butunurunler.Length; i++)
        {
            // The currency symbol, before or after the number, gives way to the currency code.
            Fiyatlar[i].text = System.Text.RegularExpressions.Regex.Replace(butunurunler[i].metadata.localizedPriceString, @"\p{Sc}", "").Trim() + " " + butunurunler[i].metadata.isoCurrencyCode;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("Yükleme hatasi:" + reason.ToString());
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Ürün Alınamadı." + product.metadata.localizedTitle);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison against the enum name, the same string UrunIsmi produced when the
        // product was registered.
        if (string.Equals(args.purchasedProduct.definition.id, UrunIsmi(Urunler.gold_10), System.StringComparison.Ordinal))
        {
            Anaveriler.Instance.CoinVer(10);
            BilgiPanel.Instance.BilgiVer("10 Gold satın alındı.", string.Empty, "10 Gold Purchased", string.Empty);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, UrunIsmi(Urunler.gold_50), System.StringComparison.Ordinal))
        {
            Anaveriler.Instance.CoinVer(50);
            BilgiPanel.Instance.BilgiVer("50 Gold satın alındı.", string.Empty, "50 Gold Purchased", string.Empty);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, UrunIsmi(Urunler.gold_100), System.StringComparison.Ordinal))
        {
            Anaveriler.Instance.CoinVer(100);
            BilgiPanel.Instance.BilgiVer("100 Gold satın alındı.", string.Empty, "100 Gold Purchased", string.Empty);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, UrunIsmi(Urunler.gold_200), System.StringComparison.Ordinal))
        {
            Anaveriler.Instance.CoinVer(200);
            BilgiPanel.Instance.BilgiVer("200 Gold satın alındı.", string.Empty, "200 Gold Purchased", string.Empty);
        }
        // Returning Complete tells the store the purchase is finished, even for an id that matched
        // no pack.
        return PurchaseProcessingResult.Complete;
    }
    public string UrunIsmi(Urunler value)
    {
        return System.Enum.GetName(typeof(Urunler), value);
    }
}
