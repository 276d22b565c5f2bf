/*
 * Drives the shop cell for one artefact, AE_3. It waits for GameManager's OnSetArtefect event to
 * carry the AE_3 entry, sets up the shared artefect_3 object from its default value and saved
 * level, and then shows either an activate button priced at artefectsDefaultValus.AE_3 or a
 * level-up button. Coin events refresh the texts and, while the artefact is inactive, the activate
 * button. Activating and upgrading both spend LS.LSConfig.TOTAL_COINS, write to PlayerProgress and
 * call GameManager.ReloadData. Activation also unlocks the list entry at UnlockOrder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AE3Cell : UICell
{
    /// <summary>
    /// Assigned by Create from GameManager's shared artefect_3 instance; it stays null until an
    /// OnSetArtefect event for AE_3 arrives.
    /// </summary>
    LS.AE_3 artefect;
    /// <summary>
    /// Index of this artefact's entry in PlayerProgress.Inst.Info.artefects. It is 2 here, one
    /// below UnlockOrder 3, so activation unlocks entry 3.
    /// </summary>
    int id;
    void Awake()
    {
        id = 2;
        // The cell starts hidden.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // The activation check listens to coin events only while the saved entry is inactive.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
    }
    private void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        // Detaching an absent handler is a no-op for C# events, so this line holds whether or not
        // OnEnable attached ActivationChacker.
        GameManager.OnCoinCollected -= ActivationChacker;
    }
    private void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        // Every cell hears every OnSetArtefect call; this cell reacts only to AE_3.
        if (ae.type.Equals(LS.LSArtefects.AE_3))
        {
            Create(ae.Level);
            if (ae.isActive)
            {
                // An active artefact stops the activation check and shows the level-up button
                // instead of the activate button.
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
        // The label shows the activation price. Because of >= below, a price of 200 with 200 coins
        // enables the button.
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_3;


        if (LS.LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_3)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            // With too few coins, only interactability is switched off; visibility is unchanged.
            btnActive.interactable = false;
        }
    }

    void SetInfo()
    {
        // Relies on artefect having been assigned by Create. The cost cached here is the amount
        // Upgrade later charges.
        Name.text = LocalizationManager.Inst.info.ARTIFACT_3;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);

        cost = artefect.Cost;
        // Sets the Button component's enabled flag; with Cost 75 and 70 coins it is false.
        btnLevelUp.enabled = artefect.Cost <= LS.LSConfig.TOTAL_COINS;
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;

        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {
        GameManager.OnCoinCollected -= ActivationChacker;
        // The full activation price is deducted with no balance check in this method.
        LS.LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_3;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);
        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // UnlockOrder 3 indexes the entry after this one (id 2); nothing is unlocked unless the
        // list has more than 3 entries.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            // Moves the unlocked cell to the front of its parent's child order.
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
        }
    }

    public void Upgrade()
    {
        // Deducts the cost that the last SetInfo call cached.
        LS.LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        // Keeps the saved level equal to the artefact's level before the data is reloaded.
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

    void Create(int level)
    {
        // Sets up the shared artefect_3 from its default value and the level passed by the
        // OnSetArtefect event.
        GameManager.Inst.artefectContainer.artefect_3.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_3, level);

        GameManager.Inst.artefectContainer.artefect_3.UnlockOrder = 3;

        artefect = GameManager.Inst.artefectContainer.artefect_3;
        SetInfo();
    }
}
