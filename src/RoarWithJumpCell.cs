/*
 * Drives the roar-with-jump skill cell, bound to GameManager.Inst.ls.roarWithJump and saved under
 * the RoarAttack slot in PlayerProgress. The flow matches the other skill cells. OnSetSkill leads
 * to Create and then to either the level-up button or the activation check. SetInfo recomputes
 * levelUp and cost on each coin collection, and Upgrade spends them. SkillActive pays the purchase
 * cost, counts as the first level, and stops the activation listener. A private helper sums
 * per-level upgrade costs into shared fields.
 */
using System;
using LS;
using RGSDK;
using UnityEngine;

public class RoarWithJumpCell : UICell
{
    LS.RoarWithJump skill;
    /// <summary>
    /// The id indexes saved skills; lvl is a scratch counter overwritten by requiredLevelUpCoin.
    /// </summary>
    int id,lvl;
    /// <summary>
    /// Running total for requiredLevelUpCoin, reset to zero at the start of each call.
    /// </summary>
    double coinCost;
    private void OnEnable()
    {
        GameManager.OnSetSkill += GameManager_OnSetSkill;
        GameManager.OnCoinCollected += SetInfo;
        // The activation listener is added while the skill is unknown or inactive, and removed
        // once activation happens.
        if (skill == null || !skill.isActive) GameManager.OnCoinCollected += ActivationChacker;
    }

    private void OnDisable()
    {
        GameManager.OnSetSkill -= GameManager_OnSetSkill;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
    }

    void Awake()
    {
        id = (int)LSSkills.RoarAttack;
    }

    private void GameManager_OnSetSkill(Skill skl)
    {
        if (skl.type.Equals(LSSkills.RoarAttack))
        {
            Create(skl.Level);
            if (skl.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }

            if(skl.isActive)
            {
                print("Set RoarWothJump Active and set the data from ls.roarWithJump");

                // Stops coin events from showing the activate button again for a skill that is
                // already active.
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
        skill = GameManager.Inst.ls.roarWithJump;
        // Copies the live skill level into saved progress so that both report the same level.
        PlayerProgress.Inst.Info.skills[id].Level = skill.Level;
        SetInfo();
    }

    void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(skill.Purchase_Cost);
        UpgradeAvailable(skill.Purchase_Cost, false);
        // Example: with 800 coins and a purchase cost of 800, the cell unlocks and the activate
        // button appears.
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

    void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.ROAR_WITH_JUMP;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + skill.Level;
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(skill.DPS);

        int max = skill.AvailableUpgradeCount;
        levelUp = (int)LSConfig.UPGRADE_TYPE;

        // An upgrade type of 0 means buy every available level, for example 4 when four are
        // affordable; any other type is used as a fixed count.
        if (max > 0 && levelUp == 0)
        {
            levelUp = max;
        }
        cost = skill.GetAvailableSkillUpgradeCost(levelUp);

        // A cost of zero or below disables the button, as does a cost above the current coins.
        if (cost > LSConfig.TOTAL_COINS || cost <= 0)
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
        // A levelUp of 0 is shown as 1, and the DPS gain is worked out for that one level.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp + " " : 1+ " ") + "+" + GameManager.Inst.Formate(skill.GetDPS(levelUp != 0 ? levelUp : 1) - skill.DPS) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }
    public void SkillActive()
    {
        SoundManager.inst.Play_ButtonPress();
        if (LSConfig.TOTAL_COINS < skill.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Skill");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("RoarAttack_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);

        skill.Upgrade(1);
        // Keeps the saved level equal to the skill level after the one-level activation upgrade.
        PlayerProgress.Inst.Info.skills[id].Level++;

        LSConfig.TOTAL_COINS -= skill.Purchase_Cost;
        skill.isActive = true;
        PlayerProgress.Inst.Info.skills[id].isActive = skill.isActive;

        SkillActionController.inst.SkillUpgrade(1);
        GameManager.ReloadData();
        DiamondsEarningHandler.inst.AllSkillsActivated();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("RoarAttack_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();

        // Uses the cost from the most recent SetInfo, so the button state set there is what limits
        // spending.
        LSConfig.TOTAL_COINS-=cost;
        // Must run before skill.Upgrade so that it receives the level from before the upgrade.
        DiamondsEarningHandler.inst.SkillsUpgradeLevel(LSSkills.RoarAttack, skill.Level, levelUp);
        skill.Upgrade(levelUp);
        PlayerProgress.Inst.Info.skills[id].Level += levelUp;

        SkillActionController.inst.SkillUpgrade(levelUp);

         GameManager.ReloadData();
        iTween.PunchScale(icon.gameObject, new Vector3(.3f,.3f,0),.4f);
    }
    private double requiredLevelUpCoin(){
        lvl = skill.Level;
        coinCost = 0;
        // Adds the cost of the current level, then each next level, stopping after the first level
        // above the upgrade type. From level 3 with type 5, it sums the costs for levels 3 to 6.
        // From level 7, it adds only level 7.
        while (true)
        {
            coinCost += skill.GetUpgradeCost(lvl);
            if((int) LSConfig.UPGRADE_TYPE <lvl){
                break;  
            }
            print("cost-"+coinCost+" lvl-"+lvl);
            lvl+=1;
        }
        return coinCost;
    }
}
