/*
 * Super Strength skill animation built on SkillsAnimatable. AttackStart plays the skill sound,
 * starts the shared damage loop and shows a bloom effect. AttackOver runs the base cleanup and
 * hides the bloom. ShowIntroScreen shows the title and runs StartIntroScreen and ScaleUp side by
 * side. Together they fade in the intro image, flicker between two sprites and fade it out while
 * the image grows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperStrengthAnimate : SkillsAnimatable
{

    [SerializeField]
    GameObject bloomEffect;

    float t, d;
    int imageCount;
    void Start()
    {

    }
    public override void AttackStart()
    {
        SoundManager.inst.PlaySkillSound(LS.LSSkills.SuperStrength);
        PlayDamageAnimation(4.5f);
        bloomEffect.SetActive(true);
    }
    public override void AttackOver()
    {
        base.AttackOver();
        bloomEffect.SetActive(false);
    }
    public override void ShowIntroScreen()
    {
        titleTextObj.SetActive(true);
        SoundManager.inst.PlaySkillIntroSound(LS.LSSkills.SuperStrength);
        StartCoroutine(StartIntroScreen());
    }
    public IEnumerator StartIntroScreen()
    {
        StartCoroutine(ScaleUp());
        SkillActionController.inst.skillIntroCanvas.enabled = true;
        imageCount = 0;
        // imageCount is 1 after the increment, so the loop condition fails and the body runs
        // exactly once.
        do
        {
            t = 0f;
            // Each fade takes introTime / 2.2. Example: introTime 2.2 gives a 1 s fade in, 1 s of
            // flicker from five 0.2 s waits, and a 1 s fade out, 3 s in all. ScaleUp finishes at
            // 2.6 s.
            d = introTime / 2.2f;
            // introSprite needs at least two entries, because the flicker alternates between index
            // 0 and index 1.
            screenImg.sprite = introSprite[0];
            imageCount++;
            while (t < d)
            {
                t += Time.deltaTime;
                screenImg.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, t / d));
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
            screenImg.sprite = introSprite[1];
            yield return new WaitForSeconds(0.2f);
            screenImg.sprite = introSprite[0];
            yield return new WaitForSeconds(0.2f);
            screenImg.sprite = introSprite[1];
            yield return new WaitForSeconds(0.2f);
            screenImg.sprite = introSprite[0];
            yield return new WaitForSeconds(0.2f);
            screenImg.sprite = introSprite[1];
            t = 0f;
            while (t < d)
            {
                t += Time.deltaTime;
                screenImg.color = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, t / d));
                yield return null;
            }
        } while (imageCount < 0);

    }

    float timer;
    float dur;
    IEnumerator ScaleUp()
    {
        timer = 0;
        dur = introTime + 0.4f;
        while (timer < dur)
        {
            timer += Time.deltaTime;
            screenImg.transform.localScale = Vector2.Lerp(Vector2.one, new Vector2(1.5f, 1.5f), (timer / dur));
            yield return null;
        }
        screenImg.transform.localScale = Vector2.one;
    }
}
