using System.Collections;
using UnityEngine;

/// <summary>
/// Slides the double-income timer badge in from an offset when the boost starts and back out
/// when it ends.
/// </summary>
public class DoomTimerAnimate : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Vector2 hideOffset = new Vector2(0, 200);
    [SerializeField]
    private float duration = 0.4f;
    [SerializeField]
    private AnimationCurve curve;

    private Vector2 showPos;
    private Vector2 hidePos;
    private IEnumerator move;

    void Awake()
    {
        // The badge rests where the scene placed it and waits hidden until the boost starts.
        showPos = rectTransform.anchoredPosition;
        hidePos = new Vector2(showPos.x + hideOffset.x, showPos.y + hideOffset.y);
        rectTransform.anchoredPosition = hidePos;
    }

    public void ShowTimer()
    {
        MoveTo(showPos);
    }

    public void HideTimer()
    {
        MoveTo(hidePos);
    }

    private void MoveTo(Vector2 to)
    {
        if (move != null)
            StopCoroutine(move);
        StartCoroutine(move = Animatable.Slide(rectTransform, rectTransform.anchoredPosition, to, duration, curve));
    }
}
