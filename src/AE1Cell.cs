/*
 * Drives the shop cell for one artefact, AE_1. It waits for GameManager's OnSetArtefect event to
 * carry the AE_1 entry, sets up the shared artefect_1 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_1 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE1Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_1 instance; it stays null until an
    /// OnSetArtefect event for AE_1 arrives.
    /// </summary>
    LS.AE_1 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 0 here, one
    /// below UnlockOrder 1, so activation unlocks entry 1.
    /// </summary>
    int id;
    void Awake()
    {
        id = 0;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // The activation check is subscribed to coin events only while the saved entry is
        // inactive.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Unsubscribing a handler that is not attached is a no-op for C# events, so this holds
        // whichever branch OnEnable took.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // Each OnSetArtefect call reaches every cell; this cell responds only to AE_1.
        if (ae.type.Equals(LS.LSArtefects.AE_1))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // For an active artefact, the coin-driven activation check is detached and the
                // level-up button replaces the activate button.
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
        // Puts the activation price on the button label. With >= below, a balance equal to the
        // price enables activation.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_1;

       
        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_1)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // When coins are short, only interactability is turned off; visibility stays as
            // before.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Uses artefect, which Create assigns. The cost cached here is the amount Upgrade later
        // charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_1;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString(); ;
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Sets the Button component's enabled flag; with Cost 40 and 30 coins it is false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP +" 1 +" + GameManager.Inst.Formate(artefect.DPS)+" "+LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
    
        GameManager.OnCoinCollected -= ActivationChacker;
        // No balance check is made here; the full activation price is deducted.
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_1;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = true;
        GameManager.ReloadData();

        // UnlockOrder 1 indexes the entry after this one (id 0); the unlock is skipped if the list
        // has only one entry or none.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Moves the unlocked cell to the top of its parent's child order.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Deducts the cost cached by the last SetInfo call.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Increments the saved level to match artefect.Upgrade before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level ++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Initialises the shared artefect_1 from its default value and the level sent with the
        // OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_1.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_1, level);

        GameManager.Inst.artefectContainer.artefect_1.UnlockOrder = 1;

        artefect = GameManager.Inst.artefectContainer.artefect_1;
        SetInfo();
    }
}
