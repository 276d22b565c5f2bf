using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Prize banner of the spin and gift reward popups: fades in while sliding down by its own
/// height, holds, then fades out and goes back. Unlike AlertMsg it is not a singleton, so each
/// popup keeps its own banner.
/// </summary>
public class SpinWinTextAnimate : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI txtMsg;
    [SerializeField] RectTransform rectTransform;
    [SerializeField] AnimationCurve curve;
    [SerializeField] float holdTime = 3f;
    float height, t, d;
    Vector2 initPos;
    IEnumerator animate;

    void Awake()
    {
        initPos = rectTransform.anchoredPosition;
        height = rectTransform.rect.height;
        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 0.0f);
    }

    public void Show(string msg)
    {
        // A new prize replaces the banner still showing.
        if (animate != null)
            StopCoroutine(animate);

        rectTransform.anchoredPosition = initPos;
        txtMsg.text = msg;
        StartCoroutine(animate = ShowBanner());
    }

    IEnumerator ShowBanner()
    {
        t = 0.0f;
        d = 0.8f;
        while (t < d)
        {
            t += Time.deltaTime;
            txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, Mathf.Lerp(0.0f, 1.0f, t / d));
            rectTransform.anchoredPosition = new Vector2(initPos.x, Mathf.Lerp(initPos.y, initPos.y - height, curve.Evaluate(t / d)));
            yield return null;
        }
        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 1.0f);
        yield return new WaitForSeconds(holdTime);

        t = 0.0f;
        d = 0.4f;
        while (t < d)
        {
            t += Time.deltaTime;
            txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, Mathf.Lerp(1.0f, 0.0f, t / d));
            yield return null;
        }
        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 0.0f);
        rectTransform.anchoredPosition = initPos;
    }
}
