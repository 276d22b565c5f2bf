/*
 * Plays the reveal for a spin-wheel prize and pays it out. ShowSpinReward stores the prize as id,
 * which the other methods share. Animate grows a light effect and moves and scales the prize item
 * over 0.5 seconds, then shows the result panel, the effects and the win text. The player can then
 * tap to continue, which sends the prize event with 1. Or the player can watch an ad: AdManager
 * reports the result back through OnUpdateConfirmed, which sends 2 on success and 1 otherwise.
 * Both paths hide the panel and store the spin time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinRewardAnimation : MonoBehaviour, IUpdateResponder
{
    /// <summary>
    /// Serves both as an index into items and as a value cast back to SpinPackName, so items must
    /// follow the enum's order.
    /// </summary>
    int id;
    [SerializeField]
    Transform[] items;
    [SerializeField]
    Transform startPos;
    [SerializeField]
    Transform endPos;
    [SerializeField]
    AnimationCurve scaleUpCurver;
    [SerializeField]
    AnimationCurve moveCurver;
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    GameObject container;
    [SerializeField]
    Button btnAdsDouble;
    [SerializeField]
    SpinWinTextAnimate showWinText;
    [SerializeField]
    ParticleSystem coinPackEffect;
    [SerializeField]
    ParticleSystem DiamondPackEffect;
    [SerializeField]
    ParticleSystem powerupEffect;
    [SerializeField]
    GameObject startLightEffect;
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void Start()
    {
        // The reward canvas and panel start hidden until a spin result arrives.
        _canvas.enabled = false;
        container.SetActive(false);
    }

    public void ShowSpinReward(SpinPackName nm)
    {
        id = (int)nm;
        StartCoroutine(Animate());
    }
    float t, d;
    IEnumerator Animate()
    {


        t = 0f;
        d = 0.5f;
        items[id].gameObject.SetActive(true);
        _canvas.enabled = true;
        startLightEffect.SetActive(true);
        while (t < d)
        {
            t += Time.deltaTime;
            // The light effect grows from nothing to 278 on each axis over the same 0.5 seconds.
            startLightEffect.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(278, 278, 278), t / d);
            // The progress t / d goes through GameManager.Map and then moveCurver. The same eased
            // value drives both the move and the 1x-to-3x scale on the next line, so the two stay
            // in step.
            items[id].localPosition = Vector2.Lerp(startPos.localPosition, endPos.localPosition, moveCurver.Evaluate(GameManager.Map(0f, d, 0f, 1f, t / d)));
            items[id].localScale = Vector2.Lerp(new Vector2(1f, 1f), new Vector2(3f, 3f), moveCurver.Evaluate(GameManager.Map(0f, d, 0f, 1f, t / d)));
            yield return null;
        }

        container.SetActive(true);
        // Ad availability is checked once, when the panel appears. The button does not update if
        // an ad loads later.
        btnAdsDouble.interactable = RGAdSupportManager.IsVideoAvailable(RewardedVideoID.Free_Spin_Reward_Double.ToString());

        SpinWinPackParticles((SpinPackName)id);
    }

    public void OnWatchAdClick()
    {
        SoundManager.inst.Play_ButtonPress();
        // When the device has no network, the ad request is skipped and a toast is shown instead.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }
        // Registers this object so that the ad result comes back to OnUpdateConfirmed.
        AdManager.inst.updateResponder = this;
        AdManager.inst.ShowRewardedVideoAd(RewardedVideoID.Free_Spin_Reward_Double);
    }
    public void OnclickTapToCountinue()
    {

        Hide();
        // Sends 1, the same value an ad failure sends.
        LSEventManager.SpinWinPack((SpinPackName)id, 1);
    }
    void Hide()
    {
        // Stores the spin time as the string of DateTime.ToBinary. Reading it back needs
        // long.Parse followed by DateTime.FromBinary.
        PlayerProgress.Inst.Info.SpinTime = System.DateTime.Now.ToBinary().ToString();
        SoundManager.inst.Play_ButtonPress();
        _canvas.enabled = false;
        container.SetActive(false);
        items[id].gameObject.SetActive(false);
        HideLight();
    }

    public void OnUpdateConfirmed(bool isSuccess)
    {
        // The panel is hidden whether or not the ad succeeded. Only the value sent with the event
        // differs.
        Hide();
        print("Give Reward Ads Reward : " + isSuccess);
        LSEventManager.SpinWinPack((SpinPackName)id, isSuccess ? 2 : 1);
    }

    /// <summary>
    /// Used only to build the win message shown to the player.
    /// </summary>
    double winPrice;
    void SpinWinPackParticles(SpinPackName val)
    {
        print(val + " is You Have win.");
        switch (val)
        {
            case SpinPackName.SPIN_COIN_PACK_SMALL:
                coinPackEffect.Play();
                SoundManager.inst.PlayCoinScaleterSound();
                // Small coin pack uses wheel slot 0, scaled by half the level and rounded.
                // Example: Quantity 100 at level 10 gives 100 * 5 = 500 coins.
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[0].Quantity * (LS.LSConfig.LEVEL / 2f));
                print("" + winPrice + " Coins Is Spin Win.");
                showWinText.Show("Congratulation, You Won " + winPrice + " Coins.");
                break;
            case SpinPackName.SPIN_COIN_PACK_BIG:
                SoundManager.inst.PlayCoinScaleterSound();
                coinPackEffect.Play();
                // Big coin pack uses slot 4, scaled by a third of the level. Example: Quantity 300
                // at level 9 gives 300 * 3 = 900 coins.
                winPrice = Mathf.RoundToInt(PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData[4].Quantity * (LS.LSConfig.LEVEL / 3f));
                print("" + winPrice + " Coins Is Spin Win.");
                showWinText.Show("Congratulation, You Won " + winPrice + " Coins.");
                break;
            case SpinPackName.SPIN_DIAMOND_PACK_SMALL:
                SoundManager.inst.Play_DiamondCollect();
                // Diamond packs use the wheel quantity as it is, with no level scaling: slot 6 for
                // the small pack and slot 2 for the big one.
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
                // The power-up's current isActive flag picks the message. An active power-up reads
                // as a level upgrade, and an inactive one reads as activated.
                ShowTextAnimation(LS.LSPowerUp.CoinShower, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.CoinShower].isActive);            
                break;
            case SpinPackName.SPIN_MAGIC_FINGER:
                ShowTextAnimation(LS.LSPowerUp.MagicFingers,PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.MagicFingers].isActive);
                break;
            case SpinPackName.SPIN_SUPER_LOOT:
                ShowTextAnimation(LS.LSPowerUp.SuperLoot, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.SuperLoot].isActive);
                break;
            case SpinPackName.SPIN_SUPER_SINGHAM:
                ShowTextAnimation(LS.LSPowerUp.SuperSingham, PlayerProgress.Inst.Info.powerups[(int)LS.LSPowerUp.SuperSingham].isActive);
                break;
            // Any other pack value plays no effect and shows no text.
            default:
                break;
        }
    }
    void ShowTextAnimation(LS.LSPowerUp powerup, bool isActive)
    {
        SoundManager.inst.PlaySpinFireSound();
        powerupEffect.Play();
        if (isActive)
            showWinText.Show("Congratulation, " + powerup.ToString() + " PowerUp 1 Level Upgrade.");
        else
            showWinText.Show("Congratulation, " + powerup.ToString() + " PowerUp is Activated.");
    }


    void HideLight()
    {
        startLightEffect.SetActive(false);
    }

}
