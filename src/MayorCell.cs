/*
 * Manages the cell for the Mayor friend, from locked purchase through activation to repeated
 * level-ups. GameManager.OnSetHero supplies the saved level and flags, and Create builds hero from
 * remote price data and that progress. Only after that can the coin-driven SetInfo and
 * ActivationChacker run, since both read hero. Activation spends coins, saves the active flag and
 * reveals the sub-hero, while OnDamage relays damage for the Mayor id to the villain.
 */
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MayorCell : UICell
{
    /// <summary>
    /// These static fields hold one value for the Mayor class as a whole, not one per instance.
    /// </summary>
    public static bool isActive = false;
    public static double currentDPS;
    private LS.Mayor hero;
    private int id;

    void OnEnable()
    {
        GameManager.OnSetHero += GameManager_OnSetHero;
        GameManager.OnCoinCollected += SetInfo;
        // On the first enable hero is null, so the activation check is always subscribed; it is
        // removed once the hero is active.
        if (hero == null || !hero.isActive) GameManager.OnCoinCollected += ActivationChacker;
        FriendsAnimationController.OnDamage += OnDamage;
    }

    void OnDisable()
    {
        GameManager.OnSetHero -= GameManager_OnSetHero;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
        FriendsAnimationController.OnDamage -= OnDamage;
    }

    void Awake()
    {
        // Awake precedes OnEnable, so id is set before any event can reach Create.
        id = (int)LSHeros.Mayor;
    }

    private void GameManager_OnSetHero(Heros h)
    {
        if (h.type.Equals(LSHeros.Mayor))
        {
            Create(h.Level);

            if (h.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }

            // An already active hero is shown directly, without the entry coroutine that
            // OnActivate uses.
            if (h.isActive)
            {
                print("Already active");
                sub_hero.SetActive(true);
                isActive = true;
                GameManager.OnCoinCollected -= ActivationChacker;
                btnActive.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(true);
                LSUIManager.inst.SetHeroActiveCellIndex(gameObject);
            }
            else
            {
                ActivationChacker();
            }
        }
    }

    private void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(hero.Purchase_Cost);

        UpgradeAvailable(hero.Purchase_Cost, true);

        // Affording the price unlocks the cell in both hero and saved progress and swaps in the
        // activation button; with fewer coins the buttons are left as they are.
        if (LSConfig.TOTAL_COINS >= hero.Purchase_Cost)
        {
            if (!hero.isUnlocked)
            {
                hero.isUnlocked = true;
                PlayerProgress.Inst.Info.heros[id].isUnlocked = true;
                Destroy(cellDisableImg.gameObject);
            }

            btnActive.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
        }
    }

    private void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.MAYAR;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
        currentDPS = hero.DPS;
        int count = hero.AvailableUpgradeCount;
        levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;

        // With a zero upgrade type the step count becomes AvailableUpgradeCount, for example 3; if
        // that is 0 too, levelUp stays 0 and the label shows 1.
        if (count > 0 && levelUp == 0)
        {
            levelUp = count;
        }

        cost = hero.GetAvailableUpgradeCost(levelUp);

        // Both an unaffordable cost and a zero cost disable the level-up button.
        if (cost > LSConfig.TOTAL_COINS || cost == 0)
        {
            btnLevelUp.image.sprite = LSUIManager.inst.btnDisableLevelUp;
            btnLevelUp.interactable = false;
        }
        else
        {
            btnLevelUp.image.sprite = LSUIManager.inst.btnEnableLevelUp;
            btnLevelUp.interactable = true;
        }

        if (hero.isActive)
        {
            UpgradeAvailable(cost, true);
        }

        upgradeCost.text = GameManager.Inst.Formate(Mathf.Round((float)cost));
        // The gain is GetDPS(step) minus current DPS, rounded: 130.4 against 100 shows +30.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + ((levelUp != 0) ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS((levelUp != 0) ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        SoundManager.inst.Play_ButtonPress();
        // ActivationChacker never hides the activation button when coins drop, so the price is
        // checked again here.
        if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Mayor.ToString() + "_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
        hero.isActive = true;
        isActive = true;
        PlayerProgress.Inst.Info.heros[id].isActive = true;
        GameManager.ReloadData();
        LSUIManager.inst.SetHeroActiveCellIndex(gameObject);
        StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));

        GameManager.Inst.dpsHandller.DisplayHerosDPS();
        DiamondsEarningHandler.inst.AllFriendsActivate();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Mayor.ToString() + "_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();

        LSConfig.TOTAL_COINS -= cost;

        // Receives hero.Level before hero.Upgrade raises it.
        DiamondsEarningHandler.inst.FriendsUpgradeLevel(LSHeros.Mayor, hero.Level, levelUp);
        hero.Upgrade(levelUp);


        PlayerProgress.Inst.Info.heros[id].Level += levelUp;
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);
        GameManager.Inst.dpsHandller.DisplayHerosDPS();
    }

    private void Create(int level)
    {
        // HeroData[id] provides the price and value; saved progress then sets the unlock and
        // active flags.
        hero = new LS.Mayor(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
        hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
        hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
        SetInfo();
    }

    private void OnDamage(int name, float interval)
    {
        if ((int)LSHeros.Mayor == name)
        {
            // Damage sent is DPS times interval: DPS 80 and interval 0.25 give 20.
            VillainsCharacter.inst.OnDamage(hero.DPS * interval);
        }
    }
}
