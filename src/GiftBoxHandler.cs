/*
 * Gives the rest of the scene one access point to the gift bag through Inst: it shows the bag,
 * reports whether the bag is waiting, and opens it on tap, which also starts the reward screen.
 * When a gift win is announced on LSEventManager.OnGiftWin, GiftWinPack adds the prize to both the
 * PlayerProgress and LSConfig totals and refreshes the displayed balances.
 */
using UnityEngine;

public class GiftBoxHandler : MonoBehaviour {
    public static GiftBoxHandler Inst;

    [SerializeField]
    private GiftBox giftBox;
    public GiftRewardAnimation giftRewardAnimation;

    private double winPrice;

    private void OnEnable() {
        LSEventManager.OnGiftWin += GiftWinPack;
    }

    private void OnDisable() {
        LSEventManager.OnGiftWin -= GiftWinPack;
    }

    private void Awake() {
        // The last instance to wake replaces Inst, and callers running before any Awake see null.
        Inst = this;
    }

    void Start() {
    }

    public bool IsGiftBagAvailable() {
        return giftBox.IsGiftBagAvailable;
    }

    public void ShowGiftBOx() {
        giftBox.ShowGiftBag();
    }

    public void OnTapGiftBag() {
        giftRewardAnimation.ScreenOpen();
        giftBox.OnTapGiftBag();
    }

    /// <summary>
    /// Amounts come from fixed slots of the remote spin wheel data and are multiplied by mul, the
    /// multiplier carried by the event. Pack names outside these four cases add nothing here.
    /// </summary>
    private void GiftWinPack(SpinPackName val, int mul) {
        print(val + " is You Have win GiftBag.");
        switch (val) {
            case SpinPackName.SPIN_COIN_PACK_SMALL:
                // Coins scale with level: quantity 100 at level 7 with mul 2 gives 100 × 3.5 × 2 =
                // 700. The big pack divides the level by 3 instead.
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Quantity * (LS.LSConfig.LEVEL / 2f) * mul);
                print(winPrice + " Coins Win On GiftBag.");
                PlayerProgress.Inst.Info.TotalCoins += winPrice;
                LS.LSConfig.TOTAL_COINS += winPrice;
                PlayerProgress.Inst.Info.TotalCollectedCoins += winPrice;
                GameManager.ReloadData();
                break;

            case SpinPackName.SPIN_COIN_PACK_BIG:
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Quantity * (LS.LSConfig.LEVEL / 3f) * mul);
                print(winPrice + " Coins Is Win On GiftBag.");
                PlayerProgress.Inst.Info.TotalCoins += winPrice;
                LS.LSConfig.TOTAL_COINS += winPrice;
                PlayerProgress.Inst.Info.TotalCollectedCoins += winPrice;
                GameManager.ReloadData();
                break;

            case SpinPackName.SPIN_DIAMOND_PACK_SMALL:
                // Diamonds ignore level and are not added to the collected-coin total.
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[6].Quantity * mul;
                print(winPrice + " Diamonds Is Win On GiftBag.");
                PlayerProgress.Inst.Info.TotalDiamonds += winPrice;
                LS.LSConfig.TOTAL_DIAMONDS += winPrice;
                GameManager.ReloadDiamondData();
                break;

            case SpinPackName.SPIN_DIAMOND_PACK_BIG:
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[2].Quantity * mul;
                print(winPrice + " Diamonds Is Win On GiftBag.");
                PlayerProgress.Inst.Info.TotalDiamonds += winPrice;
                LS.LSConfig.TOTAL_DIAMONDS += winPrice;
                GameManager.ReloadDiamondData();
                break;
        }
    }
}
