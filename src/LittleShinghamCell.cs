/*
 * Keeps the upgrade cell for LittleSingham's tap damage in step with the coin balance. Start takes
 * the hero from GameManager.Inst.ls, and SetInfo then runs at start and on every coin event to
 * refresh level, damage, cost and button state. Unlike the friend cells, it has no activation
 * step, and it always reports to the notification as non-hero.
 */
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LittleShinghamCell : UICell
{
    private LS.LittleShingham ls;
    private int id;

    public static double lsCurrentDPS;

    [SerializeField]
    Animator lsAnimator;

    void OnEnable()
    {
        GameManager.OnCoinCollected += SetInfo;
    }

    void OnDisable()
    {
        GameManager.OnCoinCollected -= SetInfo;
    }

    void Awake()
    {
        id = (int)LSHeros.LittleSingham;
    }

    private void Start()
    {
        ls = GameManager.Inst.ls;
        SetInfo();
    }

    private void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.LITTLE_SINGHAM;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + ls.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.TAP + " " + LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(ls.DPS);
        lsCurrentDPS = ls.DPS;
        int count = ls.AvailableUpgradeCount;
        // Uses UPGRADE_TYPE rather than the sub-hero setting; a zero type takes the count from
        // AvailableUpgradeCount, so count 4 gives levelUp 4.
        levelUp = (int)LSConfig.UPGRADE_TYPE;

        if (count > 0 && levelUp == 0)
        {
            levelUp = count;
        }

        cost = ls.GetAvailableSinghamUpgradeCost(levelUp);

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


        UpgradeAvailable(cost, false);      
        // Cost and DPS go to Formate without the rounding the friend cells apply.
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + ((levelUp != 0) ? levelUp : 1) + " +" + GameManager.Inst.Formate(ls.GetDPS((levelUp != 0) ? levelUp : 1) - ls.DPS) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void Upgrade()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("Singham_level_upgrade_btn");
        SoundManager.inst.Play_ButtonPress();

        upgradeParticle.Play();

        LSConfig.TOTAL_COINS -= cost;

        // Receives the level before ls.Upgrade raises it.
        DiamondsEarningHandler.inst.SinghamLevelReached(ls.Level, levelUp);
        ls.Upgrade(levelUp);
        PlayerProgress.Inst.Info.heros[id].Level += levelUp;
        GameManager.ReloadData();

        iTween.PunchScale(icon.gameObject, new Vector3(.3f, .3f, 0), .4f);

        TutorialAction();
    }

    private void TutorialAction()
    {
        // Only the first tap upgrade during the tutorial advances it to BuyClick; later upgrades
        // leave the tutorial state alone.
        if (TutorialManager.inst.IsTutorial && !TutorialManager.inst.IsTapUpgradeBtnClicked())
        {
            TutorialManager.inst.SetTapUpgradeBtnClicked();
            TutorialManager.inst.HideLesson();
            TutorialManager.inst.SetState(TutorialState.BuyClick);
        }
    }
}
