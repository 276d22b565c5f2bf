/*
 * Swings a tutorial hand back and forth between startPos and EndPos in local space, 0.8 seconds
 * per leg eased by curver. The loop restarts whenever the object is enabled. isUp is not reset, so
 * after re-enabling the hand keeps the direction it last had.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHand : MonoBehaviour
{
    SpriteRenderer handSprite;
    [SerializeField] public Vector2 startPos;
    [SerializeField] public Vector2 EndPos;
    bool isUp;
    float t, d;
    [SerializeField] AnimationCurve curver;
    private void OnEnable()
    {
        StartCoroutine("StartHandMovement");
    }
    private void Awake()
    {
    }
    void Start()
    {
    }
    void OnDrawGizmosSelected()
    {
    }
    /// <summary>
    /// New end points take effect on the next frame, even in the middle of a leg.
    /// </summary>
    public void SetHandPos(Vector2 sp, Vector2 ep)
    {
        startPos = sp;
        EndPos = ep;
    }
    IEnumerator StartHandMovement()
    {
        d = 0.8f;
        while (true)
        {
            t = 0;
            while (t < d)
            {
                t += Time.deltaTime;
                if (isUp)
                {
                    transform.localPosition = Vector2.Lerp(startPos, EndPos, curver.Evaluate(GameManager.Map(0, d, 0f, 1, t / d)));
                }
                else
                {
                    transform.localPosition = Vector2.Lerp(EndPos, startPos, curver.Evaluate(GameManager.Map(0, d, 0f, 1, t / d)));
                }

                yield return null;
            }

            // The first leg runs from EndPos to startPos, since isUp starts false.
            isUp = !isUp;
        }
    }
}
