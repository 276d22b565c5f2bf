/*
 * Runs the shop cell for the Karate friend. It creates an LS.Karate from remote price and value
 * data and saved progress when OnSetHero names Karate. OnCoinCollected then drives the label
 * refresh and, until activation, the unlock and activate check. Activation and upgrades spend
 * LSConfig.TOTAL_COINS, update PlayerProgress and call GameManager.ReloadData. While enabled,
 * matching OnDamage events apply DPS times the interval to VillainsCharacter.
 */
using LS;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HavldarKarateCell : UICell
{
	/// <summary>
	/// Static, so it is shared by every instance and readable without a reference. Only this class
	/// sets it, and only to true.
	/// </summary>
	public static bool isActive;
	/// <summary>
	/// Holds hero.DPS as of the last SetInfo.
	/// </summary>
	public static double currentDPS;
	private LS.Karate hero;
	/// <summary>
	/// Set in Awake from LSHeros.Karate and used to index both saved heros and remote HeroData.
	/// </summary>
	private int id;

	void OnEnable()
	{
		GameManager.OnSetHero += GameManager_OnSetHero;
		GameManager.OnCoinCollected += SetInfo;
		// hero is null before the first OnSetHero, so the purchase check is always subscribed
		// then.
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
		id = (int)(LSHeros.Karate);
	}

	/// <summary>
	/// This is the only place hero is assigned, and the coin handlers dereference it afterwards.
	/// </summary>
	void GameManager_OnSetHero(Heros h)
	{
		if (h.type.Equals(LSHeros.Karate))
		{
			Create(h.Level);
			if (h.isUnlocked)
			{
				Destroy(cellDisableImg.gameObject);
			}
			if (h.isActive)
			{
				print("Karate Already active");
				sub_hero.SetActive(true);
				isActive = true;
				// An active friend no longer needs the per-coin purchase check.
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
	/// For an inactive friend, shows the localized activate title and price. Once coins reach
	/// Purchase_Cost, it unlocks the cell for good and shows the activate button in place of
	/// level-up.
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
		Name.text = LocalizationManager.Inst.info.HAVLDAR_KARATE;
		Level.text = LocalizationManager.Inst.info.LEVEL + "-" + hero.Level;
		DPS.text = LocalizationManager.Inst.info.DAMAGE + ":" + GameManager.Inst.Formate(Mathf.Round((float)hero.DPS));
		currentDPS = hero.DPS;
		int availableCount = hero.AvailableUpgradeCount;
		// 0 selects the hero's own AvailableUpgradeCount; any other type value is used directly as
		// the number of levels. For example, type 10 gives levelUp 10 whatever is affordable.
		levelUp = (int)LSConfig.SUBHERO_UPGRADE_TYPE;
		if (availableCount > 0 && levelUp == 0)
		{
			levelUp = availableCount;
		}
		cost = hero.GetAvailableUpgradeCost(levelUp);
		// Disabled when the coins cannot cover the cost, or when the cost is 0, for example with
		// nothing available under type 0.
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
		// Uses 1 level when levelUp is 0, so the gain shown is GetDPS(1) minus the current DPS.
		RequiredDPS.text = LocalizationManager.Inst.info.LEVELUP + " " + (levelUp != 0 ? levelUp : 1) + " +" + GameManager.Inst.Formate(Mathf.Round((float)(hero.GetDPS(levelUp != 0 ? levelUp : 1) - hero.DPS))) + " " + LocalizationManager.Inst.info.DPS;
		LSUIManager.inst.SetCoinText();
	}

	public void OnActivate()
	{
		SoundManager.inst.Play_ButtonPress();
		// Refuses the purchase when coins are short, leaving all state unchanged.
		if (LSConfig.TOTAL_COINS < hero.Purchase_Cost)
		{
			AlertMsg.Inst.Show("You don't have enough coins to active the Friend");
			return;
		}
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Karate + "_Active_btn");
		GameManager.OnCoinCollected -= ActivationChacker;
		btnActive.gameObject.SetActive(false);
		btnLevelUp.gameObject.SetActive(true);
		// Coins are taken before the save and ReloadData, so the reload sees the reduced total.
		LSConfig.TOTAL_COINS -= hero.Purchase_Cost;
		isActive = true;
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
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSHeros.Karate + "_level_upgrade_btn");
		SoundManager.inst.Play_ButtonPress();
		upgradeParticle.Play();
		// Spends the cost cached by SetInfo and does not re-check coins here.
		LSConfig.TOTAL_COINS -= cost;
		// Gets the pre-upgrade level because hero.Upgrade runs on the next line.
		DiamondsEarningHandler.inst.FriendsUpgradeLevel(LSHeros.Karate, hero.Level, levelUp);
		hero.Upgrade(levelUp);
		// Adds the same levelUp to the saved level so the save and hero.Level stay in step.
		PlayerProgress.Inst.Info.heros[id].Level += levelUp;
		GameManager.ReloadData();
		iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0), 0.4f);
		GameManager.Inst.dpsHandller.DisplayHerosDPS();
	}

	void Create(int level)
	{
		// Price and value come from remote HeroData; unlock and active flags are then copied from
		// saved progress.
		hero = new Karate(PlayerProgress.Inst.remoteData.HeroData[id].activePrice, level, id, PlayerProgress.Inst.remoteData.HeroData[id].value);
		hero.isUnlocked = PlayerProgress.Inst.Info.heros[id].isUnlocked;
		hero.isActive = PlayerProgress.Inst.Info.heros[id].isActive;
		SetInfo();
	}

	/// <summary>
	/// Ignores OnDamage events for other friends. For Karate, DPS 30 over an interval of 0.5 deals
	/// 15.
	/// </summary>
	void OnDamage(int name, float interval)
	{
		if ((int)(LSHeros.Karate) != name)
		{
			return;
		}

		VillainsCharacter.inst.OnDamage(hero.DPS * interval);
	}
}
