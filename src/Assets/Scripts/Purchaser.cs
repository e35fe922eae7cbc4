using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser Instance;

    public const string AdFreeId = "remove_ads";
    public static readonly string[] CashIds = { "cash_pack_a", "cash_pack_b", "cash_pack_c", "cash_pack_d" };
    public int[] cashAmounts = { 1000, 5000, 15000, 50000 };

    IStoreController storeController;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(AdFreeId, ProductType.NonConsumable);
        foreach (string id in CashIds)
            builder.AddProduct(id, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public string[] GetPricesText()
    {
        string[] prices = new string[CashIds.Length + 1];
        for (int i = 0; i < prices.Length; i++)
        {
            string id = i == 0 ? AdFreeId : CashIds[i - 1];
            prices[i] = storeController != null ? storeController.products.WithID(id).metadata.localizedPriceString : "N/A";
        }
        return prices;
    }

    public void Buy_Ad_Free() { BuyProductID(AdFreeId); }
    public void Buy_Product_CA() { BuyProductID(CashIds[0]); }
    public void Buy_Product_CB() { BuyProductID(CashIds[1]); }
    public void Buy_Product_CC() { BuyProductID(CashIds[2]); }
    public void Buy_Product_CD() { BuyProductID(CashIds[3]); }

    void BuyProductID(string productId)
    {
        if (storeController == null)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }
        storeController.InitiatePurchase(storeController.products.WithID(productId));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        if (id == AdFreeId)
        {
            AdManager.Instance.DisableAds();
        }
        else
        {
            Bank.Instance.CollectMoney(cashAmounts[System.Array.IndexOf(CashIds, id)]);
            UIManager.Instance.UpdateMoneyText();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
    }
}
