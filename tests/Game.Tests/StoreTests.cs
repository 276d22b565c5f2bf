/*
 * Drives the shop and the rewarded-ad screen. Purchases are refused unless
 * StoreBilling.PayForTests is set, and a paid pack and the ad removal credit the account. Doom's
 * offer of a rewarded ad is confirmed, declined, or left without a video when offline. The
 * watched-ad test also waits for the push setup, which finishes on another thread, before it sends
 * a push.
 */
using LS;
using Stores;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    [Fact]
    public void RefusedPurchaseCreditsNothing()
    {
        Play.FreshNoTutorial();
        Play.Do("click FooterHandler.OnButtonClick Shop", "wait 3");
        Assert.Equal("0.99", Play.Text("ShopScreen/txtDiamondPack1_Price"));
        // With PayForTests off, both the pack at index 0 and the remove-ads item at index 5 are
        // refused.
        Play.Do("click ShopScreen.BuyButtonClicked 0", "click ShopScreen.BuyButtonClicked 5", "wait 1");
        Assert.Equal("0", Play.Text("LSUIManager/diamonds"));
        Assert.False(PlayerProgress.Inst.Info.IsAdsRemove);
        Assert.Contains("[toast] Purchase failed", Play.Log.ToString());
        Assert.Contains("[analytics] Shop_btn", Play.Log.ToString());
    }

    [Fact]
    public void PaidPurchaseCreditsDiamondsAndRemovesAds()
    {
        Play.FreshNoTutorial();
        Play.Do("click FooterHandler.OnButtonClick Shop", "wait 3");
        StoreBilling.PayForTests = true;
        try
        {
            Play.Do("click ShopScreen.BuyButtonClicked 1", "click ShopScreen.BuyButtonClicked 5", "wait 1");
        }
        finally
        {
            // The static flag is reset in finally so a failing click cannot leave later tests
            // paying.
            StoreBilling.PayForTests = false;
        }
        Assert.Equal("550", Play.Text("LSUIManager/diamonds"));
        Assert.True(PlayerProgress.Inst.Info.IsAdsRemove);
        Assert.True(AdManager.inst.IsNoAdPurchased);
        // After the purchase the remove-ads button is no longer interactable, so the repeat below
        // is refused.
        Assert.False(SceneTables.Field<Button>(UnityEngine.Object.FindObjectOfType<ShopScreen>(), "btnRemoveAd").interactable);
        Play.Do("click ShopScreen.BuyButtonClicked 5");
        Assert.Contains("click: the button of ShopScreen.BuyButtonClicked is off", Play.Log.ToString());
    }

    [Fact]
    public void WatchedAdConfirmsTheAskingScreen()
    {
        Play.FreshNoTutorial();
        int watched = PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds;
        Play.Do("click Doom.OnPointerDown", "wait 1");
        Assert.Equal("Double your income for 5 Minutes ", Play.Text("RewardAdsScreen/txtmsg"));
        Play.Do("click RewardAdsScreen.OnYesNoClicked true", "wait 1");
        Assert.Contains("[ads] rewarded video watched to the end: Game_Income_Double", Play.Log.ToString());
        Assert.Contains("Doom Activated.", Play.Log.ToString());
        // The finished video adds one to TotalWatchedAds.
        Assert.Equal(watched + 1, PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds);
        // The dependency check answers on another thread, as Firebase does.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => Play.Log.ToString().Contains("Firebase push initialized."), 5000));
        Play.Do("wait 1", "push 4242");
        // The token must be 64 lowercase hex characters followed by a newline; carriage returns
        // are removed first.
        Assert.Matches("Firebase push token : [0-9a-f]{64}\n", Play.Log.ToString().Replace("\r", ""));
        Assert.Contains("Firebase push message from : 4242", Play.Log.ToString());
    }

    [Fact]
    public void DeclinedAdGivesTheAskingScreenFalse()
    {
        Play.FreshNoTutorial();
        Play.Do("click Doom.OnPointerDown", "wait 1");
        // Only lines from the decline onward are searched below.
        int at = Play.Log.ToString().Length;
        Play.Do("click RewardAdsScreen.OnYesNoClicked false", "wait 1");
        string after = Play.Log.ToString().Substring(at);
        // Doom hears false: no boost, her next visit is scheduled again.
        Assert.Contains("Doom is Stop...", after);
        Assert.DoesNotContain("rewarded video shown", after);
        Assert.DoesNotContain("Doom Activated.", after);
        Assert.Equal(0, PlayerProgress.Inst.Info.diamondEarningData.TotalWatchedAds);
        // With no video available the reward screen stays shut and Doom hears false at once.
        Play.Do("wait 1", "offline", "click Doom.OnPointerDown");
        // Offline, the reward screen's Canvas stays disabled and a toast says no ad is ready.
        Assert.False(UnityEngine.Object.FindObjectOfType<RewardAdsScreen>().GetComponent<UnityEngine.Canvas>().enabled);
        Assert.Contains("[toast] Ad not ready,Try to next time.", Play.Log.ToString());
        Play.Do("online");
    }
}
