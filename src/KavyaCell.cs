/*
 * Runs the shop cell for the Kavya friend. It builds an LS.Kavya from remote price and value data
 * and saved progress when OnSetHero names Kavya. It refreshes its labels and level-up button on
 * every OnCoinCollected, and while inactive it checks whether coins now cover activation.
 * Activating or upgrading spends LSConfig.TOTAL_COINS, saves to PlayerProgress and calls
 * GameManager.ReloadData. Activation also tells TutorialManager the hero was activated and hides
 * the lesson. OnDamage events for Kavya deal DPS times the interval to VillainsCharacter.
 */
using LS;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KavyaCell : UICell
{
	/// <summary>
	/// Static and shared across instances, set true on activation or when saved progress says
	/// active, and never reset here.
	/// </summary>
	public static bool isActive;
	/// <summary>
	/// Updated to hero.DPS whenever SetInfo runs.
	/// </summary>
	public static double currentDPS;
	private LS.Kavya hero;
	/// <summary>
	/// The LSHeros.Kavya value, used to index saved heros and remote HeroData.
	/// </summary>
	private int id;
	private int _tempIndex;

	/// <summary>
	/// Checked by ShowUpgradeParticle; nothing here assigns it.
	/// </summary>
	IEnumerator ugParticle;

	void OnEnable()
	{
		GameManager.OnSetHero += GameManager_OnSetHero;
		GameManager.OnCoinCollected += SetInfo;
		// Subscribes the purchase check while hero is null or inactive, which includes the first
		// enable.
		if (hero == null || !hero.isActive) GameManager.OnCoinCollected += ActivationChacker;
		FriendsAnimationController.OnDamage += OnDamage;
	}

	void OnDisable()
	{
		GameManager.OnSetHero -= GameManager_OnSetHero;
		GameManager.OnCoinCollected -= SetInfo;
		GameManager.OnCoinCollected -= ActivationChacker;
		FriendsAnimationController.OnDamage -= OnDamage;
	}

	void Awake()
	{
		id = (int)(LSHeros.Kavya);
	}

	/// <summary>
	/// Creates hero, so it must run before any coin event reaches SetInfo or ActivationChacker.
	/// </summary>
	void GameManager_OnSetHero(Heros h)
	{
		if (h.type.Equals(LSHeros.Kavya))
		{
			// Create calls SetInfo, so the labels are already filled when the lock and buttons are
			// set.
			Create(h.Level);
			if (h.isUnlocked)
			{
				Destroy(cellDisableImg.gameObject);
			}
			if (h.isActive)
			{
				sub_hero.SetActive(true);
				isActive = true;
				GameManager.OnCoinCollected -= ActivationChacker;
				btnActive.gameObject.SetActive(false);
				btnLevelUp.gameObject.SetActive(true);
				LSUIManager.inst.SetHeroActiveCellIndex(this.gameObject);
			}
			else
			{
				ActivationChacker();
			}
		}
	}
	/// <summary>
	/// Displays the activate title and price. When coins reach Purchase_Cost, it marks the hero
	/// unlocked in memory and in saved progress, removes the lock image, and shows the activate
	/// button.
	/// </summary>
	void ActivationChacker()
	{
		ActiveTitle.text = LocalizationManager.Inst.info.ACTIVE;
		ActiveBtnText.text = GameManager.Inst.Formate(hero.Purchase_Cost);
		UpgradeAvailable(hero.Purchase_Cost, true);
		if (LSConfig.TOTAL_COINS >= hero.Purchase_Cost)
		{
			if (!hero.isUnlocked)
			{
				hero.isUnlocked = true;
				PlayerProgress.Inst.Info.heros[id].isUnlocked = true;
				Destroy(cellDisableImg.gameObject);
			}
			btnActive.gameObject.SetActive(true);
			btnLevelUp.gameObject.SetActive(false);
		}
	}

	void SetInfo()
	{
		Name.text = LocalizationManager.Inst.info.KAVYA;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level;
		DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
		currentDPS = hero.DPS;
		int availableCount = hero.AvailableUpgradeCount;
		// With type 0 the count comes from the hero; for example AvailableUpgradeCount 2 gives
		// levelUp 2, and 0 leaves it 0.
		levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;
		if (availableCount > 0 && levelUp == 0)
		{
			levelUp = availableCount;
		}
		cost = hero.GetAvailableUpgradeCost(levelUp);
		// A zero cost counts as unavailable, as does a cost above the current coins.
		if (cost > LSConfig.TOTAL_COINS || cost == 0)
		{
			btnLevelUp.image.sprite = LSUIManager.inst.btnDisableLevelUp;
			btnLevelUp.interactable = false;
		}
		else
		{
			btnLevelUp.image.sprite = LSUIManager.inst.btnEnableLevelUp;
			btnLevelUp.interactable = true;
		}
		if (hero.isActive)
		{
			UpgradeAvailable(cost, true);
		}
		upgradeCost.text = GameManager.Inst.Formate(Mathf.Round((float)cost));
		// Falls back to 1 level when levelUp is 0, both in the shown count and in the DPS gain.
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS(levelUp != 0 ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		SoundManager.inst.Play_ButtonPress();
		// The only affordability check; a short balance shows the alert and nothing else changes.
		if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
		{
			AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
			return;
		}

		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Kavya + "_Active_btn");
		GameManager.OnCoinCollected -= ActivationChacker;
		isActive = true;
		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		// The price is deducted before saving and ReloadData, so the reload reflects the spend.
		LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
		hero.isActive = true;
		PlayerProgress.Inst.Info.heros[id].isActive = hero.isActive;
		GameManager.ReloadData();
		LSUIManager.inst.SetHeroActiveCellIndex(this.gameObject);
		StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));
		GameManager.Inst.dpsHandller.DisplayHerosDPS();
		DiamondsEarningHandler.inst.AllFriendsActivate();

		// Runs after activation is saved, so the tutorial advances only on a successful purchase.
		Tutorial_Kavya_Activate();
	}

	public void Upgrade()
	{
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Kavya + "_level_upgrade_btn");
		SoundManager.inst.Play_ButtonPress();
		upgradeParticle.Play();
		// Charges the cost from the last SetInfo, relying on the button's interactable state.
		LSConfig.TOTAL_COINS -= cost;
		print("updrade level = " + levelUp);

		// Called before hero.Upgrade, so it receives the old level and the number of levels added.
		DiamondsEarningHandler.inst.FriendsUpgradeLevel(LS.LSHeros.Kavya, hero.Level,levelUp);
		hero.Upgrade(levelUp);
		// The saved level grows by the same levelUp as the hero.
		PlayerProgress.Inst.Info.heros[id].Level += levelUp;
		GameManager.ReloadData();
		iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), 0.4f);
		GameManager.Inst.dpsHandller.DisplayHerosDPS();
	}

	void Create(int level)
	{
		print("Create Kavya On cell");
		// The hero gets the remote activePrice and value for this id plus the level from the
		// OnSetHero event.
		hero = new Kavya(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
		hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
		hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
		SetInfo();
	}

	/// <summary>
	/// Filters events by the int form of LSHeros; DPS 80 over an interval of 0.25 deals 20.
	/// </summary>
	void OnDamage(int name, float interval)
	{
		if ((int)(LSHeros.Kavya) != name)
		{
			return;
		}

		VillainsCharacter.inst.OnDamage(hero.DPS * interval);
	}

	/// <summary>
	/// Plays upgradeParticle only when ugParticle is set, then finishes after one frame.
	/// </summary>
	IEnumerator ShowUpgradeParticle()
    {
		if(ugParticle != null)
        {
			upgradeParticle.Play();
        }
		yield return null;
    }

	/// <summary>
	/// Marks the hero as activated for the tutorial, then hides the current lesson.
	/// </summary>
	void Tutorial_Kavya_Activate()
    {
		TutorialManager.inst.SetHeroActivate();
		TutorialManager.inst.HideLesson();
	}
}
