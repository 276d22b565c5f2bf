/*
 * Super Tackle skill animation built on SkillsAnimatable. Start caches the start and target
 * rotations from two marker transforms. AttackStart plays the sound, starts the damage loop and
 * runs Jump. Jump moves the character to a point above and before the target marker, then turns on
 * bloom and drops onto the marker while rotating. AttackOver restores the position saved when Jump
 * began and the cached start rotation. The intro fades an image in, swaps its sprite and fades it
 * out while ScaleUp grows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperTracleAnimate : SkillsAnimatable
{
    [SerializeField]
    float val = 50f;
    [SerializeField]
    private Transform charcter;
    [SerializeField]
    private Transform startRotation;

    [SerializeField]
    private Transform targetRotaiton;

    [SerializeField]
    private AnimationCurve curve;
    [SerializeField]
    GameObject bloomEffect;
    private float time;
    private float duration;
    private Vector3 tempPos;
    private Quaternion tempStartRote;
    private Quaternion tempTargetRote;
    void Start()
    {
        // Only the local rotations are cached here. Positions are read from the target marker live
        // on every frame of Jump.
        tempStartRote = startRotation.localRotation;
        tempTargetRote = targetRotaiton.localRotation;
    }
    public override void AttackStart()
    {
        SoundManager.inst.PlaySkillSound(LS.LSSkills.SuperTackle);
        StartCoroutine(Jump());
        PlayDamageAnimation(4.5f);
    }
    public override void AttackOver()
    {
        base.AttackOver();
        bloomEffect.SetActive(false);
        // tempPos is written only at the start of Jump, so this restores the spot where the last
        // jump began.
        charcter.localPosition = tempPos;
        charcter.localRotation = tempStartRote;
    }
    IEnumerator Jump()
    {
        print("Jump");
        tempPos = charcter.localPosition;
        time = 0f;
        duration = 0.2f;
        while (time < duration)
        {
            time += Time.deltaTime;
            // The apex is the marker position shifted 0.5 left and 0.5 up. Example: a marker at
            // (2, 0, 0) gives an apex of (1.5, 0.5, 0), reached in 0.2 s.
            charcter.localPosition = Vector3.Lerp(tempPos, new Vector3(targetRotaiton.localPosition.x - 0.5f, targetRotaiton.localPosition.y + 0.5f, targetRotaiton.localPosition.z), time / duration);
            yield return null;
        }
        time = 0f;
        duration = 0.2f;
        bloomEffect.SetActive(true);
        while (time < duration)
        {
            time += Time.deltaTime;
            charcter.localPosition = Vector3.Lerp(new Vector3(targetRotaiton.localPosition.x - 0.5f, targetRotaiton.localPosition.y + 0.5f, targetRotaiton.localPosition.z), targetRotaiton.localPosition, time / duration);
            // The rotation eases from the start marker to the target marker over the same 0.2 s as
            // the drop. Quaternion.Lerp clamps the final frame, so it ends at the exact target
            // rotation.
            charcter.localRotation = Quaternion.Lerp(tempStartRote, tempTargetRote, time / duration);
            yield return null;
        }

    }

    public override void ShowIntroScreen()
    {
        titleTextObj.SetActive(true);
        SoundManager.inst.PlaySkillIntroSound(LS.LSSkills.SuperTackle);
        StartCoroutine(StartIntroScreen());
    }
    float t;
    float d;
    public IEnumerator StartIntroScreen()
    {   
        StartCoroutine(ScaleUp());
        SkillActionController.inst.skillIntroCanvas.enabled = true;
        t = 0f;
        // Example: introTime 2.2 gives d = 1. The sequence is a 1 s fade in, 0.2 s, a sprite swap,
        // 0.2 s and a 1 s fade out, 2.4 s in all. ScaleUp runs for 2.6 s.
        d = introTime / 2.2f;
        screenImg.sprite = introSprite[0];
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, t / d));
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        // Needs introSprite to hold at least two entries.
        screenImg.sprite = introSprite[1];
        yield return new WaitForSeconds(0.2f);
        t = 0f;
        while (t < d)
        {
            t += Time.deltaTime;
            screenImg.color = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, t / d));
            yield return null;
        }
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
        // Snaps the image back to 1x so the next intro starts from normal size.
        screenImg.transform.localScale = Vector2.one;
    }
}
