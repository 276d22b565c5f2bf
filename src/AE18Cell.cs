/*
 * Drives the shop cell for one artefact, AE_18. It waits for GameManager's OnSetArtefect event to
 * carry the AE_18 entry, sets up the shared artefect_18 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_18 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE18Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_18 instance; it stays null until an
    /// OnSetArtefect event for AE_18 arrives.
    /// </summary>
    LS.AE_18 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 17 here, one
    /// below UnlockOrder 18, so OnActivate unlocks the following entry.
    /// </summary>
    int id;
    void Awake()
    {
        id = 17;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // The activation check follows coin events only while the saved entry is inactive; after
        // activation, only SetInfo keeps listening.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Unsubscribing a handler that was never added has no effect on a C# event, which covers
        // the case where OnEnable skipped ActivationChacker.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // Every cell is called for every OnSetArtefect event; entries of other types are ignored
        // here.
        if (ae.type.Equals(LS.LSArtefects.AE_18))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // An already active artefact skips activation, so the coin handler is removed and
                // the level-up button replaces the activate button.
                GameManager.OnCoinCollected -= ActivationChacker;

                btnActive.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(true);
                return;
            }
            else ActivationChacker();
        }
    }

    void ActivationChacker()
    {
        // Shows the activation price on the button. Because the test below is >=, a balance equal
        // to the price is enough.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_18;

       
        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_18)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // If coins are short, only interactability is turned off; whether the button is shown
            // stays unchanged.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Depends on artefect having been assigned by Create. The cost cached here is the amount
        // Upgrade later charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_18;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Switches the Button component's enabled flag; for example, with Cost 300 and 250 coins
        // it becomes false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        GameManager.OnCoinCollected -= ActivationChacker;
        // Subtracts the full activation price from the coin total with no balance check in this
        // method.
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_18;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // UnlockOrder 18 points at the entry after this one (id 17); nothing is unlocked unless
        // the list has more than 18 entries.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Puts the unlocked cell first among its siblings so it appears at the top.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Uses the cost cached by the last SetInfo, so SetInfo must have run since the last level
        // change for the current price to be charged.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Mirrors the artefact's level change in the saved progress before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Sets up the shared artefect_18 from its default value and the level supplied by the
        // OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_18.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_18, level);

        GameManager.Inst.artefectContainer.artefect_18.UnlockOrder = 18;

        artefect = GameManager.Inst.artefectContainer.artefect_18;
        SetInfo();
    }
}
