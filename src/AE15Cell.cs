/*
 * Drives the fifteenth artifact's cell. A set-artifact announcement from the game manager supplies
 * the saved level and flag, and the cell then rebuilds the shared model and shows either the
 * priced Active button or the level-up button. Coin-collected events rewrite the labels and, until
 * activation, recheck whether the player can afford it. OnActivate and Upgrade spend coins, save
 * to player progress and call ReloadData, and activation unlocks the artifact at UnlockOrder.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LS;

public class AE15Cell : UICell
{
    LS.AE_15 artefect;

    /// <summary>
    /// Index 14 in the saved list. With UnlockOrder 15, activation unlocks the next entry.
    /// </summary>
    int id;
    /// <summary>
    /// The cell is deactivated immediately, and its events attach only after it is enabled.
    /// </summary>
    void Awake()
    {
        id = 14;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GameManager.OnSetArtefect += GameManager_OnSetArtefect;
        GameManager.OnCoinCollected += SetInfo;
        // Attached only when saved progress shows this artifact as inactive at enable time.
        if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;

    }

    /// <summary>
    /// Detaching a handler that was never attached is a no-op, so these removals run
    /// unconditionally.
    /// </summary>
    void OnDisable()
    {
        GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
        GameManager.OnCoinCollected -= SetInfo;
        GameManager.OnCoinCollected -= ActivationChacker;
    }

    /// <summary>
    /// Only AE_15 is processed. Create builds the model before the buttons are decided because both
    /// paths read it.
    /// </summary>
    void GameManager_OnSetArtefect(ArtafectInfo ae)
    {
        if (ae.type.Equals(LSArtefects.AE_15))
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
    /// Example: a price of 5000 with 4999 coins keeps the button visible but not pressable. With
    /// 5000 coins the button becomes usable and level-up hides.
    /// </summary>
    private void ActivationChacker()
    {
        btnActive.gameObject.transform.GetChild(0).GetComponent<TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_15;
        if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_15)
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
    /// Needs artefect from Create. The cost saved here is what Upgrade spends.
    /// </summary>
    void SetInfo()
    {
        Name.text = LocalizationManager.Inst.info.ARTIFACT_15;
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
        // Unsubscribed first so later coin events cannot show the Active button again.
        GameManager.OnCoinCollected -= ActivationChacker;
        
        LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_15;
        btnActive.gameObject.SetActive(false);
        btnLevelUp.gameObject.SetActive(true);

        artefect.isActive = true;
        PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;

        GameManager.ReloadData();
        print("==========Artefect was activated->Set new upgrade value on button=============");
        // Bounds check. With UnlockOrder 15, artefects[15] is unlocked only if Count is above 15,
        // and artefectsCell[15] moves to the top.
        if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
        {
            PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
            GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
            GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();

        }

    }

    /// <summary>
    /// Deducts the cost cached at the last SetInfo, then keeps the live and saved levels matched
    /// before reloading.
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
     
        // Configures the container-held instance and keeps a reference to it, so the manager and
        // the cell share one model.
        GameManager.Inst.artefectContainer.artefect_15.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_15, level);
        GameManager.Inst.artefectContainer.artefect_15.UnlockOrder = 15;
        artefect = GameManager.Inst.artefectContainer.artefect_15;
   

        SetInfo();

    }

}
