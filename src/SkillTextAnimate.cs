/*
 * Slides a UI element in and then out each time it is enabled. On enable the element's current
 * anchored position becomes its resting spot, and the element jumps to that spot plus the x/y
 * offsets. AnimateShow waits delayTime, then eases the element back to rest along curve. It then
 * hands off to AnimateHide, which eases it toward exitPos along curveHide. OnDisable puts it back
 * at rest, so the next enable reads the same resting spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillTextAnimate : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.4f;
    private float durationMux = 1f;
    [SerializeField]
    private RectTransform rectTransform;

    private Vector2 initPos;
    private Vector2 toPos;
    private Vector2 fromPos;
    [SerializeField]
    private float xOffset;
    [SerializeField]
    private float yOffset = 0;
    [SerializeField]
    private Vector2 exitPos;
    [SerializeField]
    private float exitTime;

    [SerializeField]
    AnimationCurve curve;
    [SerializeField]
    AnimationCurve curveHide;
    [SerializeField]
    float delayTime;
    void OnEnable()
    {
        CacheComponents();
        duration *= durationMux;
        StartCoroutine(AnimateShow());
    }

    void OnDisable()
    {
        // Without this reset, the next enable would read the exit position as the resting spot,
        // and the offsets would stack each time.
        rectTransform.anchoredPosition = initPos;
    }

    void Awake()
    {

    }

    private void CacheComponents()
    {
        initPos = rectTransform.anchoredPosition;
        toPos = initPos;
        // Example: with a rest of (0, 100) and xOffset 300, the element starts at (300, 100) and
        // slides left into place.
        fromPos = new Vector2(initPos.x + xOffset, initPos.y + yOffset);
        rectTransform.anchoredPosition = fromPos;
    }

    private void Start()
    {
    }

    public IEnumerator AnimateShow()
    {
        float elapsed = 0f;
        yield return new WaitForSeconds(delayTime);
        while (elapsed < duration)
        {
            // LerpUnclamped lets curve values above 1 or below 0 overshoot past the target, for
            // bounce-style curves.
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(fromPos, toPos, curve.Evaluate(elapsed / duration));
            elapsed += Time.deltaTime;
            yield return null;
        }
        // Snaps to rest, because the loop can end with the last frame's curve value short of
        // exactly 1.
        rectTransform.anchoredPosition = toPos;
        HideAnimation();
        yield return null;
    }
    public void HideAnimation()
    {
        StartCoroutine(AnimateHide());
    }
    public IEnumerator AnimateHide()
    {
        float elapsed = 0f;
        while (elapsed < exitTime)
        {
            // This loop does not snap to exitPos when it ends, so the final position is wherever
            // the last frame's curve value left it.
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(toPos, exitPos, curveHide.Evaluate(elapsed / exitTime));
            elapsed += Time.deltaTime;
            yield return null;
        }
        yield return null;
    }


}
