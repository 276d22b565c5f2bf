/*
 * Pulses a UI glow image for as long as the object is enabled. A coroutine fades its alpha from 0
 * to 1 over 0.2 seconds, back to 0 over 0.2 seconds, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeInOutGlow : MonoBehaviour
{
    [SerializeField]
    Image glowImg;
    float t;
    float d;

    private void OnEnable()
    {
        StartCoroutine("FadeInOut");
    }
    private void OnDisable()
    {
        // Stopping by name works here only because the coroutine was started by the same string
        // name.
        StopCoroutine("FadeInOut");
    }

    IEnumerator FadeInOut()
    {

        while (true)
        {
            t = 0;
            d = 0.2f;
            while (t < d)
            {
                t += Time.deltaTime;
                // Setting the colour to white also replaces any tint the image had, leaving only
                // the alpha animated.
                glowImg.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, t / d));
                yield return null;
            }
            t = 0;
            while (t < d)
            {
                t += Time.deltaTime;
                glowImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, t / d));
                yield return null;
            }
        }
    }
}
