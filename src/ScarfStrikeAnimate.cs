/*
 * Runs the scarf strike skill's intro screen and attack. The intro fades the first intro sprite
 * in, holds it 0.2 seconds, swaps to the second sprite, holds 0.2 seconds and fades out, while
 * ScaleUp zooms the image. AttackStart plays the skill sound and starts the damage animation, and
 * AttackOver defers to the base class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScarfStrikeAnimate : SkillsAnimatable
{

    [SerializeField]
    GameObject bloomEffect;

    float t, d;
    float timer, dur;

    private void Start()
    {

    }

    public override void AttackStart()
    {
        SoundManager.inst.PlaySkillSound(LS.LSSkills.ScarfStrike);

        // Only the sound and the damage animation run here; this skill has no extra effect to
        // toggle.
        PlayDamageAnimation(1.4f);
    }
    public override void AttackOver()
    {
        base.AttackOver();
    }

    public override void ShowIntroScreen()
    {
        titleTextObj.SetActive(true);
        SoundManager.inst.PlaySkillIntroSound(LS.LSSkills.ScarfStrike);
        StartCoroutine(StartIntroScreen());
    }

    public IEnumerator StartIntroScreen()
    {
        StartCoroutine(ScaleUp());
        SkillActionController.inst.skillIntroCanvas.enabled = true;
        t = 0;
        // Dividing by 2.2 shortens each fade to leave room for the two holds; introTime 1.1 gives
        // d = 0.5, so the intro takes 0.5 + 0.4 + 0.5 = 1.4 seconds.
        d = introTime / 2.2f;
        screenImg.sprite = introSprite[0];
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t / d));
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        // introSprite needs at least two entries, because the second one is shown at this point.
        screenImg.sprite = introSprite[1];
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
        // With introTime 1.1, the zoom grows from 1 to 1.5 over 1.5 seconds.
        dur = introTime + 0.4f;
        while (timer < dur)
        {

            timer += Time.deltaTime;
            screenImg.transform.localScale = Vector2.Lerp(Vector2.one, new Vector2(1.5f, 1.5f), timer / dur);
            yield return null;
        }
        // Snapping back to unit scale means the next intro starts at normal size.
        screenImg.transform.localScale = Vector2.one;
    }
}
