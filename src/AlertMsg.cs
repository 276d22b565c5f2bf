/*
 * Shows a one-line alert that slides in and fades in, stays fully visible for 3 seconds, then
 * fades out. Show restarts the animation, and the panel then returns to the position captured in
 * OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AlertMsg : MonoBehaviour
{

    public static AlertMsg Inst;

    [SerializeField] TextMeshProUGUI txtMsg;
    [SerializeField] RectTransform rectTransform;
    [SerializeField] AnimationCurve curve;
    float height, t, d, wait;
    Vector3 initRect;
    [SerializeField] List<string> msg;
    IEnumerator animate;
    private void OnEnable()
    {
        // The resting position is captured on each enable. FaceDown restores it when it ends, so
        // later alerts start from the same spot.
        initRect = rectTransform.anchoredPosition;
    }
    private void OnDisable()
    {

    }

    void Awake()
    {
        Inst = this;

        // The text begins fully transparent and only becomes visible while FaceDown runs.
        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 0.0f);
        height = rectTransform.rect.height;
    }

    public void Show(string str)
    {
        // Stopping the running coroutine keeps two animations from writing alpha and position at
        // the same time.
        if (animate != null)
            StopCoroutine(animate);

        txtMsg.text = str;
        StartCoroutine(animate = FaceDown());
    }
    IEnumerator FaceDown()
    {
        t = 0.0f;
        d = 0.8f;
        while (t < d)
        {
            t += Time.deltaTime;
            txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, Mathf.Lerp(0.0f, 1.0f, t / d));
            // The panel moves from its resting y down by the panel height, shaped by the curve
            // over the 0.8-second entry.
            rectTransform.anchoredPosition = new Vector3(initRect.x, Mathf.Lerp(initRect.y, initRect.y - height, curve.Evaluate(GameManager.Map(0.0f, d, 0.0f, 1.0f, t / d))), initRect.z);
            yield return null;
        }
        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 1.0f);
        // The alert holds at full opacity for 3 seconds before fading out over 0.4 seconds.
        yield return new WaitForSeconds(3);
        t = 0.0f;
        d = 0.4f;
        while (t < d)
        {
            t += Time.deltaTime;
            txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, Mathf.Lerp(1.0f, 0.0f, t / d));

            yield return null;
        }

        txtMsg.color = new Color(txtMsg.color.r, txtMsg.color.g, txtMsg.color.b, 0.0f);
        rectTransform.anchoredPosition = initRect;
    }
    void ShowInPending()
    {
        if (msg.Count > 0)
        {

            d = 0.5f;
            wait = 2f;
            txtMsg.text = msg[0];
            StartCoroutine(animate = FaceDown());
        }
    }
}
