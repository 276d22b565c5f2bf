/*
 * Slides one of two buy-multiplier panels, for skills or for sub-heroes, in from the right edge of
 * the screen and back out, and applies the multiplier picked in it. While enabled it listens to
 * the BuyHandller events OpenContainer and ChangeValue. The static OnSetSkillMultiplier flag, set
 * elsewhere, decides which panel and which setting each event acts on. Opening and closing are
 * coroutines started by name that lerp the panel position over d seconds, and isOpen tracks where
 * the panel is heading. Picking a value stores it in LSConfig and PlayerProgress, rewrites the
 * button label, closes the panel and reloads game data.
 */
using LS;
using TMPro;
using UnityEngine;

public class DamageUpgradeController : MonoBehaviour 
{
	[SerializeField] private RectTransform SkillContainer;
	[SerializeField] private RectTransform SubHeroContainer;
	[SerializeField] private TextMeshProUGUI SkillBuytxt;
	[SerializeField] private TextMeshProUGUI SubHeroBuytxt;

	private RectTransform container;
	private RectTransform parentPos;
	private bool isOpen;
	
	private float timer;
	private float firstpos;
	
	private void OnEnable()
	{
		BuyHandller.ChangeValue +=  BuyMultiplierValue;
		BuyHandller.OpenContainer += OpenBuyContainer;
	}

	private void OnDisable()
	{
		BuyHandller.ChangeValue -=  BuyMultiplierValue;
		BuyHandller.OpenContainer -= OpenBuyContainer;
	}

	[HideInInspector]
	public static bool OnSetSkillMultiplier;
	private void Start()
	{
		container = SkillContainer;
		// World x of the right screen edge plus 2 units: the closed panel is parked just off
		// screen at this x. Camera.main must exist by Start.
		firstpos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, 0)).x + 2f;
		SetDisplayValue(LSConfig.UPGRADE_TYPE, true);
		SetDisplayValue(LSConfig.SUBHERO_UPGRADE_TYPE, false);
	}

	public void OpenBuyContainer()
    {
	    if (OnSetSkillMultiplier) {
		    container = SkillContainer;
	    }
	    else {
		    container = SubHeroContainer;
	    }
	    // The open position is the position of the panel's parent, so moving the parent in the
	    // layout moves the open spot.
	    parentPos = container.parent.GetComponent<RectTransform>();
	    if (!isOpen) {
		    // These coroutines are started and stopped by name string, and StopCoroutine(string)
		    // only stops coroutines started by the string overload, so both sides must keep using
		    // names that match the methods.
		    StopCoroutine("CloseContainer");
		    StartCoroutine("OpenContainer");
	    }
	    else {
		    StopCoroutine("OpenContainer");
		    StartCoroutine("CloseContainer");
	    }
	    // isOpen flips as soon as the slide starts, so a second tap during a slide stops it and
	    // starts the opposite one at once.
	    isOpen = !isOpen;
	    timer = 0.5f;
    }
	
	private float t;
	private Vector2 initPos;
	private System.Collections.IEnumerator OpenContainer()
	{
		t = 0f;
		// The slide starts from wherever the panel is now, so a slide reversed midway continues
		// smoothly; Vector2.Lerp clamps t/d above 1, so the last frame lands exactly on the
		// target.
		initPos = container.position;
		while(t < d)
		{
			t += Time.deltaTime;
			container.position = Vector2.Lerp(initPos, parentPos.position, t/d);
			yield return null;
		}
		// The five-second auto-close is only scheduled once the open slide has finished.
		Invoke("autoCloseContainer", 5f);
		TutorialInvokeCancle();
	}

	private void TutorialInvokeCancle()
	{
		// In the tutorial, after the buy button is clicked but before the buy-10 button is, the
		// panel stays open instead of auto-closing.
		if (TutorialManager.inst.IsTutorial && !TutorialManager.inst.IsBuy10BtnClicked() &&
		    TutorialManager.inst.IsBuyBtnClicked())
		{
			CancelInvoke("autoCloseContainer");
		}
	}

	/// <summary>
	/// d, t and initPos are shared by both slide coroutines, which is why each caller stops one
	/// before starting the other.
	/// </summary>
	private float d = 0.4f;
	private System.Collections.IEnumerator CloseContainer()
	{
		t = 0f;
		initPos = container.position;
		// Dropping a pending auto-close keeps it from firing again after a manual close.
		CancelInvoke("autoCloseContainer");
		while(t < d)
		{
			t += Time.deltaTime;
			// Only x moves toward the off-screen firstpos; y stays at its starting value.
			container.position = Vector2.Lerp(initPos, new Vector2(firstpos, initPos.y), t/d);
			yield return null;
		}
	}

	private void autoCloseContainer()
	{
		// If the panel was already closed by hand, isOpen is false and nothing happens.
		if (isOpen)
		{
			StartCoroutine("CloseContainer");
			isOpen = !isOpen;
		}
	}
	
	void BuyMultiplierValue(UpgradeType val)
	{
		if (OnSetSkillMultiplier) {
			LSConfig.UPGRADE_TYPE = val;
			PlayerProgress.Inst.Info.UpgradeType = (int)LSConfig.UPGRADE_TYPE;
		}
		else {
			LSConfig.SUBHERO_UPGRADE_TYPE = val;
			PlayerProgress.Inst.Info.SubHeroUpgradetype = (int) LSConfig.SUBHERO_UPGRADE_TYPE;
		}
		// The label shown is the one for the panel the flag selected.
		SetDisplayValue(val, OnSetSkillMultiplier);
		
		StopCoroutine("OpenContainer");
		StartCoroutine("CloseContainer");
		// Unlike OpenBuyContainer, this sets isOpen to false instead of flipping it, because
		// picking a value always closes the panel.
		isOpen = false;
		GameManager.ReloadData();
	}

	void SetDisplayValue(UpgradeType type, bool isSkill)
	{
		print(type);
		if (isSkill) {
			// The number is read from LSConfig rather than from type; every caller here has
			// already stored that value there.
			SkillBuytxt.text = type == UpgradeType.MAX ? "BUY x MAX" : "BUY x " + (int) LSConfig.UPGRADE_TYPE;
		}
		else {
			SubHeroBuytxt.text = type == UpgradeType.MAX ? "BUY x MAX" : "BUY x " + (int) LSConfig.SUBHERO_UPGRADE_TYPE;
		}
	}

	private bool isreset = false;
	public void DataResetForTutorial()
	{
		// The reset runs at most once for the life of this component.
		if(isreset) return;
		isreset = true;
		print("Buy Multiplier Data Reset : Old : " + LSConfig.UPGRADE_TYPE);
		// Only the skill multiplier goes back to ONE; the sub-hero setting is left as it is.
		LSConfig.UPGRADE_TYPE = UpgradeType.ONE;
		PlayerProgress.Inst.Info.UpgradeType = (int)LSConfig.UPGRADE_TYPE;
		SkillBuytxt.text = "BUY x " + (int) LSConfig.UPGRADE_TYPE;
		GameManager.ReloadData();
		print("Buy Multiplier Data Reset : new : " + LSConfig.UPGRADE_TYPE);
	}
}
