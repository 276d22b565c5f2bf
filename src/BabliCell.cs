/*
 * Runs the shop cell for the Babli friend. When GameManager raises OnSetHero for Babli, it builds
 * an LS.Babli from the remote price and value data plus saved progress. It then refreshes labels
 * and button states on every OnCoinCollected. While the friend is inactive, each coin event also
 * checks whether it can now be unlocked and offered for activation. Activation and upgrades spend
 * LSConfig.TOTAL_COINS, write PlayerProgress and call GameManager.ReloadData. While enabled, the
 * cell turns matching OnDamage events into damage on VillainsCharacter.
 */
using LS;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BabliCell : UICell
{
	/// <summary>
	/// Static, so other code can read Babli's state without a reference to this cell. It is set
	/// true on activation or when saved progress says active, and nothing here clears it.
	/// </summary>
	public static bool isActive;
	/// <summary>
	/// Copied from hero.DPS in each SetInfo, so it only changes on a coin event or a Create.
	/// </summary>
	public static double currentDPS;
	private LS.Babli hero;
	/// <summary>
	/// Shared index into PlayerProgress heros and remoteData HeroData, taken from the LSHeros enum
	/// value.
	/// </summary>
	private int id;

	void Awake()
	{
		id = (int)(LSHeros.Babli);
	}

	void OnEnable()
	{
		GameManager.OnSetHero += GameManager_OnSetHero;
		GameManager.OnCoinCollected += SetInfo;
		// On the first enable hero is still null, so the purchase check is subscribed; it is
		// removed once the friend becomes active.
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

	/// <summary>
	/// SetInfo and ActivationChacker both read hero, so they depend on this handler having created
	/// it first.
	/// </summary>
	void GameManager_OnSetHero(Heros h)
	{
		if (h.type.Equals(LSHeros.Babli))
		{
			// Create ends with SetInfo, so the labels are filled before the lock and buttons are
			// set below.
			Create(h.Level);
			if (h.isUnlocked)
			{
				Destroy(cellDisableImg.gameObject);
			}
			if (h.isActive)
			{
				sub_hero.SetActive(true);
				GameManager.OnCoinCollected -= ActivationChacker;
				isActive = true;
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
	/// Once coins reach Purchase_Cost, this permanently unlocks the cell, saving isUnlocked and
	/// destroying the lock image. It also swaps the level-up button for the activate button.
	/// Nothing here swaps them back if coins later drop below the price.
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
		Name.text = LocalizationManager.Inst.info.BABLI;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level;
		DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
		currentDPS = hero.DPS;
		int availableCount = hero.AvailableUpgradeCount;
		// An upgrade type of 0 means "use the hero's available count". For example, type 0 with
		// AvailableUpgradeCount 3 gives levelUp 3, but with a count of 0 levelUp stays 0.
		levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;
		if (availableCount > 0 && levelUp == 0)
		{
			levelUp = availableCount;
		}
		cost = hero.GetAvailableUpgradeCost(levelUp);
		// A zero cost also disables the button, which covers levelUp 0 when no upgrade is
		// available.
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
		// The label never shows fewer than 1 level. With levelUp 0, both the count and the DPS
		// gain use 1; for example DPS 40 and GetDPS(1) 55 shows "+15".
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS(levelUp != 0 ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		SoundManager.inst.Play_ButtonPress();
		// This is the only coin check before spending.
		if(LSConfig.TOTAL_COINS < hero.Purchase_Cost)
        {
			AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
			return; 
		}

		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Babli + "_Active_btn");

		GameManager.OnCoinCollected -= ActivationChacker;
		isActive = true;
		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		// The price is deducted from the global coin total before the active flag is saved.
		// ReloadData then runs so other systems pick up the saved state.
		LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
		hero.isActive = true;
		PlayerProgress.Inst.Info.heros[id].isActive = hero.isActive;
		GameManager.ReloadData();
		LSUIManager.inst.SetHeroActiveCellIndex(this.gameObject);
		StartCoroutine(OnDisplayCharacter(sub_hero, enteryEffect));
		GameManager.Inst.dpsHandller.DisplayHerosDPS();
		DiamondsEarningHandler.inst.AllFriendsActivate();
	}

	public void Upgrade()
	{
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Babli + "_level_upgrade_btn");
		SoundManager.inst.Play_ButtonPress();
		upgradeParticle.Play();
		// Spends the cost from the last SetInfo without checking coins again, so it relies on
		// SetInfo having disabled the button.
		LSConfig.TOTAL_COINS -= cost;
		// Receives the level from before hero.Upgrade, together with the number of levels being
		// added.
		DiamondsEarningHandler.inst.FriendsUpgradeLevel(LS.LSHeros.Babli, hero.Level, levelUp);
		hero.Upgrade(levelUp);
		// Raised by the same levelUp so the saved level stays equal to hero.Level.
		PlayerProgress.Inst.Info.heros[id].Level += levelUp;
		GameManager.ReloadData();
		iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), 0.4f);
		GameManager.Inst.dpsHandller.DisplayHerosDPS();
	}

	void Create(int level)
	{
		hero = new LS.Babli(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
		hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
		hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
		SetInfo();
	}

	/// <summary>
	/// name is a friend's LSHeros value as an int. Damage scales with the elapsed interval, so DPS
	/// 50 over 0.2 deals 10.
	/// </summary>
	void OnDamage(int name, float interval)
	{
		if ((int)(LSHeros.Babli) != name)
		{
			return;
		}
		VillainsCharacter.inst.OnDamage(hero.DPS * interval);
	}

}
