using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overlay that fades in and grows the intro screen for one skill, then fades it out. The skill
/// enum value is the index into skill_IntroScreen.
/// </summary>
public class SkillScreenIntroHandler : MonoBehaviour
{
    [SerializeField] Canvas canvas;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] GameObject[] skill_IntroScreen;
    [SerializeField] int animTime;

    /// <summary>
    /// t and d are shared by the fade-in and the fade-out, which run one after the other; the grow
    /// keeps its own clock.
    /// </summary>
    float t = 0f;
    float d;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ShowIntroScreen(LS.LSSkills skillName)
    {
        canvas.enabled = true;
        // All three coroutines start in the same frame; the fade-out waits for the grow to end, so
        // the fades never write canvasGroup.alpha at once.
        StartCoroutine(StartShowScreen((int)skillName));
        StartCoroutine(ScaleUp((int)skillName));
        StartCoroutine(FadeOut((int)skillName));
    }

    IEnumerator StartShowScreen(int no)
    {
        t = 0;
        d = .5f;

        skill_IntroScreen[no].SetActive(true);

        while (t < d)
        {
            t += Time.deltaTime;
            canvasGroup.alpha = Mathf.Lerp(0f, 1f, t / d);
            yield return null;
        }
    }
    IEnumerator ScaleUp(int no)
    {
        
        float t = 0;
        float d = 1f;
        while (t < d)
        {
            t += Time.deltaTime;
            // Grows from 1 to 1.3 times the size; the scale is never put back to 1 afterwards.
            skill_IntroScreen[no].transform.localScale = Vector2.Lerp(Vector2.one, new Vector2(1.3f, 1.3f), t / d);
            
            yield return null;
        }
    }
    IEnumerator FadeOut(int no)
    {
        yield return new WaitForSeconds(1f);
        t = 0;
        d = .5f;
        while (t < d)
        {
            t += Time.deltaTime;
            canvasGroup.alpha = Mathf.Lerp(1f, 0f, t / d);
            yield return null;
        }
        // Hides the screen; the canvas stays enabled after this.
        skill_IntroScreen[no].SetActive(false);
    }
}
