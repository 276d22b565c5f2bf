/*
 * Keeps the background sprite in step with the level. Start picks the sprite from the saved
 * bgLevelNo. Each OnChangeLevel event, heard only while enabled, runs a one-second crossfade: bg
 * fades down while bg2 fades up with the new sprite, then bg takes the sprite at full opacity and
 * bg2 is hidden. The Avishkar_lab object is shown only for level 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundHandler : MonoBehaviour
{
    [SerializeField]
    private Sprite[] bgSprite;
    [SerializeField]
    private SpriteRenderer bg, bg2;
    [SerializeField]
    private GameObject Avishkar_lab;

    /// <summary>
    /// Elapsed time and duration of the fade, in seconds.
    /// </summary>
    float t, d;
    void OnEnable()
    {
        LSLevelScreenViewController.OnChangeLevel += ChangeBG;
    }
    void OnDisable()
    {
        LSLevelScreenViewController.OnChangeLevel -= ChangeBG;
    }

    void Start()
    {
        if (PlayerProgress.Inst.Info.bgLevelNo == 1)
            Avishkar_lab.SetActive(true);
        bg.sprite = bgSprite[PlayerProgress.Inst.Info.bgLevelNo];
    }
    void ChangeBG(int lvl)
    {
        StartCoroutine(FadeInOut(lvl));
    }

    IEnumerator FadeInOut(int lvl)
    {
        bg2.gameObject.SetActive(true);
        bg2.sprite = bgSprite[lvl];

        t = 0;
        d = 1f;

        // Alpha follows t/d; for example, at t = 0.5 s bg sits at 0.55 and bg2 at 0.65.
        while (t < d)
        {
            t += Time.deltaTime;
            bg.color = new Color(bg.color.r
                , bg.color.g
                , bg.color.b
                , Mathf.Lerp(1f, 0.1f, t / d));

            bg2.color = new Color(bg2.color.r
                , bg2.color.g
                , bg2.color.b
                , Mathf.Lerp(0.3f, 1f, t / d));
            yield return null;
        }
        // bg is restored to full opacity with the new sprite before bg2 is hidden, so the swap
        // shows no jump.
        bg.sprite = bgSprite[lvl];
        bg.color = new Color(bg.color.r
                ,bg.color.g
                ,bg.color.b
                ,1f);
        bg2.gameObject.SetActive(false);
        if (lvl == 1)
            Avishkar_lab.SetActive(true);
        else
            if (Avishkar_lab.activeInHierarchy)
                Avishkar_lab.SetActive(false);
    }

}
