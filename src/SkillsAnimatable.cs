/*
 * Base class for skill animations. Subclasses override AttackStart and ShowIntroScreen and call
 * base.AttackOver when they override it. PlayDamageAnimation starts a damage loop that hits the
 * villain every 0.3 seconds until StopDamageAnimation stops it. AttackOver shows the blast, hides
 * the title and stops the damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillsAnimatable : MonoBehaviour
{
    [SerializeField]
    public GameObject blastAnimation;
    [SerializeField]
    public Image screenImg;
    [SerializeField]
    public Sprite[] introSprite;
    [SerializeField]
    public float introTime;
    [SerializeField]
    public GameObject titleTextObj;
    public void OnEnable()
    {

    }
    virtual public void AttackStart()
    {

    }
    virtual public void AttackOver()
    {
        blastAnimation.SetActive(true);
        titleTextObj.SetActive(false);
        StopDamageAnimation();
    }
    virtual public void ShowIntroScreen()
    {

    }

    public void PlayDamageAnimation(float damageTime)
    {
        // The coroutine is started by its string name so that StopCoroutine with the same name can
        // stop it.
        StartCoroutine("OnDamageStart");
    }
    public void StopDamageAnimation()
    {
        SkillActionController.inst.glowImgObj.SetActive(false);
        SkillActionController.inst.skillIntroCanvas.enabled = false;
        StopCoroutine("OnDamageStart");
        // Adds one to the skill-use count each time this runs and passes the new total to the
        // diamond earning handler.
        PlayerProgress.Inst.Info.diamondEarningData.TotalSkillUsed += 1;
        DiamondsEarningHandler.inst.SKillTotalUsed(PlayerProgress.Inst.Info.diamondEarningData.TotalSkillUsed);
    }

    IEnumerator OnDamageStart()
    {
        SkillActionController.inst.glowImgObj.SetActive(true);
        // Runs until it is stopped by name. Each pass applies the controller's current
        // SkillDPS_Val, so a change to that value during the skill takes effect on the next hit.
        while (true)
        {
            VillainsCharacter.inst.OnDamage(SkillActionController.inst.SkillDPS_Val);
            yield return new WaitForSeconds(0.3f);
        }
    }
}
