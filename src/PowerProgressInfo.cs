/*
 * Drives an in-game button for the power-up chosen in the inspector. It scales in on Start and
 * stays disabled until the power is active in saved progress and the diamond balance covers the
 * cost received through OnPowerUpUpgrad, unless a free use is pending. Play charges the cost or
 * spends the free use, triggers the power through LSUIManager and runs a cooldown coroutine that
 * drains a fill image and blocks the button. A starlight effect scales up at use and down when the
 * cooldown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LS;
using UnityEngine.UI;
using TMPro;
public class PowerProgressInfo : MonoBehaviour
{
	[SerializeField]
	private float scaleUpTime =1f;

	[SerializeField]
	private LSPowerUp powerup;
	[SerializeField]
	private Button powerBtn;
	[SerializeField]
	private Image timerImg;
	[SerializeField]
	private GameObject starLight;
	[SerializeField]
	private TextMeshProUGUI txtCost;
	private int id;
	float elapsed;
	float  duration;
	int cost;
	/// <summary>
	/// True only while Timer runs; SetInfo leaves the button disabled during that time.
	/// </summary>
	bool isActive;
	string tempCost;

	Vector3 init;
	void OnEnable()
	{
		GameManager.OnSetPowerUp += SetPowerUpInfo;
		GameManager.OnReloadDiamondData += SetInfo;
		GameManager.OnReloadDiamondData += ActivationChacker;
		GameManager.OnPowerUpUpgrad += SetPowerUpCost;
	}
	private void OnDisable()
	{
		GameManager.OnSetPowerUp -= SetPowerUpInfo;
		GameManager.OnReloadDiamondData -= SetInfo;
		GameManager.OnReloadDiamondData -= ActivationChacker;
		GameManager.OnPowerUpUpgrad -= SetPowerUpCost;
	}
	void Awake()
	{
		transform.localScale = Vector3.zero;
		timerImg.enabled = false;
		id = (int)powerup;
		// Remembers the authored starlight scale so ScaleUp can restore it after it is zeroed.
		init = starLight.transform.localScale;
		starLight.transform.localScale = Vector3.zero;
	}
	private void Start()
	{
		powerBtn.interactable = false;
		iTween.ScaleTo(gameObject, Vector3.one, scaleUpTime);
	}
	void SetPowerUpCost(int _id,double val)
	{
		if (id != _id)
			return;

		// Rounded to whole diamonds, e.g. 12.4 becomes 12, and this is the amount Play deducts.
		cost = Mathf.RoundToInt((float)val);
		print("Power Cost : " + cost + " val : " + val);
		txtCost.text = cost.ToString();
		SetInfo();
	}

	void SetPowerUpInfo(Power p)
	{
		if (p.type.Equals(powerup) && p.isActive)
		{
			// Already active, so the one-second polling is no longer needed.
			GameManager.OnReloadDiamondData -= ActivationChacker;
			CheckFreeUse();
		}

	}
	void ActivationChacker()
	{
		// CheckForActivate runs one second later by name through Invoke, so renaming that method
		// silently stops the check.
		Invoke("CheckForActivate", 1);
	}
	void CheckForActivate()
	{
		if (!PlayerProgress.Inst.Info.powerups[id].isActive)
			return;

		GameManager.OnReloadDiamondData -= ActivationChacker;
		CheckFreeUse();
	}
	
	void SetInfo()
	{
		if (isActive)
			return;
		// A pending free use keeps the button as CheckFreeUse left it, regardless of balance.
		if (PlayerProgress.Inst.Info.freeUsePowerUps[id])
			return;

		if (cost <= LSConfig.TOTAL_DIAMONDS && PlayerProgress.Inst.Info.powerups[id].isActive)
		{
			powerBtn.interactable = true;
		}
		else
			powerBtn.interactable = false;
	}


	/// <summary>
	/// Drains the fill image from 1 to 0 over powerupTime[id] seconds; for example, with a duration
	/// of 10, after 5 seconds the fill is 0.5.
	/// </summary>
	IEnumerator Timer()
	{

		isActive = true;
		timerImg.fillAmount = 1;
		powerBtn.interactable = false;
		timerImg.enabled = true;
		elapsed = 0f;
		duration = GameManager.Inst.powerupTime[id];
		print(powerup +" PowerUp Button Off and On after : " + duration);
		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			timerImg.fillAmount = Mathf.Lerp(1, 0f, elapsed / duration);
			yield return null;
		}
		print(powerup + " time Over.");
		timerImg.enabled = false;
		isActive = false;
		// Re-enables the button only if the balance still covers the cost.
		SetInfo();
		ScaleDown();
	}

	public void Play()
	{
		print("Power Cost : " + cost);
		SoundManager.inst.Play_ButtonPress();
		iTween.PunchScale(gameObject, new Vector3(-0.1f, -0.1f, -0.1f), 1);
		if (PlayerProgress.Inst.Info.freeUsePowerUps[id])
		{
			// Consumes the free use and restores the price text saved by CheckFreeUse.
			PlayerProgress.Inst.Info.freeUsePowerUps[id] = false;
			txtCost.text = tempCost;
		}
		else
		{
			// Deducted from both the LSConfig total and the saved total.
			LSConfig.TOTAL_DIAMONDS -= cost;
			PlayerProgress.Inst.Info.TotalDiamonds -= cost;
		}
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(powerup.ToString() + "_use_btn");
		LSUIManager.inst.OnClcikedUIPowerUp(id);
		GameManager.ReloadDiamondData();
		StartCoroutine(Timer());
		ScaleUp();
	}
	private void ScaleUp()
	{
		// SuperLoot shows no starlight effect.
		if (powerup==LSPowerUp.SuperLoot)
		{
			return;
		}
		starLight.SetActive(true);
		iTween.ScaleTo(starLight, init, 0.4f);
	}
	private void ScaleDown()
	{
		// When the tween finishes, iTween calls Hide on this object to deactivate the starlight.
		iTween.ScaleTo(starLight,iTween.Hash("x",0,"y",0,"z",0, "time",0.4f, "oncomplete", "Hide", "oncompletetarget", gameObject));
	}
	void Hide()
	{
		starLight.SetActive(false);
	}
	void CheckFreeUse()
	{
		if (PlayerProgress.Inst.Info.freeUsePowerUps[id])
		{
			powerBtn.interactable = true;
			// Saves the displayed price so Play can put it back after the free use.
			tempCost = txtCost.text;
			txtCost.text = "Free";
		}
	}

}
