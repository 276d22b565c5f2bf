/*
 * Runs the shop cell for the coin shower power-up. When GameManager.OnSetPowerUp sends the
 * CoinShower entry, Create builds a CoinSnow model from the remote price, value and cost
 * multiplier plus the saved level and flags, then the cell shows either the activate button or the
 * level-up button. Until activation, ActivationChacker runs on every diamond reload to refresh the
 * purchase price and unlock the cell once diamonds suffice. Paid activation (OnActivate) or a
 * spin/gift win unsubscribes it. Level changes go to both the model and PlayerProgress, and the
 * new cost is broadcast through GameManager.OnPowerUpCostUpgrad.
 */
using UnityEngine;
using LS;
using TMPro;
using UnityEngine.UI;
using System;

public class CoinSnowCell : UIPowerCell
{
	/// <summary>
	/// Static, so it is shared by every CoinSnowCell; it is set true on activation and never set
	/// false here.
	/// </summary>
	public static bool isActive ;
	private int id;
	CoinSnow powerUp;
	private void OnEnable()
	{
		LSUIManager.OnClickedPowerButton += StartAction;
		GameManager.OnSetPowerUp += GameManager_OnSetPowerUp;
		GameManager.OnReloadDiamondData += SetInfo;
		// On the first enable powerUp is still null because Create runs only after OnSetPowerUp,
		// so the checker is subscribed; a re-enable after activation skips it.
		if (powerUp == null || !powerUp.isActive) GameManager.OnReloadDiamondData += ActivationChacker;
		LSEventManager.OnSpinWin += SpinWinPack;
		LSEventManager.OnGiftWin += SpinWinPack;
	}
	private void OnDisable()
	{
		LSUIManager.OnClickedPowerButton -= StartAction;
		GameManager.OnSetPowerUp -= GameManager_OnSetPowerUp;
		GameManager.OnReloadDiamondData -= SetInfo;
		GameManager.OnReloadDiamondData -= ActivationChacker;
		LSEventManager.OnSpinWin -= SpinWinPack;
		LSEventManager.OnGiftWin -= SpinWinPack;
	}
	private void Awake()
	{
		// The enum value doubles as the index into remoteData.powerUpsData, Info.powerups and the
		// cost broadcasts.
		id = (int)LSPowerUp.CoinShower;
	}
	void GameManager_OnSetPowerUp(Power p)
	{
		if (p.type.Equals(LSPowerUp.CoinShower))
		{
			// Create must run first because everything below reads powerUp.
			Create(p.level);
			if (p.isUnlocked)
			{
				Destroy(cellDisableImg.gameObject);
			}
			if (p.isActive)
			{
				isActive = true;
				// An active power needs no more purchase checks, so later diamond reloads only run
				// SetInfo.
				GameManager.OnReloadDiamondData -= ActivationChacker;
				btnActive.gameObject.SetActive(false);
				btnPlay.gameObject.SetActive(true);
				print("Coin Snow alredy activated.");

			}
			else
			{
				// Runs the check at once for an inactive power instead of waiting for the next
				// diamond reload.
				ActivationChacker();
			}
			print("COin snow set");
			SetInfo();
		}

	}
	/// <summary>
	/// Shows the purchase price and drives the upgrade notification from it. Once TOTAL_DIAMONDS
	/// reaches Purchase_Cost, it unlocks the cell, persists the unlock and swaps in the activate
	/// button. For example, a price of 100 with 120 diamonds unlocks the cell.
	/// </summary>
	void ActivationChacker()
	{
		activeTitle.text = LocalizationManager.Inst.info.ACTIVE;
		activeCost.text = GameManager.Inst.Formate(powerUp.Purchase_Cost);
		PowerUpgradeAvailable(powerUp.Purchase_Cost);
		if (LSConfig.TOTAL_DIAMONDS >= powerUp.Purchase_Cost)
		{
			if (!powerUp.isUnlocked)
			{
				powerUp.isUnlocked = true;
				PlayerProgress.Inst.Info.powerups[id].isUnlocked = true;
				Destroy(cellDisableImg.gameObject);
			}
			btnActive.gameObject.SetActive(true);
			btnPlay.gameObject.SetActive(false);
		}
	}
	void Create(int lvl)
	{
		// Arguments come from the remote entry at this id (activePrice, value) plus the saved
		// level and the global PowerUpCostMul.
		powerUp = new CoinSnow(PlayerProgress.Inst.remoteData.powerUpsData[id].activePrice, lvl, id, PlayerProgress.Inst.remoteData.powerUpsData[id].value,PlayerProgress.Inst.remoteData.PowerUpCostMul);
		powerUp.isUnlocked = PlayerProgress.Inst.Info.powerups[id].isUnlocked;
		powerUp.isActive = PlayerProgress.Inst.Info.powerups[id].isActive;

		pName.text = LocalizationManager.Inst.info.COIN_SHOWER;
		SetLvlnInfo();
		print("-->Cost : " + powerUp.GetReward(0));
		// Publishes the cost for the current level so listeners keyed by this id can update.
		GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
		SetInfo();
		print("Time .. :" + powerUp.GetActiveSession());

	}

