/*
 * Runs one artifact's entry in a list of upgrade cells. When the game manager announces this
 * artifact's saved data, the entry rebuilds the shared model and shows either an Active button
 * priced at the default value or a level-up button. Coin events refresh the labels and, until the
 * artifact is active, re-check affordability. Activation and upgrades spend coins, write to saved
 * progress and reload, and activation also unlocks the entry at UnlockOrder.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LS;

public class AE10Cell : UICell
{
    LS.AE_10 artefect;

    /// <summary>
    /// Index into PlayerProgress.Inst.Info.artefects. Here it is 9, one below UnlockOrder 10, so
    /// activating this entry unlocks the next one.
    /// </summary>
    int id;
    /// <summary>
    /// Hides the cell at start, so it joins events only once something enables it.
    /// </summary>
    void Awake()
    {
        id = 9;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // The saved isActive flag is read at enable time, and the affordability check is hooked up
        // only while it is false.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;

    }

    /// <summary>
    /// Removing a handler that was never added does nothing in C#, so all three are removed without
    /// checks.
    /// </summary>
    void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
    }

    /// <summary>
    /// Every cell gets every announcement, and this one reacts only to AE_10. Create must run first
    /// because the button logic and SetInfo read the model it assigns.
    /// </summary>
    void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        if (ae.type.Equals(LSArtefects.AE_10))
        {
            Create(ae.Level);

            if (ae.isActive)
            {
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



    /// <summary>
    /// Example: with a price of 500 and 499 coins, the button stays visible but cannot be pressed.
    /// At 500 coins it is shown and enabled, and level-up is hidden.
    /// </summary>
    private void ActivationChacker()
    {
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_10;
        if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_10)
        {
            btnActive.gameObject.SetActive(true);
            btnActive.interactable = true;
            btnLevelUp.gameObject.SetActive(false);
        }
        else
        {
            btnActive.interactable = false;
        }

    }


    /// <summary>
    /// Needs artefect to be set by Create. The cost cached here is what Upgrade later spends.
    /// </summary>
    void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.ARTIFACT_10;
        Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
        DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
        cost = artefect.Cost;
        btnLevelUp.enabled=(artefect.Cost <= LSConfig.TOTAL_COINS);
        upgradeCost.text = GameManager.Inst.Formate(cost);
        RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
        LSUIManager.inst.SetCoinText();
    }

    public void OnActivate()
    {

        // Unhooked first so later coin events cannot show the Active button again.
        GameManager.OnCoinCollected -= ActivationChacker;

        LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_10;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);

        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;

        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // Guards the index. The next artifact is unlocked only if the list has an entry at
        // UnlockOrder.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();

        }

    }

    /// <summary>
    /// Spends the cost cached by the last SetInfo, then raises both the live model and the saved
    /// level before reloading.
    /// </summary>
    public void Upgrade()
    {
        LSConfig.TOTAL_COINS -= cost;
        artefect.Upgrade();
        PlayerProgress.Inst.Info.artefects[id].Level++;
        GameManager.ReloadData();
    }

  
 

    void Create(int level)
    {
        // Sets up the instance held in the game manager's container, so this cell and the manager
        // work on one shared model.
        GameManager.Inst.artefectContainer.artefect_10.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_10, level);
        GameManager.Inst.artefectContainer.artefect_10.UnlockOrder = 10;
        artefect = GameManager.Inst.artefectContainer.artefect_10;
        SetInfo();

    }

}
