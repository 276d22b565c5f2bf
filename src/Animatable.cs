using System.Collections;
using UnityEngine;

/// <summary>
/// Banner that slides in from an offset each time it is enabled and stays until HideAnimation
/// slides it out; the owner turns it off afterwards. OnDisable puts it back at its resting place.
/// </summary>
public class Animatable : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Vector2 showOffset = new Vector2(0, 200);
    [SerializeField]
    private Vector2 hideOffset = new Vector2(0, 200);
    [SerializeField]
    private float duration = 0.4f;
    [SerializeField]
    private AnimationCurve curve;

    private Vector2 initPos;
    private IEnumerator move;

    void Awake()
    {
        initPos = rectTransform.anchoredPosition;
    }

    void OnEnable()
    {
        StartCoroutine(move = Slide(rectTransform, new Vector2(initPos.x + showOffset.x, initPos.y + showOffset.y), initPos, duration, curve));
    }

    void OnDisable()
    {
        rectTransform.anchoredPosition = initPos;
    }

    public void HideAnimation()
    {
        if (move != null)
            StopCoroutine(move);
        StartCoroutine(move = Slide(rectTransform, rectTransform.anchoredPosition, new Vector2(initPos.x + hideOffset.x, initPos.y + hideOffset.y), duration, curve));
    }

    /// <summary>
    /// Slides a banner along the curve; the Doom timer badge slides with it too.
    /// </summary>
    public static IEnumerator Slide(RectTransform rectTransform, Vector2 from, Vector2 to, float duration, AnimationCurve curve)
    {
        float elapsed = 0f;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(from, to, curve.Evaluate(elapsed / duration));
            yield return null;
        }
        rectTransform.anchoredPosition = to;
    }
}
