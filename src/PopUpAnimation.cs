/*
 * Coroutines scale a popup over animationTime seconds, advancing by Time.deltaTime each frame and
 * then snapping to a fixed end scale. ScaleDown also drops the last BackController.CurrentScreen
 * entry and, once shrunk, disables the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopUpAnimation : MonoBehaviour
{
    [SerializeField] public AnimationCurve OpenPopUpAnimationCurve;
    [SerializeField] public AnimationCurve ClosePopUpAniamtionCurve;

    [SerializeField] private float animationTime;

    internal IEnumerator ScaleUp(RectTransform popup)
    {
        var elapsed = 0f;
        while (elapsed < animationTime)
        {
            var t = elapsed / animationTime;
            popup.localScale = Vector3.one * OpenPopUpAnimationCurve.Evaluate(t);
            elapsed += Time.deltaTime;
            yield return 0;
        }
        // Snaps to full size because the last sampled t is below 1, so the curve's end is never
        // reached inside the loop.
        popup.localScale = new Vector3(1, 1, 1);
    }

    internal IEnumerator ScaleDown(RectTransform popup, Canvas canvas)
    {
        if(BackController.CurrentScreen.Count !=0 )
        {
            BackController.CurrentScreen.RemoveAt(BackController.CurrentScreen.Count - 1);
        }
        var elapsed = 0f;
        while (elapsed < animationTime)
        {
            var t = elapsed / animationTime;
            // Sampling 1-t plays the close curve backwards; at t = 0.25 it reads the curve at
            // 0.75.
            popup.localScale = Vector3.one * ClosePopUpAniamtionCurve.Evaluate(1-t);
            elapsed += Time.deltaTime;
            yield return 0;
        }
        popup.localScale = new Vector2(.2f, .2f);
        canvas.enabled = false;
    }
}
