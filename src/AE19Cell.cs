/*
 * Drives the shop cell for one artefact, AE_19. It waits for GameManager's OnSetArtefect event to
 * carry the AE_19 entry, sets up the shared artefect_19 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_19 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE19Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_19 instance; it is null until an
    /// OnSetArtefect event for AE_19 arrives.
    /// </summary>
    LS.AE_19 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 18 here, one
    /// below UnlockOrder 19, so activation unlocks the following entry.
    /// </summary>
    int id;
    void Awake()
    {
        id = 18;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // ActivationChacker listens to coin events only while the saved entry is not yet active.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Removing an absent handler from a C# event does nothing, so this line works even if
        // OnEnable never added ActivationChacker.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // All cells receive each OnSetArtefect call; this cell acts only on the AE_19 entry.
        if (ae.type.Equals(LS.LSArtefects.AE_19))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // An active artefact no longer needs the activation check, so the handler is
                // removed and the level-up button replaces the activate button.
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
        // The label carries the activation price. The >= test below means, for example, a price of
        // 900 with 900 coins enables the button.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_19;

       
        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_19)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // A short balance only makes the button non-interactable; its visibility is not
            // touched.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Requires artefect to be set by Create first. The cost cached here is the amount Upgrade
        // later charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_19;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Changes the Button component's enabled flag; with Cost 80 and 79 coins it is false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        GameManager.OnCoinCollected -= ActivationChacker;
        // The activation price is subtracted without a balance check in this method.
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_19;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // UnlockOrder 19 indexes the entry after this one (id 18); the unlock runs only when the
        // list has more than 19 entries.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Moves the newly unlocked cell to the first position among its siblings.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Charges the cost that the last SetInfo call cached.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Keeps the saved level matching the artefact object before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Initialises the shared artefect_19 from its default value and the level carried by the
        // OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_19.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_19, level);

        GameManager.Inst.artefectContainer.artefect_19.UnlockOrder = 19;

        artefect = GameManager.Inst.artefectContainer.artefect_19;
        SetInfo();
    }
}
