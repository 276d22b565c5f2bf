/*
 * Keeps a decorative wheel turning while the FreeRewards screen is open. Each turn picks one of
 * eight 45-degree stops, eases there over eight seconds, rests three seconds and starts again. The
 * loop ends by itself once the canvas is disabled.
 */
using System.Collections;
using UnityEngine;

public class SpinBtnAnimate : MonoBehaviour {
    public bool spinning;
    private float anglePerItem;
    private int randomTime;
    private int itemNumber;
    [SerializeField]
    private AnimationCurve animationCurver;
    [SerializeField]
    private Canvas _canvas;

    private IEnumerator spinTheWheel;

    private void OnEnable() {
        LSEventManager.OnOpenScreen += OpenScreen;
    }

    private void OnDisable() {
        LSEventManager.OnOpenScreen -= OpenScreen;
    }

    private void OpenScreen(UIScreens scr) {
        if(scr != UIScreens.FreeRewards) {
            return;
        }
        spinning = true;
        // A turn or rest still pending from an earlier opening is dropped, so one loop runs.
        CancelInvoke("OnSpin");
        if (spinTheWheel != null) StopCoroutine(spinTheWheel);
        OnSpin();
    }

    // Use this for initialization
    void Start() {
        anglePerItem = 45;
    }

    private IEnumerator SpinTheWheel(float time, float maxAngle) {
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        // Turning the target into a sweep relative to the current angle lets the curve rotate from
        // wherever the wheel is to the exact target.
        maxAngle = maxAngle - startAngle;

        while (timer < time) {
            float angle = maxAngle * animationCurver.Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
            timer += Time.deltaTime;
            yield return null;
        }
        transform.eulerAngles = new Vector3(0, 0, maxAngle + startAngle);
        Invoke("OnSpin", 3);
    }

    private void OnSpin() {
        // The canvas is rechecked before every turn, so closing it stops the loop after the
        // current turn and rest.
        spinning = _canvas.enabled;
        if (!spinning) {
            return;
        }
        randomTime = 8;
        itemNumber = Random.Range(0, 8);
        // Eight full backward turns plus the stop: item 3 gives -2880 + 135 = -2745, which ends at
        // 135 degrees.
        float maxAngle = -360 * randomTime + (itemNumber * anglePerItem);
        StartCoroutine(spinTheWheel = SpinTheWheel(randomTime, maxAngle));
    }

    public void OnSpinStart() {
        OnSpin();
    }
}
