/*
 * Base for the hero upgrade cells. It holds their shared UI references, plus the cost and levelUp
 * fields that subclasses set in SetInfo and spend in Upgrade. It also plays the two-second entry
 * reveal and keeps the upgrade notification count in step with whether an upgrade is affordable.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LS;

[System.Serializable]
public class UICell : MonoBehaviour
{
    public Transform icon;
    public TMP_Text Name;
    public TMP_Text Level;
    public TMP_Text DPS;
    public TMP_Text upgradeCost;
    public TMP_Text RequiredDPS;
    public TMP_Text ActiveBtnText;
    public TMP_Text ActiveTitle;
    public Button btnLevelUp;
    public Button btnActive;
    public GameObject sub_hero;
    public Image cellDisableImg;
    public ParticleSystem upgradeParticle;
    public GameObject enteryEffect;

    protected double cost;
    protected int levelUp;
    protected bool availableUpgrade = false;

    public IEnumerator OnDisplayCharacter(GameObject obj, GameObject entryEffect)
    {
        // The first child is shown for the reveal and destroyed one second after the object itself
        // is activated.
        obj.transform.GetChild(0).gameObject.SetActive(true);
        entryEffect.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        obj.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        Destroy(obj.transform.GetChild(0).gameObject);

        yield return null;
    }

    public void UpgradeAvailable(double cost_val, bool isHero)
    {
        // availableUpgrade makes notifications change only on transitions: with cost 500 and coins
        // rising from 300 to 600, one notation is added, and later calls add nothing until coins
        // drop below 500.
        if (cost_val > LSConfig.TOTAL_COINS || cost_val == 0)
        {
            if (availableUpgrade)
            {
                if (isHero)
                    UpgradeNotification.inst.RemoveNotation(true);
                else
                    UpgradeNotification.inst.RemoveNotation(false);

                availableUpgrade = false;
            }
        }
        else if(!availableUpgrade)
        {
            if (isHero)
                UpgradeNotification.inst.AddNotation(true);
            else
                UpgradeNotification.inst.AddNotation(false);

            availableUpgrade = true;

        }
    }
}
