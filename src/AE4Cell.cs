/*
 * Manages one artefact's row in the upgrade list. When GameManager raises OnSetArtefect with a
 * record of type AE_4, Create sets up the shared artefect_4 object at the saved level and SetInfo
 * fills in the labels. While the artefact is inactive, each coin-collected event reruns
 * ActivationChacker to compare the coin total with the activation price. OnActivate pays that
 * price, saves the active flag and unlocks the next list entry. Upgrade spends the cost cached by
 * the last SetInfo and raises the saved level.
 */
using LS;
public class AE4Cell : UICell
{
	#region Local veriables

	private int id;
	AE_4 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// id indexes PlayerProgress's artefects list and is one below the UnlockOrder that Create
		// sets, so activating entry 3 unlocks entry 4.
		id = 3;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// The price check is hooked to coin events only while the saved record is inactive. The
		// active branch of GameManager_OnSetArtefect and OnActivate both unhook it again.
		if (!PlayerProgress.Inst.Info.artefects[id].isActive) GameManager.OnCoinCollected += ActivationChacker;
	}
	void OnDisable()
	{
		GameManager.OnSetArtefect -= GameManager_OnSetArtefect;
		GameManager.OnCoinCollected -= SetInfo;
		GameManager.OnCoinCollected -= ActivationChacker;
	}

	void GameManager_OnSetArtefect(ArtafectInfo ae)
	{
		//Check artifect for type
		if (ae.type.Equals(LSArtefects.AE_4))
		{
			Create(ae.Level);
			if (ae.isActive)
			{
				GameManager.OnCoinCollected -= ActivationChacker;
				btnActive.gameObject.SetActive(false);
				btnLevelUp.gameObject.SetActive(true);
			}
			else
				ActivationChacker();
		}
	}

	void ActivationChacker()
	{

		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_4;

		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_4)
		{
			btnActive.gameObject.SetActive(true);
			btnActive.interactable = true;
			btnLevelUp.gameObject.SetActive(false);
		}
		else
			btnActive.interactable = false;
	}
	void SetInfo()
	{
		Name.text = LocalizationManager.Inst.info.ARTIFACT_4;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		// This uses enabled, not interactable. With a cost of 50 and 40 coins, the button stays
		// visible but the component is switched off.
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_4;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// This unlocks entry UnlockOrder, here index 4, only when the list has more than 4
		// entries. With no next artefact, nothing is unlocked.
		if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
		{
			PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
			GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
			// Moving the unlocked cell to first sibling puts it at the top of its parent's layout
			// order.
			GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
		}
	}


	public void Upgrade()
	{
		// cost holds whatever the most recent SetInfo read from artefect.Cost, so the amount
		// deducted is the price the label showed.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_4.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_4, level);
		GameManager.Inst.artefectContainer.artefect_4.UnlockOrder = 4;
		artefect = GameManager.Inst.artefectContainer.artefect_4;
		SetInfo();
	}


}
