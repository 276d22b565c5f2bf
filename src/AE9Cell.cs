/*
 * Maintains the upgrade row for the AE_9 artefact. On an OnSetArtefect broadcast of type AE_9,
 * Create prepares the shared artefect_9 at the saved level and SetInfo updates the labels. For an
 * inactive artefact, every coin event reruns ActivationChacker, which enables the activate button
 * once the coin total covers the activation price. OnActivate pays that price, records the active
 * flag and unlocks the next entry if one exists. Upgrade pays the cached cost and adds one to the
 * saved level.
 */
using LS;
public class AE9Cell : UICell
{
	#region Local veriables

	private int id;
	AE_9 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// id 8 is this artefact's index in the saved list. Activating it targets index 9.
		id = 8;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// Only an inactive saved record gets the coin-triggered price check.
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
		if (ae.type.Equals(LSArtefects.AE_9))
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

		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_9;

		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_9)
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
		Name.text = LocalizationManager.Inst.info.ARTIFACT_9;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		// With a cost of 80 and 100 coins, the level-up button's component stays enabled. With 60
		// coins, it is disabled.
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_9;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		// The active flag is stored in PlayerProgress before ReloadData runs and before the next
		// entry is unlocked.
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// This unlocks index 9 only if the list has more than 9 entries. With no such entry,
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
		// The cost subtracted here is the one stored by the most recent SetInfo.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_9.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_9, level);
		GameManager.Inst.artefectContainer.artefect_9.UnlockOrder = 9;
		artefect = GameManager.Inst.artefectContainer.artefect_9;
		SetInfo();
	}


}
