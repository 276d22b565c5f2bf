/*
 * Base component for power-up shop cells, holding their shared UI references, the cached level-up
 * cost and the logic that toggles the upgrade notification.
 */
using UnityEngine;
using LS;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class UIPowerCell : MonoBehaviour
{
	public Transform icon;
	public TMP_Text pName;
	public TMP_Text level;
	public TMP_Text info;

	public TMP_Text activeTitle;
	public TMP_Text activeCost;

	public TMP_Text powerCost;
	public TMP_Text lvlUpgradeInfo;

	public Button btnActive;
	public Button btnPlay;
	public Image cellDisableImg;

	public int cost;
	protected bool availableUpgrade ;

	/// <summary>
	/// Calls the notification only when availableUpgrade changes; for example, a cost of 50 with 80
	/// diamonds turns it on once. A zero cost counts as nothing to buy.
	/// </summary>
	public void PowerUpgradeAvailable(double cost_val)
	{
		if (cost_val > LSConfig.TOTAL_DIAMONDS || cost_val == 0)
		{
			if (availableUpgrade)
			{
				UpgradeNotification.inst.PowerNotationDisplay(false);
				availableUpgrade = false;
			}
		}
		else
		{
			if (!availableUpgrade)
			{
				UpgradeNotification.inst.PowerNotationDisplay(true);
				availableUpgrade = true;
			}
			
		}
	}
}
