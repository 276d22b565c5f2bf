/*
 * Runs one skill's intro screen and attack. ShowIntroScreen shows the title, plays the intro sound
 * and starts an intro coroutine. That coroutine enables the shared intro canvas and starts
 * ScaleUp, then fades the intro image in, holds it and fades it out. AttackStart plays the skill
 * sound and the damage animation, and AttackOver defers to the base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PunjaAttackAnimate : SkillsAnimatable
{
    float time, duration;
    float t, d;
    float timer, dur1;

    private void Start()
    {

    }

    public override void AttackStart()
    {
        SoundManager.inst.PlaySkillSound(LS.LSSkills.PunjaAttack);
        PlayDamageAnimation(2);

    }
    public override void AttackOver()
    {
        base.AttackOver();
    }

    public override void ShowIntroScreen()
    {
        titleTextObj.SetActive(true);
        SoundManager.inst.PlaySkillIntroSound(LS.LSSkills.PunjaAttack);
        StartCoroutine(StartIntroScreen());
    }

    public IEnumerator StartIntroScreen()
    {
        StartCoroutine(ScaleUp());
        SkillActionController.inst.skillIntroCanvas.enabled = true;
        t = 0;
        // For example, introTime 1 gives d = 0.5: 0.5 seconds fading in, 0.2 seconds held, 0.5
        // seconds fading out, 1.2 seconds in all.
        d = introTime / 2;
        screenImg.sprite = introSprite[0];
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t / d));
            yield return null;
        }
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
        timer = 0;
        // The zoom lasts 0.4 seconds longer than introTime; with introTime 1 it grows from 1 to
        // 1.5 over 1.4 seconds.
        dur1 = introTime + 0.4f;
        while (timer < dur1)
        {

            timer += Time.deltaTime;
            screenImg.transform.localScale = Vector2.Lerp(Vector2.one, new Vector2(1.5f, 1.5f), timer / dur1);
            yield return null;
        }
        // Snapping back to unit scale means the next intro starts at normal size.
        screenImg.transform.localScale = Vector2.one;
    }
}
