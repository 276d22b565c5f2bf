/*
 * Drives the shop cell for one artefact, AE_17. It waits for GameManager's OnSetArtefect event to
 * carry the AE_17 entry, sets up the shared artefect_17 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_17 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE17Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_17 instance; it stays null until an
    /// OnSetArtefect event for AE_17 arrives.
    /// </summary>
    LS.AE_17 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 16 here, one
    /// below UnlockOrder 17, so the unlock step in OnActivate targets the following entry.
    /// </summary>
    int id;
    void Awake()
    {
        id = 16;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // The activation check is wired to coin events only while the saved entry is inactive;
        // once it is active, only SetInfo reacts to coins.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Removing a handler that was never added does nothing for C# events, so this line also
        // holds when OnEnable skipped ActivationChacker.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // Every cell receives every OnSetArtefect call, so only the AE_17 entry is handled here.
        if (ae.type.Equals(LS.LSArtefects.AE_17))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // An active artefact needs no activation, so the coin handler is dropped and the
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
        // The button label shows the activation price. The check below uses >=, so with a price of
        // 500 and exactly 500 coins the button becomes usable.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_17;
        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_17)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // When coins fall short, only interactability changes; the button's visibility is left
            // as it was.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Reads artefect, so it depends on Create having run first. The cost cached here is the
        // amount Upgrade later charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_17;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Sets the Button component's enabled flag, not its interactable flag; with Cost 120 and
        // 100 coins it becomes false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        GameManager.OnCoinCollected -= ActivationChacker;
        // No balance check is made here; the full activation price is subtracted from the coin
        // total.
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_17;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // UnlockOrder 17 indexes the entry after this one (id 16). The guard skips the unlock when
        // the list has 17 or fewer entries.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Moves the newly unlocked cell to the top of its parent's child order.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Charges the cost cached by the last SetInfo call, not a fresh read of artefect.Cost.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Keeps the saved level in step with the artefact object before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Initialises the shared artefect_17 from its default value and the level passed in from
        // the OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_17.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_17, level);

        GameManager.Inst.artefectContainer.artefect_17.UnlockOrder = 17;

        artefect = GameManager.Inst.artefectContainer.artefect_17;
        SetInfo();
    }
}
