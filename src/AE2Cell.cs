/*
 * Drives the shop cell for one artefact, AE_2. It waits for GameManager's OnSetArtefect event to
 * carry the AE_2 entry, sets up the shared artefect_2 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_2 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE2Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_2 instance; it stays null until an
    /// OnSetArtefect event for AE_2 arrives.
    /// </summary>
    LS.AE_2 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 1 here, one
    /// below UnlockOrder 2, so activation unlocks entry 2.
    /// </summary>
    int id;
    void Awake()
    {
        id = 1;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // ActivationChacker is tied to coin events only while the saved entry is inactive.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Removing a handler that is not attached changes nothing on a C# event, so this holds
        // after either branch in OnEnable.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // OnSetArtefect reaches every cell; this one handles only AE_2.
        if (ae.type.Equals(LS.LSArtefects.AE_2))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // Once the artefact is active, the activation check is detached and the level-up
                // button replaces the activate button.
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
        // The button label shows the activation price. The >= check below enables the button when
        // coins exactly equal the price.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_2;


        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_2)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // A short balance only disables interaction and leaves visibility alone.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Reads artefect, so Create must have run first. The cost cached here is the amount
        // Upgrade later charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_2;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Sets the Button component's enabled flag; with Cost 60 and 50 coins it is false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        GameManager.OnCoinCollected -= ActivationChacker;
        // The buttons swap before the coins are deducted; both steps finish before ReloadData
        // runs.
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_2;
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // UnlockOrder 2 indexes the entry after this one (id 1); the unlock needs more than 2
        // entries in the list.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Places the unlocked cell first among its siblings.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Spends the cost cached by the last SetInfo call.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Brings the saved level in line with the upgraded artefact before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Initialises the shared artefect_2 from its default value and the level from the
        // OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_2.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_2, level);

        GameManager.Inst.artefectContainer.artefect_2.UnlockOrder = 2;

        artefect = GameManager.Inst.artefectContainer.artefect_2;
        SetInfo();
    }
}
