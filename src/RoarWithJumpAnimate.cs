/*
 * Runs the roar skill's intro screen and attack. ShowIntroScreen shows the title, plays the intro
 * sound and starts an intro coroutine that fades the intro image in, holds it 0.2 seconds and
 * fades it out, while ScaleUp zooms it. AttackStart plays the skill sound, shows the wave effect
 * and starts the damage animation. AttackOver hides the wave again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoarWithJumpAnimate : SkillsAnimatable
{
    [SerializeField]
    Transform wapon;

    [SerializeField]
    SpriteRenderer waponSprite;

    [SerializeField]
    SpriteRenderer crackGlass;

    [SerializeField]
    GameObject blurImg;

    float time,duration;
    [SerializeField]
    Vector3 shakeAmount;

    [SerializeField]
    float shakeTime;

    [SerializeField]
    GameObject waveEffectObj;

    float t, d;
    float timer1, dur;

    private void Start()
    {

    }

    /// <summary>
    /// The wave effect stays visible from here until AttackOver turns it off.
    /// </summary>
    public override void AttackStart()
    {
        SoundManager.inst.PlaySkillSound(LS.LSSkills.RoarAttack);
        waveEffectObj.SetActive(true);
        PlayDamageAnimation(3.5f);
        print("roar attack Start");
    }
    /// <summary>
    /// The base class's end-of-attack work runs before the wave effect is hidden.
    /// </summary>
    public override void AttackOver()
    {
        base.AttackOver();
        waveEffectObj.SetActive(false);
        print("roar attack Over");
    }

    public override void ShowIntroScreen()
    {
        titleTextObj.SetActive(true);
        SoundManager.inst.PlaySkillIntroSound(LS.LSSkills.RoarAttack);
        StartCoroutine(StartIntroScreen());
    }

    public IEnumerator StartIntroScreen()
    {
        StartCoroutine(ScaleUp());
        SkillActionController.inst.skillIntroCanvas.enabled = true;
        t = 0;
        // With introTime 1, d is 0.5, so the fades and hold take 0.5 + 0.2 + 0.5 = 1.2 seconds.
        d = introTime / 2;
        screenImg.sprite = introSprite[0];
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t / d));
            yield return null;
        }
        // This short hold at full opacity comes between the fade-in and the fade-out.
        yield return new WaitForSeconds(0.2f);
        t = 0;
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, t / d));
            yield return null;
        }
    }
    IEnumerator ScaleUp()
    {
        timer1 = 0;
        // The zoom runs 0.4 seconds past introTime, so it keeps going briefly after the attack
        // begins.
        dur = introTime + 0.4f;
        while (timer1 < dur)
        {

            timer1 += Time.deltaTime;
            screenImg.transform.localScale = Vector2.Lerp(Vector2.one, new Vector2(1.5f, 1.5f), timer1 / dur);
            yield return null;
        }
        // Resetting the scale leaves the image ready at normal size for the next intro.
        screenImg.transform.localScale = Vector2.one;
    }
}
