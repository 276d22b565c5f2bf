/*
 * Manages the lion's skill buttons against a shared rage-power pool. Power starts at the sum of
 * the five skill levels, and each skill press spends that skill's own level. A coroutine then
 * refills one point per skillUpgradeTime seconds until power is back at the total.
 * CountTotalPower, fillRagemeter and SkillEnable run after each change, so the meter, the counter
 * text and the usable buttons follow currentPower. Attack disables every button and sets
 * TapController.isSkillActive; SkillAttackOver later applies the stored damage and re-enables the
 * buttons that power still covers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LS;

public class SkillActionController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts reach this controller through it.
    /// </summary>
    public static SkillActionController inst;
    [SerializeField] LSAnimationController lSAnimationController;
    [SerializeField] TapController tapController;
    [SerializeField] public Canvas skillIntroCanvas;
    [SerializeField] public GameObject glowImgObj;
    [SerializeField] GameObject glowParticleObj;
    /// <summary>
    /// True from Attack until SkillAttackOver; while it is set, power changes do not re-enable any
    /// buttons.
    /// </summary>
    private bool isSkillRunning;
    [SerializeField] Image regeProgressUpgradeImg;
    /// <summary>
    /// The index order is fixed by the code: 0 PunjaAttack, 1 SuperStrength, 2 RoarWithJump, 3
    /// SuperTackle, 4 ScarfStrike. txtPower uses the same order, and both lists need at least five
    /// entries.
    /// </summary>
    [SerializeField] List<Button> btnSkills;
    [SerializeField] List<TextMeshProUGUI> txtPower;

    #region Skills
    private LS.PunjaAttack _punjaAttack;
    private LS.RoarWithJump _roarWithJump;
    private LS.SuperTackle _superTrackle;
    private LS.SuperStrength _superStrength;
    private LS.ScarfStrike _scarfStrike;
    #endregion

    [SerializeField] Image rageMeter;
    [SerializeField] Slider lionIconRegemeter;
    [SerializeField] TextMeshProUGUI regemeterText;
    [SerializeField] AnimationCurve fillAnimationCurve;
    [SerializeField] float skillUpgradeTime;
    [SerializeField] float skillActivationTimeDefrance;
    /// <summary>
    /// TotalPower is the sum of the five skill levels; currentPower is the part of it that can
    /// still be spent.
    /// </summary>
    float TotalPower;
    float currentPower;

    #region Allat
    int upgradeAmount = 1;
    int btnIndex;
    #endregion
    private void Awake()
    {
        inst = this;
    }

    void Start()
    {
        print("Set All Skill");
        _punjaAttack = GameManager.Inst.ls.punjaAttack;
        _roarWithJump = GameManager.Inst.ls.roarWithJump;
        _superStrength = GameManager.Inst.ls.superStrength;
        _superTrackle = GameManager.Inst.ls.superTackle;
        _scarfStrike = GameManager.Inst.ls.scarfStrike;
        // This sum equals what CountTotalPower computes next, so play starts with a full meter.
        currentPower += _punjaAttack.Level;
        currentPower += _superStrength.Level;
        currentPower += _roarWithJump.Level;
        currentPower += _superTrackle.Level;
        currentPower += _scarfStrike.Level;
        CountTotalPower();
        AllSkillDisable();
        SkillEnable();
        // With full power the coroutine exits before its first yield and clears RegeMeterTimer, so
        // a later Attack can start a fresh loop.
        StartCoroutine(RegeMeterTimer = RegeMeterActivationHandler());
    }

    #region RegenaerationTime
    
    /// <summary>
    /// Elapsed and target time of the current refill step, kept as fields.
    /// </summary>
    float t;
    float d;
    #region MyRegion
    #region Test
    /// <summary>
    /// Refills power by upgradeAmount per cycle. Example: TotalPower 10, currentPower 7 and
    /// skillUpgradeTime 3 give three 3-second cycles. Each cycle sweeps regeProgressUpgradeImg from
    /// 0 to 1 and adds 1, reaching 10/10 after about 9 seconds.
    /// </summary>
    IEnumerator RegeMeterActivationHandler()
    {
        regeProgressUpgradeImg.fillAmount = 0;
        while (true)
        {
            if (currentPower < TotalPower)
            {
                d = skillUpgradeTime;
                t = 0;
                while (t < d)
                {
                    t += Time.deltaTime;
                    regeProgressUpgradeImg.fillAmount = Mathf.Lerp(0, 1, t / d);
                    yield return null;
                }

                regeProgressUpgradeImg.fillAmount = 1;
            }

            // Checked after the wait as well as before it, so the loop stops without adding a
            // point once power is at or above the total.
            if (currentPower >= TotalPower)
            {
                break;
            }

            currentPower += upgradeAmount;

            CountTotalPower();
            if (!isSkillRunning)
            {
                SkillEnable();
            }
        }
        // Clearing the handle lets FillSkillRegemeter start the loop again after the next spend.
        RegeMeterTimer = null;
    }
    #endregion
    #endregion
    #endregion

    /// <summary>
    /// Recomputes the total from the current skill levels. When power is above zero the meter
    /// animates to the new ratio; otherwise the fill and text are written at once.
    /// </summary>
    void CountTotalPower()
    {
        TotalPower = 0;
        TotalPower += _punjaAttack.Level;
        TotalPower += _superStrength.Level;
        TotalPower += _roarWithJump.Level;
        TotalPower += _superTrackle.Level;
        TotalPower += _scarfStrike.Level;
        if (currentPower > 0)
        {
            fillRagemeter();
        }
        else
        {
            rageMeter.fillAmount = TotalPower;
            regemeterText.text = currentPower + "/" + TotalPower;
        }
    }

    #region Skill Action
    /// <summary>
    /// Adds the raised levels to currentPower as well, so a level-up grows both sides by the same
    /// amount and the gap being refilled stays the same. Example: 6/10 with lvl 1 becomes 7/11.
    /// </summary>
    public void SkillUpgrade(int lvl)
    {
        currentPower += lvl;
        CountTotalPower();
        if (!isSkillRunning)
        {
            SkillEnable();
        }
    }
    /// <summary>
    /// Takes the skill name sent by the button. A name that matches no case spends nothing, plays
    /// no skill and reuses the previous btnIndex for the button punch.
    /// </summary>
    public void Attack(string s)
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(s + "_Action_Play_btn");

        // Both flags stay set until SkillAttackOver. Meanwhile they block normal taps in
        // TapController and button re-enabling here.
        isSkillRunning = true;
        TapController.isSkillActive = true;
        AllSkillDisable();
        switch (s)
        {
            case "PunjaAttack":
                // Each skill costs its own level, which SkillEnable has already checked against
                // power. Example: 10 power and a level-3 PunjaAttack leave 7.
                currentPower -= _punjaAttack.Level;
                lSAnimationController.OnSkillAttack(LSSkills.PunjaAttack);
                // The damage is only stored here and is applied later in SkillAttackOver.
                SkillDPS_Val = _punjaAttack.DPS;
                btnIndex = 0;

                // Only PunjaAttack advances the tutorial.
                Tutorial_Skill_Play();
                break;
            case "SuperStrength":
                currentPower -= _superStrength.Level;
                SkillDPS_Val = _superStrength.DPS;
                lSAnimationController.OnSkillAttack(LSSkills.SuperStrength);
                btnIndex = 1;
                break;
            case "RoarAttack":
                lSAnimationController.OnSkillAttack(LSSkills.RoarAttack);
                SkillDPS_Val = _roarWithJump.DPS;
                currentPower -= _roarWithJump.Level;
                btnIndex = 2;
                break;
            case "SuperTackle":
                currentPower -= _superTrackle.Level;
                SkillDPS_Val = _superTrackle.DPS;
                lSAnimationController.OnSkillAttack(LSSkills.SuperTackle);
                btnIndex = 3;
                break;
            case "ScarfStrike":
                currentPower -= _scarfStrike.Level;
                SkillDPS_Val = _scarfStrike.DPS;
                lSAnimationController.OnSkillAttack(LSSkills.ScarfStrike);
                btnIndex = 4;
                break;
        }
        iTween.PunchScale(btnSkills[btnIndex].gameObject, new Vector2(-0.5f, 0.5f), 0.2f);
        fillRagemeter();
        // Starts refilling only when no refill loop is already running.
        FillSkillRegemeter();
        SoundManager.inst.Play_ButtonPress();
    }

    /// <summary>
    /// Handle of the running refill loop, or null when none runs; FillSkillRegemeter checks it so
    /// that at most one loop runs.
    /// </summary>
    IEnumerator RegeMeterTimer;
    void FillSkillRegemeter()
    {
        if (RegeMeterTimer == null)
        {
            StartCoroutine(RegeMeterTimer = RegeMeterActivationHandler());
        }
    }
    public double SkillDPS_Val;
    #endregion
    #region Skill finish action
    /// <summary>
    /// Ends a skill: applies the stored damage, shows the glow particles for 2 seconds and
    /// re-enables the buttons that power covers.
    /// </summary>
    public void SkillAttackOver()
    {
        glowParticleObj.SetActive(true);
        // Invoke finds the method by its name, so renaming GLowEffectDisable breaks this call
        // silently.
        Invoke("GLowEffectDisable", 2f);
        isSkillRunning = false;
        VillainsCharacter.inst.OnDamage(SkillDPS_Val);
        TapController.isSkillActive = false;
        SkillEnable();
    }
    void GLowEffectDisable()
    {
        glowParticleObj.SetActive(false);
    }
    /// <summary>
    /// Waits afterDamage seconds, then applies the stored damage and clears
    /// TapController.isSkillActive. Unlike SkillAttackOver, it leaves isSkillRunning and the
    /// buttons unchanged.
    /// </summary>
    IEnumerator OnSkillDamage(float afterDamage)
    {
        yield return new WaitForSeconds(afterDamage);
        VillainsCharacter.inst.OnDamage(SkillDPS_Val);
        TapController.isSkillActive = false;
    }
    #endregion

    #region Rage meter
    /// <summary>
    /// Animates the meter to the power ratio and refreshes the counter and level labels. Example: 6
    /// of 10 animates to 0.6 and shows "6/10". A TotalPower of 0 makes the float division give NaN
    /// or infinity.
    /// </summary>
    void fillRagemeter()
    {
        // Started by method name, so the string has to match fillRegemeterAnimation; calls that
        // overlap each run their own animation.
        StartCoroutine("fillRegemeterAnimation", currentPower / TotalPower);
        regemeterText.text = currentPower + "/" + TotalPower;
        setPowerText();
    }
    void setPowerText()
    {
        // Each label shows a skill's level, which is also its power cost.
        txtPower[0].text = _punjaAttack.Level.ToString();
        txtPower[1].text = _superStrength.Level.ToString();
        txtPower[2].text = _roarWithJump.Level.ToString();
        txtPower[3].text = _superTrackle.Level.ToString();
        txtPower[4].text = _scarfStrike.Level.ToString();
    }
    #endregion

    #region Skill Activation For Power Used


    /// <summary>
    /// Turns off only the Button component and dims its image to 30% alpha; the GameObject stays
    /// active.
    /// </summary>
    void AllSkillDisable()
    {
        foreach (var b in btnSkills)
        {
            b.enabled = false;
            b.gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        }
    }

    /// <summary>
    /// A button is usable when currentPower covers that skill's level and the skill's isActive flag
    /// is set.
    /// </summary>
    void SkillEnable()
    {
        if (currentPower >= _punjaAttack.Level && GameManager.Inst.ls.punjaAttack.isActive)
        {
            setButton(0, true);
        }
        else
        {
            setButton(0, false);
        }
        if (currentPower >= _superStrength.Level && GameManager.Inst.ls.superStrength.isActive)
        {
            setButton(1, true);
        }
        else
        {
            setButton(1, false);
        }
        if (currentPower >= _roarWithJump.Level && GameManager.Inst.ls.roarWithJump.isActive)
        {
            setButton(2, true);
        }
        else
        {
            setButton(2, false);
        }
        if (currentPower >= _superTrackle.Level && GameManager.Inst.ls.superTackle.isActive)
        {
            setButton(3, true);
        }
        else
        {
            setButton(3, false);
        }
        if (currentPower >= _scarfStrike.Level && GameManager.Inst.ls.scarfStrike.isActive)
        {
            setButton(4, true);
        }
        else
        {
            setButton(4, false);
        }
    }

    void setButton(int i, bool isOn)
    {
        if (isOn)
        {
            btnSkills[i].enabled = true;
            btnSkills[i].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            btnSkills[i].enabled = false;
            btnSkills[i].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        }
    }
    #endregion

    /// <summary>
    /// Eases the meter from its present fill to fillAmount over 0.5 seconds along
    /// fillAnimationCurve, copying each value to the lion icon slider.
    /// </summary>
    IEnumerator fillRegemeterAnimation(float fillAmount)
    {
        float animationTime = 0.5f;
        float elapsed = 0f;
        float oldAmount = rageMeter.fillAmount;
        while (elapsed < animationTime)
        {
            float t = elapsed / animationTime;
            rageMeter.fillAmount = Mathf.Lerp(oldAmount, fillAmount, fillAnimationCurve.Evaluate(t));
            lionIconRegemeter.value = rageMeter.fillAmount;
            elapsed += Time.deltaTime;
            yield return 0;
        }
    }

    /// <summary>
    /// Marks the tutorial skill step done and hides the lesson, but only while the tutorial runs
    /// and only the first time.
    /// </summary>
    private void Tutorial_Skill_Play()
    {
        if (!TutorialManager.inst.IsTutorial)
        {
            return;
        }
        if (TutorialManager.inst.IsSkillPlay())
        {
            return;
        }

        TutorialManager.inst.SetSkillPlay();
        TutorialManager.inst.HideLesson();
    }
}
