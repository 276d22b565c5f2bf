/*
 * Makes the object pop in when it starts by growing it from zero to its original scale over d
 * seconds, with an animation curve shaping the growth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterScaleUp : MonoBehaviour
{
    [SerializeField]
    float d = 0.5f;

    [SerializeField]
    private AnimationCurve curve;

    Vector3 init;
    float t;
   
    void Start()
    {
        // The original scale must be saved before it is zeroed, or the target would be zero.
        init = transform.localScale;
        transform.localScale = Vector3.zero;
        StartCoroutine("ScaleUp");
    }

    IEnumerator ScaleUp()
    {
        t = 0;
        while (t < d)
        {
            t += Time.deltaTime;
            // Vector3.Lerp clamps the curve value, so a final frame where t passes d cannot
            // overshoot beyond the saved scale.
            transform.localScale = Vector3.Lerp(Vector3.zero, init, curve.Evaluate(GameManager.Map(0, d, 0, 1, t / d)));
            yield return null;
        }
    }
}
