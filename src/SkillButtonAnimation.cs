/*
 * Staggers a pop-in of the skill buttons when the object starts. Roughly every 0.05 seconds plus a
 * frame, a new button begins scaling from zero to one over 0.4 seconds, shaped by animationCurve
 * and snapped to full size at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillButtonAnimation : MonoBehaviour
{
    [SerializeField]
    private List<Transform> skillBtn;

    [SerializeField]
    AnimationCurve animationCurve;

    int i;
    private void Start()
    {
        StartCoroutine("skillBtnAnimationPlay");
    }

    IEnumerator skillBtnAnimationPlay()
    {
        i = 0;

        // Exactly the first five entries are animated, so skillBtn needs at least five, and any
        // further entries are left untouched.
        while (i < 5)
        {
            yield return new WaitForSeconds(0.05f);
            // Starting by name passes the button as the coroutine's single argument.
            StartCoroutine("ScalUp", skillBtn[i]);
            i++;
            yield return null;
        }
    }

    public IEnumerator ScalUp(Transform obj)
    {

        float animationTime = 0.4f;
        float elapsed = 0;
        while (elapsed < animationTime)
        {
            float perc = elapsed / animationTime;
            obj.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, animationCurve.Evaluate(perc));
            elapsed += Time.deltaTime;
            yield return null;
        }


        // The loop stops before perc reaches 1, so this final assignment guarantees full size.
        obj.localScale = Vector2.one;
    }
}
