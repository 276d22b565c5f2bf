/*
 * Runs the gift reward screen. ScreenOpen enables the canvas, and one second later a reward is
 * drawn by weighted chance from the remote spin wheel data. A half-second coroutine then grows the
 * prize icon and a light burst before showing the result panel, effects and message. The player
 * either continues or watches a rewarded ad, and both paths hide the screen, record the close time
 * and pass the drawn id with a multiplier of 1 or 2 to LSEventManager.GiftWinPack. The id field
 * links the draw to those later calls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GiftRewardAnimation : MonoBehaviour, IUpdateResponder {
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private Image giftimg;
    [SerializeField]
    private Transform item;

    /// <summary>
    /// Holds the reward type from the last draw. It indexes sprites and is cast to SpinPackName, so
    /// the sprite order must follow that enum.
    /// </summary>
    private int id;

    [SerializeField]
    private Transform startPos;

    [SerializeField]
    private Transform endPos;

    [SerializeField]
    private AnimationCurve scaleUpCurver;

    [SerializeField]
    private AnimationCurve moveCurver;

    [SerializeField]
    private Canvas _canvas;

    [SerializeField]
    private GameObject container;

    [SerializeField]
    private Button btnAdsDouble;

    [SerializeField]
    private SpinWinTextAnimate showWinText;

    [SerializeField]
    private ParticleSystem coinPackEffect;

    [SerializeField]
    private ParticleSystem DiamondPackEffect;

    [SerializeField]
    private ParticleSystem powerupEffect;

    [SerializeField]
    private GameObject startLightEffect;

    private float t;
    private float d;

    private double winPrice;

    void Start() {
        // The canvas and result panel stay hidden until ScreenOpen.
        _canvas.enabled = false;
        container.SetActive(false);
    }

    public void ScreenOpen() {
        _canvas.enabled = true;
        // Invoke looks the method up by its string name, so renaming ShowGiftReward would stop the
        // reveal.
        Invoke("ShowGiftReward", 1);
    }

    public void ShowGiftReward() {
        //Calculate the probablity
        id = ProbablityCalculate();
        StartCoroutine(Animate());
    }

    private IEnumerator Animate() {
        t = 0.0f;
        d = 0.5f;
        giftimg.sprite = sprites[id];
        item.gameObject.SetActive(true);
        startLightEffect.SetActive(true);
        // On the last frame t can pass d, and the Lerp calls clamp the fraction to 1, so
        // everything ends exactly at its target.
        while (t < d) {
            t += Time.deltaTime;
            // The light burst grows from nothing to 278 on each axis over the half second.
            startLightEffect.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(278, 278, 278), t / d);

            // Position and scale both follow moveCurver, so the icon reaches endPos and triple
            // size at the same moment.
            item.localPosition = Vector2.Lerp(startPos.localPosition, endPos.localPosition, moveCurver.Evaluate(GameManager.Map(0, d, 0, 1, t / d)));
            item.localScale = Vector2.Lerp(new Vector2(1f, 1f), new Vector2(3.0f, 3f), moveCurver.Evaluate(GameManager.Map(0, d, 0, 1, t / d)));

            yield return null;
        }
        container.SetActive(true);
        // Doubling is offered only if a rewarded video for this placement is ready when the panel
        // appears.
        btnAdsDouble.interactable = RGAdSupportManager.IsVideoAvailable(RewardedVideoID.Free_Gift_Reward_Double.ToString());
        // The amounts shown here leave out the multiplier that is passed on when the screen
        // closes.
        GiftWinPackParticles((SpinPackName)id);
    }

    public void OnWatchAdClick() {
        SoundManager.inst.Play_ButtonPress();
        // When offline, a tap only shows a toast; the screen stays open and nothing is passed on.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }
        // This object is registered before the ad request so the ad result comes back through
        // OnUpdateConfirmed.
        AdManager.inst.updateResponder = this;
        AdManager.inst.ShowRewardedVideoAd(RewardedVideoID.Free_Gift_Reward_Double);
    }

    public void OnclickTapToCountinue() {
        Hide();
        // Continuing without an ad passes the reward with a multiplier of 1.
        LSEventManager.GiftWinPack((SpinPackName)id, 1);
    }

    private void Hide() {
        // Stores the close time as a DateTime.ToBinary value in string form.
        PlayerProgress.Inst.Info.GiftTime = System.DateTime.Now.ToBinary().ToString();
        SoundManager.inst.Play_ButtonPress();
        _canvas.enabled = false;
        container.SetActive(false);
        item.gameObject.SetActive(false);
        HideLight();
    }

    public void OnUpdateConfirmed(bool isSuccess) {
        Hide();
        print("Give Reward Ads Reward : " + isSuccess.ToString());
        // A successful ad doubles the pack, and a failed one still pays it once.
        LSEventManager.GiftWinPack((SpinPackName)id, (isSuccess) ? 2 : 1);
    }

    private void GiftWinPackParticles(SpinPackName val) {
        print(val + " is You Have win.");
        switch (val) {
            case SpinPackName.SPIN_COIN_PACK_SMALL:
                SoundManager.inst.PlayCoinScaleterSound();
                coinPackEffect.Play();
                // Uses the same level formula as the grant: quantity 100 at level 7 shows 350
                // coins.
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Quantity * (LS.LSConfig.LEVEL / 2f));
                print(winPrice + " Coins GiftBag Win.");
                showWinText.Show("Congratulation, You Won " + winPrice + " Coins.");
                break;

            case SpinPackName.SPIN_COIN_PACK_BIG:
                SoundManager.inst.PlayCoinScaleterSound();
                coinPackEffect.Play();
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Quantity * (LS.LSConfig.LEVEL / 3f));
                print(winPrice + " Coins GiftBag Win.");
                showWinText.Show("Congratulation, You Won " + winPrice + " Coins.");
                break;

            case SpinPackName.SPIN_DIAMOND_PACK_SMALL:
                SoundManager.inst.Play_DiamondCollect();
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[6].Quantity;
                DiamondPackEffect.Play();
                showWinText.Show("Congratulation, You Won " + winPrice + " Diamonds.");
                break;

            case SpinPackName.SPIN_DIAMOND_PACK_BIG:
                SoundManager.inst.Play_DiamondCollect();
                winPrice = PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[2].Quantity;
                DiamondPackEffect.Play();
                showWinText.Show("Congratulation, You Won " + winPrice + " Diamonds.");
                break;

            case SpinPackName.SPIN_COIN_SHOWER:
                // Power-up wins only show text and effects here. The isActive flag of the matching
                // powerups entry picks the upgrade wording or the activation wording.
                ShowTextAnimation(LS.LSPowerUp.CoinShower, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.CoinShower].isActive);
                break;

            case SpinPackName.SPIN_MAGIC_FINGER:
                ShowTextAnimation(LS.LSPowerUp.MagicFingers, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.MagicFingers].isActive);
                break;

            case SpinPackName.SPIN_SUPER_LOOT:
                ShowTextAnimation(LS.LSPowerUp.SuperLoot, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.SuperLoot].isActive);
                break;

            case SpinPackName.SPIN_SUPER_SINGHAM:
                ShowTextAnimation(LS.LSPowerUp.SuperSingham, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.SuperSingham].isActive);
                break;
        }
    }

    private void ShowTextAnimation(LS.LSPowerUp powerup, bool isActive) {
        SoundManager.inst.PlaySpinFireSound();
        powerupEffect.Play();
        if (isActive) {
            showWinText.Show("Congratulation, " + powerup.ToString() + " PowerUp 1 Level Upgrade.");
        }
        else {
            showWinText.Show("Congratulation, " + powerup.ToString() + " PowerUp is Activated.");
        }
    }

    private void HideLight() {
        startLightEffect.SetActive(false);
    }

    /// <summary>
    /// Weighted pick: sums all weights, draws 0 to total - 1, and returns the first entry whose
    /// running sum is above the draw. With weights 10 and 30, draws 0 to 9 give the first (10 of
    /// 40) and the rest the second. All-zero weights return reward 0.
    /// </summary>
    private int ProbablityCalculate() {
        int totalOdds = 0;
        foreach (SpinWheelData data in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) {
            totalOdds += data.Probablity;
        }
        int randomNo = Random.Range(0, totalOdds);
        int counter = 0;
        foreach (SpinWheelData data in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) {
            print("Spin Reward : " + data.RewardType);
            counter += data.Probablity;
            if (randomNo < counter) {
                print("Random No : " + randomNo.ToString() + " ||  counter : " + counter.ToString());
                return (int)data.RewardType;
            }
        }

        // Reached when the list is empty or every weight is 0; falls back to reward 0.
        return 0;
    }
}
