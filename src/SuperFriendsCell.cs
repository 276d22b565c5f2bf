/*
 * Runs the shop cell for the Super Friends power-up. When GameManager announces a power-up of this
 * type, the cell rebuilds its SuperFriends model from remote prices and saved progress, then
 * refreshes its labels and buttons. Diamonds pay once to activate it (OnActivate) and then buy
 * single levels (LevelUpgrade). Each change is written to both the model and PlayerProgress so the
 * two stay in step. Pressing the matching power button starts a timed session whose length comes
 * from GetActiveSession.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class SuperFriendsCell : UIPowerCell
{
    /// <summary>
    /// Static, so every SuperFriendsCell shares this one flag; this class only ever sets it to
    /// true.
    /// </summary>
    public static bool isActive = false;

    private int id;
    private SuperFriends powerUp;

    void OnEnable()
    {
        // ActivationChacker is hooked only while the power-up is missing or inactive, so a cell
        // re-enabled after activation no longer re-checks the purchase price.
        LSUIManager.OnClickedPowerButton += StartAction;
        GameManager.OnSetPowerUp += GameManager_OnSetPowerUp;
        GameManager.OnReloadDiamondData += SetInfo;
        if (powerUp == null || !powerUp.isActive) GameManager.OnReloadDiamondData += ActivationChacker;
    }
    void OnDisable()
    {
        LSUIManager.OnClickedPowerButton -= StartAction;
        GameManager.OnSetPowerUp -= GameManager_OnSetPowerUp;
        GameManager.OnReloadDiamondData -= SetInfo;
        GameManager.OnReloadDiamondData -= ActivationChacker;
    }

    void Awake()
    {
        id = (int)LSPowerUp.SuperFriends;
    }

    private void GameManager_OnSetPowerUp(Power p)
    {
        if (!p.type.Equals(LSPowerUp.SuperFriends))
            return;
        // Create must run first because ActivationChacker and SetInfo both read powerUp, which is
        // null until it is built here.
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
            print("Super Friends alredy activated.");
        }
        else
        {
            ActivationChacker();
        }
        SetInfo();
    }

    private void ActivationChacker()
    {
        // Shows the activation price. Once diamonds cover it, the cell is unlocked for good and
        // the activate button is swapped in. With too few diamonds the buttons are left as they
        // were.
        activeTitle.text = LocalizationManager.Inst.info.ACTIVE;
        activeCost.text = GameManager.Inst.Formate(powerUp.Purchase_Cost);
        PowerUpgradeAvailable(powerUp.Purchase_Cost);
        if (LSConfig.TOTAL_DIAMONDS >= powerUp.Purchase_Cost)
        {
            // The overlay is destroyed only on the first unlock, so later calls that still have
            // enough diamonds skip Destroy.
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
        // Price and value come from remote data and the level comes from the event, while the
        // unlocked and active flags are read from saved progress.
        powerUp = new SuperFriends(PlayerProgress.Inst.remoteData.powerUpsData[id].activePrice
                                , lvl, id
                                , PlayerProgress.Inst.remoteData.powerUpsData[id].value,PlayerProgress.Inst.remoteData.PowerUpCostMul);
        powerUp.isUnlocked = PlayerProgress.Inst.Info.powerups[id].isUnlocked;
        powerUp.isActive = PlayerProgress.Inst.Info.powerups[id].isActive;

        pName.text = LocalizationManager.Inst.info.SUPER_FRIENDS;
        SetLvlnInfo();
        GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
        SetInfo();
    }

    void SetInfo()
    {
        // Price of the next single level, rounded to whole diamonds. For example, 120.6 becomes
        // 121: a balance of 121 enables the level-up button and 120 disables it. LevelUpgrade
        // later spends this stored value.
        cost = Mathf.RoundToInt((float)powerUp.GetAvailableUpgradeCost(1));
        if (cost > LSConfig.TOTAL_DIAMONDS)
        {
            btnPlay.image.sprite = LSUIManager.inst.btnDisableLevelUp;
            btnPlay.interactable = false;
        }
        else {
            btnPlay.image.sprite = LSUIManager.inst.btnEnableLevelUp;
            btnPlay.interactable = true;
        }

        powerCost.text = GameManager.Inst.Formate(cost);
        LSUIManager.inst.SetCoinText();

        // While inactive, the cell shows the activation price through ActivationChacker instead.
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

        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperFriends + "_Active_btn");
        // Once this handler is removed, diamond reloads can no longer swap the activate button
        // back in while the balance still covers the price.
        GameManager.OnReloadDiamondData -= ActivationChacker;
        isActive = true;
        btnActive.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(true);
        LSConfig.TOTAL_DIAMONDS -= powerUp.Purchase_Cost;
        powerUp.isActive = true;
        PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
        GameManager.ReloadDiamondData();
        print("Super Friends activated.");
    }

    void StartAction(int _id)
    {
        if (id != _id)
            return;
        // The session length is stored under this id before the action is started.
        GameManager.Inst.powerupTime[id] = powerUp.GetActiveSession();
        GameManager.PlayPowerUpAction(id, 0);
    }

    public void LevelUpgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperFriends + "_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), .4f);
        // Spends the cost last computed by SetInfo. The level is then raised on both the model and
        // saved progress before the labels and costs are refreshed.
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
        info.text = "Increase All Friend's Attack Speed For " + TimerFormater.GetTimeFormate(powerUp.GetActiveSession());
        lvlUpgradeInfo.text = LocalizationManager.Inst.info.LEVELUP +" +1";
    }
}
