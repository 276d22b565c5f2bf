/*
 * Runs the upgrade-list cell for the Lattu friend: a hero built from remote pricing and saved
 * progress, an activation button bought with coins, and a level-up button whose cost and enabled
 * state are recomputed on every coin event. GameManager.OnSetHero must reach this cell first,
 * because Create is the only place hero is assigned, and both coin handlers read it. Once the
 * friend is active, the cell stops listening for activation, and OnDamage forwards damage to the
 * villain when the animation controller reports this friend's id.
 */
using System;
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LattuCell : UICell
{
    public static bool isActive = false;
    public static double currentDPS;
    private LS.Lattu hero;
    private int id;

    void OnEnable()
    {
        GameManager.OnSetHero += GameManager_OnSetHero;
        GameManager.OnCoinCollected += SetInfo;
        // ActivationChacker is subscribed only while the hero is missing or inactive. On the first
        // enable hero is still null, so it is always subscribed, and GameManager_OnSetHero or
        // OnActivate removes it later.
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
        id = (int)LSHeros.Lattu;
    }

    private void GameManager_OnSetHero(Heros h)
    {
        if (h.type.Equals(LSHeros.Lattu))
        {
            Create(h.Level);

            if (h.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }

            // A saved active hero skips the purchase flow: the sub-hero is shown at once, without
            // the entry coroutine, and the activation listener is dropped.
            if (h.isActive)
            {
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

        // Reaching the purchase price unlocks the cell for good, both on hero and in saved
        // progress, and the activation button replaces the level-up button.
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
        Name.text = LocalizationManager.Inst.info.LATTU;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
        currentDPS = hero.DPS;
        int count = hero.AvailableUpgradeCount;
        levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;

        // A zero upgrade type takes the step count from AvailableUpgradeCount: type 0 and count 7
        // give levelUp 7, and count 0 leaves it at 0, which the label below shows as 1.
        if (count > 0 && levelUp == 0)
        {
            levelUp = count;
        }

        cost = hero.GetAvailableUpgradeCost(levelUp);

        // A zero cost is handled like an unaffordable one; cost 500 with 300 coins also disables
        // the button.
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

        // Only an active hero feeds the level cost to the notification; an inactive one reports
        // its purchase cost through ActivationChacker.
        if (hero.isActive)
        {
            UpgradeAvailable(cost, true);
        }

        upgradeCost.text = GameManager.Inst.Formate(Mathf.Round((float)cost));
        // Shows the step count and the gain GetDPS(n) minus current DPS, rounded; GetDPS of 150.4
        // against DPS 100 shows +50.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + ((levelUp != 0) ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS((levelUp != 0) ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        SoundManager.inst.Play_ButtonPress();
        if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Lattu.ToString() + "_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;

        isActive = true;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
        hero.isActive = true;
        PlayerProgress.Inst.Info.heros[id].isActive = hero.isActive;
        GameManager.ReloadData();
        LSUIManager.inst.SetHeroActiveCellIndex(gameObject);
        StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));

        GameManager.Inst.dpsHandller.DisplayHerosDPS();
        DiamondsEarningHandler.inst.AllFriendsActivate();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Lattu.ToString() + "_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();

        // Spends the cost that the last SetInfo call computed for levelUp steps.
        LSConfig.TOTAL_COINS -= cost;


        // Called before hero.Upgrade, so the handler receives the level before the upgrade.
        DiamondsEarningHandler.inst.FriendsUpgradeLevel(LSHeros.Lattu, hero.Level, levelUp);
        hero.Upgrade(levelUp);
        PlayerProgress.Inst.Info.heros[id].Level += levelUp;
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);
        GameManager.Inst.dpsHandller.DisplayHerosDPS();
    }

    private void Create(int level)
    {
        // Purchase price and base value come from remote data, and the saved flags then overwrite
        // the new hero's unlock and active state.
        hero = new LS.Lattu(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
        hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
        hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
        SetInfo();
    }
    private void OnDamage(int name, float interval)
    {
        if ((int)LSHeros.Lattu == name)
        {
            // Damage per event is DPS times the reported interval: DPS 40 with interval 0.5 sends
            // 20.
            VillainsCharacter.inst.OnDamage(hero.DPS * interval);
        }
    }
}
