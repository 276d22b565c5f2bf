/*
 * Drives the scarf strike row of the skill screen: it binds to the shared skill object in
 * GameManager.Inst.ls, shows its name, level, damage and next upgrade cost, and lets the player
 * buy the skill and then level it with coins. OnSetSkill hands every skill to every cell, and only
 * the matching one binds. From then on, OnCoinCollected refreshes the labels and, until the skill
 * is bought, rechecks the buy button. Upgrade spends the level count and cost that SetInfo last
 * stored.
 */
using LS;
using UnityEngine;
using UnityEngine.UI;

public class ScarfStrikeCell : UICell
{
    LS.ScarfStrike skill;
    int id;
    int lvl;
    double coinCost;

    /// <summary>
    /// skill is null only before the first OnSetSkill, so the activation check is subscribed on
    /// enable unless the skill is already bought.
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
        btnActive.interactable = true;
        id = (int)LSSkills.ScarfStrike;
    }
    /// <summary>
    /// The type test keeps only scarf strike. A bought skill drops the coin-driven check and shows
    /// the level-up button; otherwise the check runs once now instead of waiting for the next coin.
    /// </summary>
    private void GameManager_OnSetSkill(Skill skl)
    {
        if (skl.type.Equals(LSSkills.ScarfStrike))
        {
            Create(skl.Level);
            if (skl.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }
            if (skl.isActive)
            {
                print("Set super tackle Active and set the data from ls Scarf Strike");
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
        skill = GameManager.Inst.ls.scarfStrike;
        PlayerProgress.Inst.Info.skills[id].Level = skill.Level;
        SetInfo();
    }
    /// <summary>
    /// Runs on each coin pickup until purchase. Once TOTAL_COINS reaches Purchase_Cost, the skill
    /// is unlocked in both the skill and saved progress, and the buy button replaces the level-up
    /// button. There is no branch that hides it again if coins later fall.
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
        Name.text = LocalizationManager.Inst.info.SCARF_STRIKE;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + skill.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(skill.DPS); 

        int levelC = skill.AvailableUpgradeCount;
        // levelUp is the number of levels one press buys. When the upgrade type casts to 0 and
        // levels are available, it takes that count: with AvailableUpgradeCount 3, levelUp is 3
        // and cost is GetAvailableSkillUpgradeCost(3).
        levelUp = (int)LSConfig.UPGRADE_TYPE;
        if (levelC > 0 && levelUp == 0) levelUp = levelC;
            cost = skill.GetAvailableSkillUpgradeCost(levelUp);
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

        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP
            + " " + (levelUp!=0?levelUp:1) + " +" + GameManager.Inst.Formate(skill.GetDPS(levelUp!=0?levelUp:1) - skill.DPS) + " "+LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    /// <summary>
    /// Buying counts as the first level. Both the skill and the saved level rise by one, and the
    /// skill is marked active in both before GameManager reloads.
    /// </summary>
    public void SkillActive()
    {
        SoundManager.inst.Play_ButtonPress();

        if (LSConfig.TOTAL_COINS < skill.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Skill");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("ScarfStrike_Active_btn");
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
    /// There is no coin check here; the button is interactable only when SetInfo found cost nonzero
    /// and within TOTAL_COINS. The diamonds handler gets the level from before skill.Upgrade raises
    /// it.
    /// </summary>
    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("ScarfStrike_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();

        upgradeParticle.Play();
        LSConfig.TOTAL_COINS -= cost;
        DiamondsEarningHandler.inst.SkillsUpgradeLevel(LSSkills.ScarfStrike, skill.Level,levelUp);
        skill.Upgrade(levelUp);
        PlayerProgress.Inst.Info.skills[id].Level += levelUp;
        SkillActionController.inst.SkillUpgrade(levelUp);
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);
    }
    /// <summary>
    /// Sums GetUpgradeCost from the current level up to and including the first level above the
    /// upgrade type. With Level 3 and the type casting to 5, levels 3 to 6 are added, and the loop
    /// stops when 6 &gt; 5.
    /// </summary>
    double requiredLevelUpCoin()
    {
        lvl = skill.Level;
        coinCost = 0;
        while (true)
        {
            coinCost += skill.GetUpgradeCost(lvl);

            if(lvl>(int)LSConfig.UPGRADE_TYPE)
            {
                break;
            }
            print("cost-" + coinCost + " lvl-" + lvl);
            lvl += 1;
        }
        return coinCost;
    }
}
