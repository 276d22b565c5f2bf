/*
 * Drives the list row for the AE_5 artefact. On a matching OnSetArtefect broadcast, Create
 * configures the shared artefect_5 instance for the saved level and SetInfo refreshes the name,
 * level, DPS and cost text. Until activation, each coin event reruns ActivationChacker, which
 * reveals the activate button once enough coins exist. OnActivate charges the activation price,
 * stores isActive and unlocks the next entry. Upgrade charges the cached cost and increments the
 * saved level. Event hooks are added in OnEnable and removed in OnDisable.
 */
using LS;
public class AE5Cell : UICell
{
	#region Local veriables

	private int id;
	AE_5 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// Index 4 in the saved artefects list. UnlockOrder in Create is 5, the entry directly
		// after it.
		id = 4;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// An artefact that is already active skips the coin-driven price check entirely.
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
		if (ae.type.Equals(LSArtefects.AE_5))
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

		// The button label shows the fixed activation price, which is the default value for AE_5,
		// not the upgrade cost.
		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_5;

		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_5)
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
		Name.text = LocalizationManager.Inst.info.ARTIFACT_5;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		// Upgrading stays possible only while the cost is at or below the coin total. For example,
		// a cost of 120 with 120 coins keeps the button enabled.
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_5;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// The next entry, index 5, is unlocked only when the list holds more than 5 entries.
		// Otherwise nothing is unlocked.
		if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
		{
			PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
			GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
			// SetAsFirstSibling moves the newly unlocked cell to the top of the container's
			// children.
			GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
		}
	}

	public void Upgrade()
	{
		// The deduction uses the cost field that the last SetInfo stored, not a fresh read from
		// artefect.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_5.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_5, level);
		GameManager.Inst.artefectContainer.artefect_5.UnlockOrder = 5;
		artefect = GameManager.Inst.artefectContainer.artefect_5;
		SetInfo();
	}


}
