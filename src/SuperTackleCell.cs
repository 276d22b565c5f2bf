/*
 * Drives the super tackle row of the skill screen. It binds to the shared
 * GameManager.Inst.ls.superTackle object when OnSetSkill passes that skill, then shows its stats
 * and upgrade cost. It also handles the one-time coin purchase and later multi-level upgrades.
 * SetInfo runs on every coin pickup and stores levelUp and cost; Upgrade charges exactly those
 * stored values. Both purchase and upgrade write the new level to the skill and to PlayerProgress,
 * then call GameManager.ReloadData.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class SuperTackleCell : UICell
{
    LS.SuperTackle skill;
    int id;
    int lvl;
    double coinCost;

    /// <summary>
    /// ActivationChacker is subscribed only until the skill is bound and active.
    /// </summary>
    void OnEnable()
    {
        GameManager.OnSetSkill += GameManager_OnSetSkill;
        GameManager.OnCoinCollected += SetInfo;
        if (skill == null || !skill.isActive) GameManager.OnCoinCollected += ActivationChacker;
    }

    private void OnDisable()
    {
        GameManager.OnSetSkill -= GameManager_OnSetSkill;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
    }

    #region Skill Activation

    private void Awake()
    {
        // Index of this skill's entry in PlayerProgress.Inst.Info.skills.
        id = (int)LSSkills.SuperTackle;
    }
    /// <summary>
    /// Every cell hears every skill, and only super tackle passes the type test. An active skill
    /// stops the activation check; an inactive one is checked immediately against the current
    /// coins.
    /// </summary>
    private void GameManager_OnSetSkill( Skill skl)
    {
        if (skl.type.Equals(LSSkills.SuperTackle))
        {
            Create(skl.Level);
            if (skl.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }
            if (skl.isActive)
            {
                print("Set super tackle Active and set the data from ls.super tackle");
                GameManager.OnCoinCollected -= ActivationChacker;
                btnActive.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(true);
            }
            else
            {
                ActivationChacker();
            }
        }
    }
    void Create(int level)
    {
        // The skill's level is copied into saved progress before SetInfo draws the labels.
        skill = GameManager.Inst.ls.superTackle;
        PlayerProgress.Inst.Info.skills[id].Level = skill.Level;
        SetInfo();
    }
    /// <summary>
    /// Unlocks the skill and shows the buy button once TOTAL_COINS reaches Purchase_Cost. Unlocking
    /// is written to both the skill and saved progress, and nothing here reverses it.
    /// </summary>
    void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(skill.Purchase_Cost);

        UpgradeAvailable(skill.Purchase_Cost, false);
        if (LSConfig.TOTAL_COINS >= skill.Purchase_Cost)
        {
            if (!skill.isUnlocked)
            {
                skill.isUnlocked = true;
                PlayerProgress.Inst.Info.skills[id].isUnlocked = true;
                Destroy(cellDisableImg.gameObject);
            }
            btnActive.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
        }
    }

    #endregion

    void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.SUPER_TACKLE;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + skill.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(skill.DPS); ;

        int levelC = skill.AvailableUpgradeCount;
        // The upgrade type cast to int sets the levels per press. A result of 0 is replaced by
        // AvailableUpgradeCount when that is positive: with 2 available, cost is
        // GetAvailableSkillUpgradeCost(2).
        levelUp = (int)LSConfig.UPGRADE_TYPE;
        if (levelC > 0 && levelUp == 0) levelUp = levelC;
        cost = skill.GetAvailableSkillUpgradeCost(levelUp);

        // The button is enabled only for a nonzero cost within TOTAL_COINS.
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

            if (skill.isActive)
            {
                UpgradeAvailable(cost, false);
            }
            upgradeCost.text = GameManager.Inst.Formate(cost);

        // When levelUp is 0 the text shows one level, whose gain is GetDPS(1) minus the current
        // DPS.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP
            + " " + (levelUp != 0 ? levelUp : 1) + " +" + GameManager.Inst.Formate(skill.GetDPS(levelUp != 0 ? levelUp : 1) - skill.DPS) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    /// <summary>
    /// Buying charges Purchase_Cost, sets the skill to active in both places and adds one level,
    /// then swaps in the level-up button.
    /// </summary>
    public void SkillActive()
    {
        SoundManager.inst.Play_ButtonPress();

        if (LSConfig.TOTAL_COINS < skill.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Skill");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("SuperTackle_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;
        btnActive.gameObject.SetActive(false);

        btnLevelUp.gameObject.SetActive(true);
        skill.Upgrade(1);
        PlayerProgress.Inst.Info.skills[id].Level++;
        LSConfig.TOTAL_COINS -= skill.Purchase_Cost;
        skill.isActive = true;
        PlayerProgress.Inst.Info.skills[id].isActive = skill.isActive;
        SkillActionController.inst.SkillUpgrade(1);
        GameManager.ReloadData();
        DiamondsEarningHandler.inst.AllSkillsActivated();
    }
    /// <summary>
    /// Charges the cost from the last SetInfo. The diamonds handler is called before skill.Upgrade,
    /// so it sees the old level.
    /// </summary>
    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("SuperTackle_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();

        upgradeParticle.Play();
        LSConfig.TOTAL_COINS -= cost;
        DiamondsEarningHandler.inst.SkillsUpgradeLevel(LSSkills.SuperTackle, skill.Level, levelUp);
        skill.Upgrade(levelUp);
        PlayerProgress.Inst.Info.skills[id].Level += levelUp;
        SkillActionController.inst.SkillUpgrade(levelUp);
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);
    }
    /// <summary>
    /// Sums upgrade costs from the current level through the first level greater than the upgrade
    /// type. With Level 5 and the type casting to 5, levels 5 and 6 are added.
    /// </summary>
    double requiredLevelUpCoin()
    {
        lvl = skill.Level;
        coinCost = 0;
        while (true)
        {
            coinCost += skill.GetUpgradeCost(lvl);

            if (lvl > (int)LSConfig.UPGRADE_TYPE)
            {
                break;
            }

            print("cost-" + coinCost + " lvl-" + lvl);
            lvl += 1;
        }
        return coinCost;
    }
}
