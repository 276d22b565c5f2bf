/*
 * Handles the list row for the AE_8 artefact. When OnSetArtefect carries an AE_8 record, Create
 * configures the shared artefect_8 at that level and SetInfo shows its stats and cost. Until the
 * artefact is active, each coin-collected event calls ActivationChacker, which makes the activate
 * button usable when the coin total reaches the price. OnActivate spends that price, saves the
 * active state and unlocks the next entry. Upgrade spends the cached cost and increments the saved
 * level.
 */
using LS;
public class AE8Cell : UICell
{
	#region Local veriables

	private int id;
	AE_8 artefect;

	#endregion Local veriables


	// Use this for initialization
	void Awake()
	{
		// This indexes the saved artefects list at 7. Activation unlocks index 8, which is
		// UnlockOrder.
		id = 7;
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		GameManager.OnSetArtefect += GameManager_OnSetArtefect;
		GameManager.OnCoinCollected += SetInfo;
		// The activation check is subscribed only while the saved record is inactive.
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
		if (ae.type.Equals(LSArtefects.AE_8))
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

		btnActive.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = "Active-" + GameManager.Inst.artefectsDefaultValus.AE_8;

		// The button is shown and made interactable only when coins are at or above the price.
		// Below the price it is just made non-interactable.
		if (LSConfig.TOTAL_COINS >= GameManager.Inst.artefectsDefaultValus.AE_8)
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
		Name.text = LocalizationManager.Inst.info.ARTIFACT_8;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + artefect.Level.ToString();
		DPS.text = LocalizationManager.Inst.info.DPS + ":" + GameManager.Inst.Formate(artefect.DPS);
		cost = artefect.Cost;
		btnLevelUp.enabled = artefect.Cost <= LSConfig.TOTAL_COINS;
		upgradeCost.text = GameManager.Inst.Formate(cost);
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " 1 +" + GameManager.Inst.Formate(artefect.DPS) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		GameManager.OnCoinCollected -= ActivationChacker;
		// The activation price is subtracted before the buttons swap and the state is saved.
		LSConfig.TOTAL_COINS -= GameManager.Inst.artefectsDefaultValus.AE_8;

		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		artefect.isActive = true;
		PlayerProgress.Inst.Info.artefects[id].isActive = artefect.isActive;
		GameManager.ReloadData();
		print("==========Artefect was activated->Set new upgrade value on button=============");
		// The next entry, index 8, is unlocked only if the list has more than 8 entries. Otherwise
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
		// cost comes from the last SetInfo call, so the amount charged equals the displayed price.
		LSConfig.TOTAL_COINS -= cost;

		artefect.Upgrade();
		PlayerProgress.Inst.Info.artefects[id].Level++;
		GameManager.ReloadData();
	}


	void Create(int level)
	{
		GameManager.Inst.artefectContainer.artefect_8.SetDefaultValue(GameManager.Inst.artefectsDefaultValus.AE_8, level);
		GameManager.Inst.artefectContainer.artefect_8.UnlockOrder = 8;
		artefect = GameManager.Inst.artefectContainer.artefect_8;
		SetInfo();
	}


}
