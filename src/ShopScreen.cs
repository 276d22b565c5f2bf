/*
 * Shows the diamond pack amounts from remote data as soon as the shop starts, then fills in store
 * prices from Purchaser two seconds later. The remove-ads button is disabled when ads are already
 * removed, checked once at start and again after each purchase event. Buy clicks go to Purchaser
 * only when the device has a network connection.
 */
using UnityEngine;
using TMPro;
using ToastPlugin;
using UnityEngine.UI;
/// <summary>
/// ShopScreen used to perform tasks related to in app purchase.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    #region UI

    /// <summary>
    /// The first five labels show diamond pack sizes; the sixth slot is the remove-ads product and
    /// shows a fixed label instead.
    /// </summary>
    [SerializeField] private TextMeshProUGUI txtDiamondPack1;
    [SerializeField] private TextMeshProUGUI txtDiamondPack2;
    [SerializeField] private TextMeshProUGUI txtDiamondPack3;
    [SerializeField] private TextMeshProUGUI txtDiamondPack4;
    [SerializeField] private TextMeshProUGUI txtDiamondPack5;
    [SerializeField] private TextMeshProUGUI txtDiamondPack6;
    [SerializeField] private Text txtDiamondPack1_Price;
    [SerializeField] private Text txtDiamondPack2_Price;
    [SerializeField] private Text txtDiamondPack3_Price;
    [SerializeField] private Text txtDiamondPack4_Price;
    [SerializeField] private Text txtDiamondPack5_Price;
    [SerializeField] private Text txtDiamondPack6_Price;

    [SerializeField] private Button btnRemoveAd;

    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a hidden screen gets no purchase callbacks
        // and no duplicate handlers build up across enables.
        LSEventManager.OnInAppPurchased += InAppPurchased;
    }

    private void OnDisable()
    {
        LSEventManager.OnInAppPurchased -= InAppPurchased;
    }
    #endregion // UI
    #region Unity Methods

    private void Start()
    {
        //set the diamond amount of in game textbox
        txtDiamondPack1.text = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[0].DiamondsPack.ToString();
        txtDiamondPack2.text = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[1].DiamondsPack.ToString();
        txtDiamondPack3.text = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[2].DiamondsPack.ToString();
        txtDiamondPack4.text = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[3].DiamondsPack.ToString();
        txtDiamondPack5.text = PlayerProgress.Inst.remoteData.inAppPurchase.diamondsPackInfo[4].DiamondsPack.ToString();
        txtDiamondPack6.text = "Remove Ads";

        //if player already removed ads then remove the button.
        if (PlayerProgress.Inst.Info.IsAdsRemove)
        {
            btnRemoveAd.interactable = false;
        }

        // Invoke calls the method by its string name after 2 seconds, so renaming
        // SetDiamondPackAndPrice breaks this silently; prices are read only at that moment.
        Invoke("SetDiamondPackAndPrice", 2f);
    }
    #endregion // Unity Methods

    /// <summary>
    /// Copies Purchaser's static price strings as they are when called; calling it again refreshes
    /// them.
    /// </summary>
    public void SetDiamondPackAndPrice()
    {
        txtDiamondPack1_Price.text = Purchaser.price_diamondpack1;
        txtDiamondPack2_Price.text = Purchaser.price_diamondpack2;
        txtDiamondPack3_Price.text = Purchaser.price_diamondpack3;
        txtDiamondPack4_Price.text = Purchaser.price_diamondpack4;
        txtDiamondPack5_Price.text = Purchaser.price_diamondpack5;
        txtDiamondPack6_Price.text = Purchaser.price_noAds;
    }

    #region In App Purchase

    /// <summary>
    /// Runs after any purchase, not just remove-ads, and rechecks the saved flag; it only ever
    /// disables the button.
    /// </summary>
    private void InAppPurchased()
    {
        //if player already removed ads then remove the buy button.
        if (PlayerProgress.Inst.Info.IsAdsRemove)
        {
            btnRemoveAd.interactable = false;
        }
    }
    #endregion // In App Purchase

    /// <summary>
    /// Diamond pack button clicked.
    /// </summary>
    /// <param name="packNo">Pack No</param>
    public void BuyButtonClicked(int packNo)
    {
        // Offline, a toast is shown and the purchase request is never sent.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }
        print(packNo + " pack Purchase btn clicked.");
        // packNo is forwarded unchanged.
        Purchaser.Inst.BuyInAppProducts(packNo);
    }
}
