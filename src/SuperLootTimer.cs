/*
 * A four-second cooldown for the power button. StartTimer remembers whether the button was usable,
 * then a coroutine drains the fill image from 1 to 0 while keeping the button disabled, and
 * restores the remembered state at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SuperLootTimer : MonoBehaviour {
    [SerializeField]
    private Button powerBtn;

    [SerializeField]
    private Image timerImg;

    private bool isInteractable;
    private float elapsed = 0f;
    private float duration = 0f;

    private void Start() {
    }

    private IEnumerator Timer() {
        timerImg.fillAmount = 1;
        powerBtn.interactable = false;
        timerImg.enabled = true;

        elapsed = 0f;
        duration = 4f;

        while (elapsed < duration) {
            elapsed += Time.deltaTime;
            timerImg.fillAmount = Mathf.Lerp(1, 0f, elapsed / duration);
            // Set every frame, so other code that enables the button during the cooldown is
            // overridden.
            powerBtn.interactable = false;
            yield return null;
        }
        timerImg.enabled = false;
        powerBtn.interactable = isInteractable;
    }

    public void StartTimer() {
        isInteractable = powerBtn.interactable;
        StartCoroutine(Timer());
    }
}
