/*
 * Runs the row UI for the AE_7 artefact. A matching OnSetArtefect broadcast triggers Create, which
 * sets the shared artefect_7 to the saved level and assigns it before SetInfo writes the labels.
 * An inactive artefact has ActivationChacker hooked to coin events, which enables the activate
 * button once coins cover the price. OnActivate deducts that price, records isActive and unlocks
 * the following entry in the list. Upgrade deducts the cached cost, upgrades the object and
 * increments the saved level.
 */
using LS;
public class AE7Cell : UICell
{
	#region Local veriables

	private int id;
	AE_7 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// id 6 is this artefact's slot in the saved list, one below the UnlockOrder of 7 set in
		// Create.
		id = 6;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// Coin events run the activation check only for an inactive saved record.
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
		if (ae.type.Equals(LSArtefects.AE_7))
		{
			Create(ae.Level);
			if (ae.isActive)
			{
				// Already active: the price check is dropped and the level-up button is shown in
				// place of the activate button.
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

		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_7;

		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_7)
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
		Name.text = LocalizationManager.Inst.info.ARTIFACT_7;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		// The level-up button's component is disabled whenever the cost is greater than the coins
		// held. Equal amounts keep it enabled.
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_7;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// This unlocks index 7 only when the list has more than 7 entries. Otherwise nothing is
		// unlocked.
		if (PlayerProgress.Inst.Info.artefects.Count > artefect.UnlockOrder)
		{
			PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder].isUnlocked = true;
			GameManager.Inst.UnlockArtefect(PlayerProgress.Inst.Info.artefects[artefect.UnlockOrder]);
			GameManager.Inst.artefectsCell[artefect.UnlockOrder].transform.SetAsFirstSibling();
		}
	}

	public void Upgrade()
	{
		// This spends the cost cached by the previous SetInfo, which matches the price displayed
		// on the button.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_7.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_7, level);
		GameManager.Inst.artefectContainer.artefect_7.UnlockOrder = 7;
		artefect = GameManager.Inst.artefectContainer.artefect_7;
		SetInfo();
	}


}
