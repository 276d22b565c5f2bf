/*
 * Slides a face image down by its own height to show a boss, and back up for a villain or on each
 * level change. Each move takes one second, shaped by an animation curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class VillainFaceChange : MonoBehaviour
{
    /// <summary>
    /// t and d are shared between both coroutines, so each start stops the one still running and
    /// only one moves the face.
    /// </summary>
    float t, d;


    [SerializeField]
    RectTransform rectTransform;
    [SerializeField]
    AnimationCurve curve;
    float height;
    Vector3 initRect;

    private void OnEnable()
    {
        // Read on every enable, so a slide cut short by disabling makes the partly moved position
        // the new rest.
        initRect = rectTransform.anchoredPosition;
        LSLevelScreenViewController.OnChangeLevel += ChangeFace;
    }

    private void OnDisable()
    {
        LSLevelScreenViewController.OnChangeLevel -= ChangeFace;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Read once, so the slide distance does not follow later resizing.
        height = rectTransform.rect.height;
    }

    void ChangeFace(int lvl)
    {
        StopAllCoroutines();
        StartCoroutine(FaceUp());
    }

    public void ShowBoss()
    {
        StopAllCoroutines();
        StartCoroutine(FaceDown());
    }
    public void ShowVillain()
    {
        StopAllCoroutines();
        StartCoroutine(FaceUp());
    }

    IEnumerator FaceDown()
    {
        t = 0;
        d = 1;

        // Runs for about one second, around 60 frames at 60 fps; on the last frame t may pass d,
        // so t/d can slightly exceed 1.
        while(t < d)
        {
            t += Time.deltaTime;
            rectTransform.anchoredPosition = new Vector3(initRect.x, Mathf.Lerp(initRect.y, initRect.y - height, curve.Evaluate(GameManager.Map(0, d, 0, 1, t/d))), initRect.z);
            yield return null;
        }
    }

    IEnumerator FaceUp()
    {
        t = 0;
        d = 1;

        while (t < d)
        {
            t += Time.deltaTime;
            rectTransform.anchoredPosition = new Vector3(initRect.x, Mathf.Lerp( initRect.y - height, initRect.y, curve.Evaluate(GameManager.Map(0, d, 0, 1, t / d))), initRect.z);
            yield return null;
        }
    }
}
