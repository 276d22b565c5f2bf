/*
 * Runs the shop cell for the Super Singham power-up, a timed auto-tap whose length comes from
 * GetActiveSession. Power-up data from GameManager rebuilds the SuperSingham model from remote
 * prices and saved progress before any label or button is touched. Diamonds activate it once or
 * buy single levels, and a spin or gift win can activate or upgrade it without spending diamonds.
 * While it is inactive, every diamond reload re-checks whether the purchase price is affordable;
 * activation removes that check. Model and saved progress are updated together on every change.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class SuperSinghamCell : UIPowerCell
{
    /// <summary>
    /// Static, so every SuperSinghamCell shares this one flag; this class only ever sets it to
    /// true.
    /// </summary>
    public static bool isActive = false;

    private int id;
    private SuperSingham powerUp;

    void OnEnable()
    {
        LSUIManager.OnClickedPowerButton += StartAction;
        GameManager.OnSetPowerUp += GameManager_OnSetPowerUp;
        GameManager.OnReloadDiamondData += SetInfo;
        // The purchase check is subscribed only while the power-up is missing or inactive. Spin
        // and gift wins share one handler.
        if (powerUp == null || !powerUp.isActive) GameManager.OnReloadDiamondData += ActivationChacker;
        LSEventManager.OnSpinWin += SpinWinPack;
        LSEventManager.OnGiftWin += SpinWinPack;
    }
    void OnDisable()
    {
        LSUIManager.OnClickedPowerButton -= StartAction;
        GameManager.OnSetPowerUp -= GameManager_OnSetPowerUp;
        GameManager.OnReloadDiamondData -= SetInfo;
        GameManager.OnReloadDiamondData -= ActivationChacker;
        LSEventManager.OnSpinWin -= SpinWinPack;
        LSEventManager.OnGiftWin -= SpinWinPack;
    }

    void Awake()
    {
        id = (int)LSPowerUp.SuperSingham;
    }

    private void GameManager_OnSetPowerUp(Power p)
    {
        if (!p.type.Equals(LSPowerUp.SuperSingham))
            return;
        // Create has to come first, since ActivationChacker and SetInfo dereference powerUp.
        Create(p.level);
        if (p.isUnlocked)
        {
            Destroy(cellDisableImg.gameObject);
        }
        if (p.isActive)
        {
            isActive = true;
            GameManager.OnReloadDiamondData -= ActivationChacker;
            btnActive.gameObject.SetActive(false);
            btnPlay.gameObject.SetActive(true);
            print("Super Singham alredy activated.");
        }
        else {
            ActivationChacker();
        }
        SetInfo();
    }

    private void ActivationChacker()
    {
        // Displays the activation price. When diamonds reach it, the cell is unlocked once, its
        // overlay is destroyed, and the activate button replaces the play button. Below the price
        // nothing changes.
        activeTitle.text = LocalizationManager.Inst.info.ACTIVE;
        activeCost.text = GameManager.Inst.Formate(powerUp.Purchase_Cost);
        PowerUpgradeAvailable(powerUp.Purchase_Cost);
        if (LSConfig.TOTAL_DIAMONDS >= powerUp.Purchase_Cost)
        {
            if (!powerUp.isUnlocked)
            {
                powerUp.isUnlocked = true;
                PlayerProgress.Inst.Info.powerups[id].isUnlocked = true;
                Destroy(cellDisableImg.gameObject);
            }
            btnActive.gameObject.SetActive(true);
            btnPlay.gameObject.SetActive(false);
        }

    }

    private void Create(int lvl)
    {
        // Prices and multiplier come from remote data and the level from the event; the unlocked
        // and active flags come from saved progress.
        powerUp = new SuperSingham(PlayerProgress.Inst.remoteData.powerUpsData[id].activePrice
                                , lvl, id
                                , PlayerProgress.Inst.remoteData.powerUpsData[id].value
                                , PlayerProgress.Inst.remoteData.PowerUpCostMul);

        powerUp.isUnlocked = PlayerProgress.Inst.Info.powerups[id].isUnlocked;
        powerUp.isActive = PlayerProgress.Inst.Info.powerups[id].isActive;

        pName.text = LocalizationManager.Inst.info.SUPER_SINGHAM;
        SetLvlnInfo();
        GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
        SetInfo();
    }

    void SetInfo()
    {
        // Next-level price rounded to whole diamonds. For example, 49.8 becomes 50, so a balance
        // of 49 disables the level-up button and 50 enables it.
        cost = Mathf.RoundToInt((float)powerUp.GetAvailableUpgradeCost(1));
        if (cost > LSConfig.TOTAL_DIAMONDS)
        {
            btnPlay.image.sprite = LSUIManager.inst.btnDisableLevelUp;
            btnPlay.interactable = false;
        }
        else
        {
            btnPlay.image.sprite = LSUIManager.inst.btnEnableLevelUp;
            btnPlay.interactable = true;
        }
        powerCost.text = GameManager.Inst.Formate(cost);
        LSUIManager.inst.SetCoinText();

        // The upgrade price is highlighted only after activation.
        if (powerUp.isActive)
            PowerUpgradeAvailable(cost);
    }

    public void OnActivate()
    {
        SoundManager.inst.Play_ButtonPress();
        if (!(LSConfig.TOTAL_DIAMONDS >= powerUp.Purchase_Cost))
        {
            AlertMsg.Inst.Show("You don't have enough diamonds to active the PowerUp");
            return;
        }

        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperSingham + "_Active_btn");
        // Without this unsubscribe, a later reload with enough diamonds would show the activate
        // button again.
        GameManager.OnReloadDiamondData -= ActivationChacker;
        isActive = true;
        btnActive.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(true);
        LSConfig.TOTAL_DIAMONDS -= powerUp.Purchase_Cost;
        powerUp.isActive = true;
        PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
        GameManager.ReloadDiamondData();
        print("Super Singham activated.");
    }

    void StartAction(int _id)
    {
        if (id != _id)
            return;
        print("Super Singham timer :" + powerUp.GetActiveSession());
        // The session length is written to GameManager's per-id timer before the action starts.
        GameManager.Inst.powerupTime[id] = powerUp.GetActiveSession();
        GameManager.PlayPowerUpAction(id, 0);
    }

    public void LevelUpgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperSingham + "_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), .4f);
        // Spends the cost saved by SetInfo and raises the level by one in both places.
        LSConfig.TOTAL_DIAMONDS -= cost;
        print("updrade level = " + 1);
        powerUp.Upgrade(1);
        PlayerProgress.Inst.Info.powerups[id].level++;
        SetLvlnInfo();
        GameManager.ReloadDiamondData();
        GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
    }

    void SetLvlnInfo()
    {
        level.text = LocalizationManager.Inst.info.LEVEL + " : " + powerUp.Level;
        info.text = "Auto Tap For " + TimerFormater.GetTimeFormate(powerUp.GetActiveSession());
        lvlUpgradeInfo.text = LocalizationManager.Inst.info.LEVELUP + " +1";
    }

    private void SpinWinPack(SpinPackName name, int lvlUp)
    {
        // Only SPIN_SUPER_SINGHAM wins are handled; other packs return at once.
        if (name != SpinPackName.SPIN_SUPER_SINGHAM)
            return;

        print(((LSPowerUp)id) + " is win by Spin.");
        // Inactive: free activation, plus one level when lvlUp is 2. Active: the whole lvlUp is
        // added. For example, lvlUp 3 on an active power-up adds three levels.
        if (!powerUp.isActive)
        {
            GameManager.OnReloadDiamondData -= ActivationChacker;
            isActive = true;
            btnActive.gameObject.SetActive(false);
            btnPlay.gameObject.SetActive(true);
            powerUp.isActive = true;
            PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
            GameManager.ReloadDiamondData();
            print("!@!@!@!@!@ = SuperSingham activated by Spin Wheel.");

            if (lvlUp == 2) {
                print("!@!@!@!@!@ SuperSingham updrade level = " + 1 + " By SpinWheel.");
                powerUp.Upgrade(1);
                PlayerProgress.Inst.Info.powerups[id].level++;
                SetLvlnInfo();
                GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
            }
        }
        else
        {
            print("!@!@!@!@!@ SuperSingham updrade level = " + lvlUp + " By SpinWheel.");
            powerUp.Upgrade(lvlUp);
            PlayerProgress.Inst.Info.powerups[id].level += lvlUp;
            SetLvlnInfo();
            GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
        }
        // Recomputes the upgrade price and button state after the change.
        SetInfo();
    }
}
