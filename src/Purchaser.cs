using Stores;
using ToastPlugin;
using UnityEngine;

/// <summary>
/// In-app purchases: five diamond packs and Remove Ads, in DiamondsPackName order, so a shop
/// button's packNo is the enum value and the store product id is its name. A pack is credited
/// only when the store reports it paid.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser Inst;

    // Price labels read by ShopScreen two seconds after it starts.
    public static string price_diamondpack1 = "";
    public static string price_diamondpack2 = "";
    public static string price_diamondpack3 = "";
    public static string price_diamondpack4 = "";
    public static string price_diamondpack5 = "";
    public static string price_noAds = "";

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        // The store gives no price list, so the labels show the balancing asset's prices.
        DiamondsPackInfo[] packs = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo;
        price_diamondpack1 = packs[(int)DiamondsPackName.DiamondPack_1].price.ToString("0.00");
        price_diamondpack2 = packs[(int)DiamondsPackName.DiamondPack_2].price.ToString("0.00");
        price_diamondpack3 = packs[(int)DiamondsPackName.DiamondPack_3].price.ToString("0.00");
        price_diamondpack4 = packs[(int)DiamondsPackName.DiamondPack_4].price.ToString("0.00");
        price_diamondpack5 = packs[(int)DiamondsPackName.DiamondPack_5].price.ToString("0.00");
        price_noAds = packs[(int)DiamondsPackName.RemoveAds].price.ToString("0.00");
    }

    public void BuyInAppProducts(int packNo)
    {
        StoreBilling.BuyProduct(((DiamondsPackName)packNo).ToString(), OnPurchased, OnPurchaseFailed);
    }

    void OnPurchased(string productId)
    {
        DiamondsPackName pack = productId.ToEnum<DiamondsPackName>();
        print("Purchase success : " + pack);
        if (pack == DiamondsPackName.RemoveAds)
        {
            PlayerProgress.Inst.Info.IsAdsRemove = true;
            AdManager.inst.IsNoAdPurchased = true;
            AdManager.inst.DestroyBanner();
        }
        else
        {
            LSUIManager.inst.AddDiamonds(PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[(int)pack].DiamondsPack);
        }
        ToastHelper.ShowToast("Purchase successful", false);
        LSEventManager.InAppPurchased();
    }

    void OnPurchaseFailed(string productId, string reason)
    {
        print("Purchase failed : " + productId + " (" + reason + ")");
        ToastHelper.ShowToast("Purchase failed", false);
    }
}
