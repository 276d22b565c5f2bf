/*
 * Runs the shop cell for the Super Loot power-up, which pays a coin reward rather than running for
 * a time. Power-up data from GameManager rebuilds the SuperLoot model from remote prices and saved
 * progress. Diamonds then activate it once or buy single levels, and a spin or gift win can
 * activate or upgrade it without spending diamonds. Using it takes two steps: StartAction shows
 * the loot object and registers this cell as GameManager's updatedResponder, and the reward for
 * the current level is paid only when OnUpdatedConfirmed is called. Every activation or level
 * change is mirrored into PlayerProgress.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class SuperLootCell : UIPowerCell, IUpdatedResponder
{
    /// <summary>
    /// Static, so every SuperLootCell shares this one flag; this class only ever sets it to true.
    /// </summary>
    public static bool isActive = false;

    private int id;
    private SuperLoot powerUp;

    /// <summary>
    /// Object that StartAction switches on when the power is used.
    /// </summary>
    [SerializeField]
    GameObject superLootObj;
    void OnEnable()
    {
        LSUIManager.OnClickedPowerButton += StartAction;
        GameManager.OnSetPowerUp += GameManager_OnSetPowerUp;
        GameManager.OnReloadDiamondData += SetInfo;
        // The purchase check is hooked only while the power-up is missing or inactive. Spin and
        // gift wins both go to SpinWinPack.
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
        id = (int)LSPowerUp.SuperLoot;
    }

    private void GameManager_OnSetPowerUp(Power p)
    {
        if (!p.type.Equals(LSPowerUp.SuperLoot))
            return;
        // Builds powerUp before anything below reads it.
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
            print("Super Loot alredy activated.");
        }
        else {
            ActivationChacker();
        }
        SetInfo();
    }

    private void ActivationChacker()
    {
        // Shows the activation price. When the balance covers it, the cell unlocks permanently,
        // and the overlay is destroyed once, on that first unlock; otherwise the buttons stay
        // unchanged.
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
        // Combines remote price, value and cost multiplier with the level from the event, then
        // copies the unlocked and active flags from saved progress.
        powerUp = new SuperLoot(PlayerProgress.Inst.remoteData.powerUpsData[id].activePrice
                                , lvl, id
                                , PlayerProgress.Inst.remoteData.powerUpsData[id].value
                                ,PlayerProgress.Inst.remoteData.PowerUpCostMul);

        powerUp.isUnlocked = PlayerProgress.Inst.Info.powerups[id].isUnlocked;
        powerUp.isActive = PlayerProgress.Inst.Info.powerups[id].isActive;

        pName.text = LocalizationManager.Inst.info.SUPER_LOOT;
        SetLvlnInfo();
        GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
        SetInfo();
    }

    void SetInfo()
    {
        // Rounded price of one more level. For example, 75.3 becomes 75, so a balance of exactly
        // 75 still enables the level-up button. LevelUpgrade spends this value.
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

        // The upgrade price is highlighted only once active; before that, ActivationChacker shows
        // the purchase price.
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

        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperLoot + "_Active_btn");
        // Removing the check means later diamond reloads cannot bring the activate button back.
        GameManager.OnReloadDiamondData -= ActivationChacker;
        isActive = true;
        btnActive.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(true);
        LSConfig.TOTAL_DIAMONDS -= powerUp.Purchase_Cost;
        powerUp.isActive = true;
        PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
        GameManager.ReloadDiamondData();
        print("Super Loot activated.");
    }

    void StartAction(int _id)
    {
        if (id != _id)
            return;
        // No coins are paid here; the payout waits for OnUpdatedConfirmed, which runs on this cell
        // once it is the responder.
        superLootObj.SetActive(true);
        SoundManager.inst.SetPowerUpSound(id, true);
        GameManager.Inst.updatedResponder = this;
    }

    public void LevelUpgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.SuperLoot + "_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), .4f);
        // Deducts the cost stored by SetInfo, then raises the level by one on both the model and
        // saved progress.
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
        level.text = LocalizationManager.Inst.info.LEVEL+ " : " + powerUp.Level;
        info.text = "Get " + powerUp.GetReward(0) + " Coins.";
        lvlUpgradeInfo.text = LocalizationManager.Inst.info.LEVELUP + " +1";
    }

    /// <summary>
    /// Updationed confirmed of Super loot power ups.
    /// </summary>
    public void OnUpdatedConfirmed()
    {
        // Pays GetReward(0), the reward at the current level, which is also the amount shown in
        // the info label.
        print("Super Loot:" + powerUp.GetReward(0));
        GameManager.PlayPowerUpAction(id, powerUp.GetReward(0));
    }

    private void SpinWinPack(SpinPackName name, int lvlUp)
    {
        // Both spin and gift wins arrive here, but only SPIN_SUPER_LOOT is acted on, and no
        // diamonds are spent.
        if (name != SpinPackName.SPIN_SUPER_LOOT)
            return;
        print(((LSPowerUp)id) + " is win by Spin.");
        // An inactive power-up is activated for free, and an lvlUp of 2 also adds one level; any
        // other lvlUp only activates. For example, lvlUp 2 while inactive gives activation plus
        // one level, while the same win on an active power-up adds two levels.
        if (!powerUp.isActive)
        {
            GameManager.OnReloadDiamondData -= ActivationChacker;
            isActive = true;
            btnActive.gameObject.SetActive(false);
            btnPlay.gameObject.SetActive(true);
            powerUp.isActive = true;
            PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
            GameManager.ReloadDiamondData();
            print("!@!@!@!@!@ = SuperLoot activated by Spin Wheel.");

            if (lvlUp == 2) {
                print("!@!@!@!@!@ SuperLootupdrade level = " + 1 + " By SpinWheel.");
                powerUp.Upgrade(1);
                PlayerProgress.Inst.Info.powerups[id].level++;
                SetLvlnInfo();
                GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
            }
        }
        else
        {
            print("!@!@!@!@!@ SuperLootupdrade level = " + lvlUp + " By SpinWheel.");
            // Already active, so the full lvlUp is added to the model and to the saved level
            // together.
            powerUp.Upgrade(lvlUp);
            PlayerProgress.Inst.Info.powerups[id].level += lvlUp;
            SetLvlnInfo();
            GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
        }
        // Refreshes the level-up button and price, since the level or active state may have just
        // changed.
        SetInfo();
    }
}
