/*
 * Keeps three badge counts, for hero, skill and power upgrades, each shown on its own badge. An
 * add raises the count, updates the label, shows the badge and punches it. A remove lowers the
 * count, and at zero the badge shrinks away, with iTween calling HideObject to switch it off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeNotification : MonoBehaviour
{
	public static UpgradeNotification inst;

	[SerializeField] private GameObject heroNotificationObj, skillNotificationObj, powerNotificationObj;
	[SerializeField] private TextMeshProUGUI txtHeroCounter, txtSkillCounter, txtPowerCounter;
	/// <summary>
	/// Adds and removes must pair, since the hide fires only when a count lands exactly on 0; a
	/// remove from 0 gives -1 and the badge stays.
	/// </summary>
	private int hero_c = 0, skill_c = 0, power_c = 0;
	private void Awake()
	{
		inst = this;
	}

	// Start is called before the first frame update
	void Start()
	{
	}

	#region ADD_&_REMOVE_NOTIFICATION
	public void AddNotation(bool isFriends)
	{
		ShowAnimate(isFriends ? heroNotificationObj : skillNotificationObj);
		if (isFriends)
		{
			hero_c++;
			txtHeroCounter.text = hero_c + "";
			if (!heroNotificationObj.activeInHierarchy)
			{
				heroNotificationObj.SetActive(true);
			}
		}
		else
		{
			skill_c++;
			txtSkillCounter.text = skill_c + "";
			if (!skillNotificationObj.activeInHierarchy)
			{
				skillNotificationObj.SetActive(true);
			}
		}
	}

	public void RemoveNotation(bool isFriends)
	{
		if (isFriends)
		{
			hero_c--;
			txtHeroCounter.text = hero_c + "";
			if (hero_c == 0)
			{
				HideAnimate(heroNotificationObj);
			}
		}
		else
		{
			skill_c--;
			txtSkillCounter.text = skill_c + "";
			if (skill_c == 0)
			{
				HideAnimate(skillNotificationObj);
			}
		}
	}

	public void PowerNotationDisplay(bool isDisp)
	{
		if (isDisp)
		{
			ShowAnimate(powerNotificationObj);
			power_c++;
			txtPowerCounter.text = power_c + "";
			if (!powerNotificationObj.activeInHierarchy)
			{
				powerNotificationObj.SetActive(true);
			}
		}
		else
		{
			power_c--;
			txtPowerCounter.text = power_c + "";
			if (power_c == 0)
			{
				HideAnimate(powerNotificationObj);
			}
		}
	}
	#endregion

	#region Animation
	public void ShowAnimate(GameObject obj)
	{
		// Scale goes back to one because HideAnimate leaves y at 0; without this a shown badge
		// would stay flat.
		obj.transform.localScale = Vector3.one;
		iTween.PunchPosition(obj, new Vector3(0, .2f, 0), 2);
	}

	public void HideAnimate(GameObject obj)
    {
		// Shrinks only y to 0 over 0.4 s; the completion target is this component, so HideObject
		// here gets the badge and switches it off.
		iTween.ScaleTo(obj, iTween.Hash("x", 1f, "y", 0, "z", 1, "time", 0.4f, "easetype", iTween.EaseType.easeInOutExpo, "oncomplete", "HideObject", "oncompleteparams", obj,
						"onCompleteTarget", gameObject));
	}

	public void HideObject(GameObject obj)
    {
		obj.SetActive(false);
    }
    #endregion Animation
}