	/// <summary>
	/// Caches the next level-up cost, rounded, in the inherited cost field; for example, 12.4
	/// becomes 12. LevelUpgrade later deducts this cached value, so SetInfo must have run for the
	/// current level first.
	/// </summary>
	void SetInfo()
	{
		cost = Mathf.RoundToInt((float)powerUp.GetAvailableUpgradeCost(1));
		if (cost > LSConfig.TOTAL_DIAMONDS)
		{
			btnPlay.image.sprite = LSUIManager.inst.btnDisableLevelUp;
			btnPlay.interactable = false;
		}
		else
		{
			btnPlay.image.sprite = LSUIManager.inst.btnEnableLevelUp;
			btnPlay.interactable = true;
		}
		powerCost.text = GameManager.Inst.Formate(cost);
		LSUIManager.inst.SetCoinText();
		// Before activation, the notification is driven by the purchase price in ActivationChacker
		// rather than by the upgrade cost.
		if (powerUp.isActive)
		{
			PowerUpgradeAvailable(cost);
		}
	}

	public void OnActivate()
	{
		SoundManager.inst.Play_ButtonPress();
		// Refuses activation without enough diamonds, leaving every flag and button unchanged.
		if (LSConfig.TOTAL_DIAMONDS < powerUp.Purchase_Cost)
		{
			AlertMsg.Inst.Show("You don't have enough diamonds to active the PowerUp");
			return;
		}
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.CoinShower + "_Active_btn");
		// Unsubscribes before spending, so the reload below cannot swap the activate button back
		// in.
		GameManager.OnReloadDiamondData -= ActivationChacker;
		isActive = true;
		btnActive.gameObject.SetActive(false);
		btnPlay.gameObject.SetActive(true);
		LSConfig.TOTAL_DIAMONDS -= powerUp.Purchase_Cost;
		powerUp.isActive = true;
		PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
		// The reload fires OnReloadDiamondData, which re-runs SetInfo so the level-up button
		// reflects the reduced balance.
		GameManager.ReloadDiamondData();
		print("Coin Snow activated.");

	}
	void StartAction(int _id)
	{
		// Every cell receives every power button click, so only the matching id acts.
		if (id != _id)
			return;

		print("Coin Snow:" + powerUp.GetReward(0));
		GameManager.PlayPowerUpAction(id, powerUp.GetReward(0));

	}

	/// <summary>
	/// Has no balance check of its own; it relies on SetInfo leaving btnPlay interactable only when
	/// cost does not exceed TOTAL_DIAMONDS.
	/// </summary>
	public void LevelUpgrade()
	{
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(LSPowerUp.CoinShower + "_upgrade_btn");
		SoundManager.inst.Play_ButtonPress();
		iTween.PunchScale(icon.gameObject, new Vector3(0.3f, 0.3f, 0f), 0.4f);

		LSConfig.TOTAL_DIAMONDS -= cost;
		print("updrade level = " + 1);
		powerUp.Upgrade(1);
		PlayerProgress.Inst.Info.powerups[id].level++;
		SetLvlnInfo();
		// The reload re-runs SetInfo, which recomputes cost for the new level before any further
		// upgrade.
		GameManager.ReloadDiamondData();
		GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
	}
	void SetLvlnInfo()
	{
		level.text = "" + LocalizationManager.Inst.info.LEVEL + " : " + powerUp.Level;
		info.text = "Get " + powerUp.GetReward(0) + " Coins Per Coin Tap.";
		lvlUpgradeInfo.text = LocalizationManager.Inst.info.LEVELUP + " +1";
	}

	/// <summary>
	/// Handles both spin and gift wins. An inactive power is activated free, and an lvlUp of 2 also
	/// adds one level. An already active power gains lvlUp levels; for example, level 4 with lvlUp
	/// 3 becomes level 7.
	/// </summary>
	void SpinWinPack(SpinPackName name, int lvlUp)
	{
		if (name != SpinPackName.SPIN_COIN_SHOWER)
			return;
		print((LSPowerUp)id + " is win by Spin.");
		if (!powerUp.isActive)
		{
			GameManager.OnReloadDiamondData -= ActivationChacker;
			isActive = true;
			btnActive.gameObject.SetActive(false);
			btnPlay.gameObject.SetActive(true);
			powerUp.isActive = true;
			PlayerProgress.Inst.Info.powerups[id].isActive = powerUp.isActive;
			GameManager.ReloadDiamondData();
			print("!@!@!@!@!@ = Coin Shower activated by Spin Wheel.");
			if (lvlUp == 2)
			{
				print("!@!@!@!@!@ CoinShower updrade level = " + 1 + " By SpinWheel.");
				powerUp.Upgrade(1);
				PlayerProgress.Inst.Info.powerups[id].level++;
				SetLvlnInfo();
				GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
			}
		}
		else
		{
			print("!@!@!@!@!@ CoinShower updrade level = " + lvlUp + " By SpinWheel.");
			powerUp.Upgrade(lvlUp);
			PlayerProgress.Inst.Info.powerups[id].level += lvlUp;
			SetLvlnInfo();
			GameManager.OnPowerUpCostUpgrad(id, powerUp.GetAvailableUpgradeCost(0));
		}
		// Refreshes the cached cost and button state after any level change above.
		SetInfo();
	}
}
