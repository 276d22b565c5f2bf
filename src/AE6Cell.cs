/*
 * Controls the UI cell for the AE_6 artefact. A matching OnSetArtefect event makes Create load the
 * shared artefect_6 object at the stored level, then SetInfo fills the labels. While the artefact
 * is inactive, every coin event reruns ActivationChacker. That method shows and enables the
 * activate button when coins reach the activation price, and otherwise only makes it
 * non-interactable. OnActivate pays that price, persists the active flag and unlocks the next
 * entry. Upgrade pays the cached cost and bumps the stored level.
 */
using LS;
public class AE6Cell : UICell
{
	#region Local veriables

	private int id;
	AE_6 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// id 5 points at this artefact's saved record. The entry unlocked on activation is index
		// 6.
		id = 5;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// This subscription is made only for a record that is not yet active, so active cells do
		// no price checks on coin changes.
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
		if (ae.type.Equals(LSArtefects.AE_6))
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

		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_6;

		// Activation requires the coin total to be at least the price. At exactly the price, the
		// button becomes clickable.
		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_6)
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
		Name.text = LocalizationManager.Inst.info.ARTIFACT_6;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		// enabled is set false when the cost exceeds the coins, for example a cost of 300 against
		// 250 coins.
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_6;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		// The active flag is copied into the saved progress record so that the next OnEnable skips
		// the price-check subscription.
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// This unlocks index 6 only if the list has more than 6 entries. With no next artefact,
		// nothing is unlocked.
		if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
		{
			PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
			GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
			GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
		}
	}

	public void Upgrade()
	{
		// cost is the value that the latest SetInfo read from artefect.Cost.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_6.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_6, level);
		GameManager.Inst.artefectContainer.artefect_6.UnlockOrder = 6;
		artefect = GameManager.Inst.artefectContainer.artefect_6;
		SetInfo();
	}


}
