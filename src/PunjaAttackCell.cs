/*
 * Drives one skill cell for the punja attack, bound to the shared GameManager.Inst.ls.punjaAttack
 * object and saved under the matching slot in PlayerProgress. A matching OnSetSkill event calls
 * Create, which binds the skill and fills the texts. It then shows either the level-up button or,
 * through ActivationChacker, the activate button once coins cover the purchase cost. SetInfo
 * reruns on every coin collection to recompute the inherited levelUp and cost fields, and Upgrade
 * spends exactly those values. SkillActive pays the purchase cost, counts as the first level, and
 * stops the activation listener.
 */
using System;
using LS;
using RGSDK;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PunjaAttackCell : UICell
{
    /// <summary>
    /// Stays null until a matching OnSetSkill event reaches Create; the handlers that read it
    /// assume that has happened.
    /// </summary>
    LS.PunjaAttack skill;
    /// <summary>
    /// Index into PlayerProgress.Inst.Info.skills, taken from the enum value in Awake.
    /// </summary>
    int id;

    private void OnEnable()
    {
        GameManager.OnSetSkill += GameManager_OnSetSkill;
        GameManager.OnCoinCollected += SetInfo;
        // On the first enable skill is null, so the activation listener is always added; the
        // OnSetSkill handler removes it again when the saved skill is already active.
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
        id = (int)LSSkills.PunjaAttack;
    }

    private void GameManager_OnSetSkill(Skill skl)
    {
        if (skl.type.Equals(LSSkills.PunjaAttack))
        {
            Create(skl.Level);
            if (skl.isUnlocked)
            {
                Destroy(cellDisableImg.gameObject);
            }

            if(skl.isActive)
            {
                print("Set Punja Attack Active and set the data from ls.punjaattack");
                // Without this, later coin events would call ActivationChacker and switch the
                // buttons back to the activate state.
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
        skill = GameManager.Inst.ls.punjaAttack;
        // Saved progress is overwritten from the live skill, so the ls object decides the level
        // here.
        PlayerProgress.Inst.Info.skills[id].Level = skill.Level;
        SetInfo();
    }

    void ActivationChacker()
    {
        ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
        ActiveBtnText.text = GameManager.Inst.Formate(skill.Purchase_Cost);
        UpgradeAvailable(skill.Purchase_Cost, false);
        // With 500 coins and a purchase cost of 400, the cell unlocks and shows the activate
        // button; with 300 coins the buttons keep their current state.
        if (LSConfig.TOTAL_COINS >= skill.Purchase_Cost)
        {
            // Unlocking is one-way and is also written to saved progress; the check keeps the
            // overlay from being destroyed a second time.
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
        Name.text = LocalizationManager.Inst.info.PUNJA_ATTACK;
        Level.text = LocalizationManager.Inst.info.LEVEL+"-" + skill.Level;
        DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(skill.DPS);

        int max = skill.AvailableUpgradeCount;
        // The upgrade type, cast to int, is the number of levels per click, and 0 means "as many
        // as available". With type 0 and 3 available, levelUp becomes 3. With type 10, levelUp is
        // 10 whatever is available. With type 0 and none available, it stays 0.
        levelUp = (int)LSConfig.UPGRADE_TYPE;

        if (max > 0 && levelUp == 0)
        {
            levelUp = max;
        }
        cost = skill.GetAvailableSkillUpgradeCost(levelUp);

        // A zero cost also disables the button, so a purchase with nothing to buy cannot be
        // clicked.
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
        // When levelUp is 0 the label uses 1 level. The gain shown is the DPS after that many
        // levels minus the current DPS.
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp + " " : 1+ " ") + "+" + GameManager.Inst.Formate(skill.GetDPS(levelUp != 0 ? levelUp : 1) - skill.DPS) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }
    public void SkillActive()
    {
        SoundManager.inst.Play_ButtonPress();
        // Coins are checked again here because the button is not hidden when coins drop after it
        // was shown.
        if (LSConfig.TOTAL_COINS < skill.Purchase_Cost)
        {
            AlertMsg.Inst.Show("You don't have enough coins to active the Skill");
            return;
        }
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("PunjaAttack_Active_btn");
        GameManager.OnCoinCollected -= ActivationChacker;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);

        // Activation counts as the first upgrade: the skill and the saved level each rise by one.
        skill.Upgrade(1);
        PlayerProgress.Inst.Info.skills[id].Level++;

        LSConfig.TOTAL_COINS -= skill.Purchase_Cost;
        skill.isActive = true;
        PlayerProgress.Inst.Info.skills[id].isActive = skill.isActive;

        SkillActionController.inst.SkillUpgrade(1);
        Tutorial_SkillActivate();
        GameManager.ReloadData();
        DiamondsEarningHandler.inst.AllSkillsActivated();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("PunjaAttack_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();
        upgradeParticle.Play();

        // Spends the cost and levelUp last computed by SetInfo, without checking coins again; this
        // relies on SetInfo having disabled the button when the cost could not be paid.
        LSConfig.TOTAL_COINS -= cost;
        // Reports the level from before the upgrade, so this call must come before skill.Upgrade.
        DiamondsEarningHandler.inst.SkillsUpgradeLevel(LSSkills.PunjaAttack, skill.Level, levelUp);
        skill.Upgrade(levelUp);
        PlayerProgress.Inst.Info.skills[id].Level += levelUp;

        SkillActionController.inst.SkillUpgrade(levelUp);

        GameManager.ReloadData();
        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);
    }

    void Tutorial_SkillActivate()
    {
        // Acts only while the tutorial runs and only the first time, because SetSkillActivate
        // marks the step as done.
        if (!TutorialManager.inst.IsTutorial)
        {
            return;
        }
        if (TutorialManager.inst.IsSkillActivate())
        {
            return;
        }
        TutorialManager.inst.SetSkillActivate();
        TutorialManager.inst.HideLesson();
        TutorialManager.inst.lSUIController.CloseContent();
        TutorialManager.inst.SetState(TutorialState.Skill_Play);

    }
}
