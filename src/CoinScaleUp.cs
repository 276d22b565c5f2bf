/*
 * Animates a coin's scale in two one-second stages that share the t and d fields. OnEnable resets
 * the scale to 0.2. Start runs ScaleUp to 0.7, which then chains into ScaleDown to 0.4. Start runs
 * only once per object, so re-enabling the coin resets its size but does not replay the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinScaleUp : MonoBehaviour
{
    Vector3 init;
    void OnEnable()
    {
        init = new Vector3(0.2f, 0.2f, 0.2f);
        transform.localScale = init;
    }
    void Start()
    {
        StartCoroutine(ScaleUp());
    }

    float t, d;
    IEnumerator ScaleUp()
    {
        t = 0f;
        d = 1f;
        while (t < d)
        {
            t += Time.deltaTime;
            // On the last frame t / d can pass 1, but Vector3.Lerp clamps it, so the scale ends at
            // exactly 0.7.
            transform.localScale = Vector3.Lerp(init, new Vector3(0.7f, 0.7f, 0.7f), t / d);
            yield return null;
        }
        StartCoroutine(ScaleDown());
    }

    IEnumerator ScaleDown()
    {
        t = 0f;
        d = 1f;
        while (t < d)
        {
            t += Time.deltaTime;
            transform.localScale = Vector3.Lerp(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.4f, 0.4f, 0.4f), t / d);
            yield return null;
        }
    }
}
