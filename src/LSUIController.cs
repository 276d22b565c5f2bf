/*
 * Drives the lower sliding panel that hosts the Skills, Artifacts, Friends, Shop and PowerUps
 * lists inside one ScrollRect. Footer taps arrive through FooterHandler_OpenScreen, which swaps
 * the scroll content, fades the progress group out and slides the panel up; tapping the open
 * screen again, or a back press, goes through CloseContent, which fades the group in and slides
 * the panel down. The coroutines share the fields isOpen, isPanleAnimate, scrId and val, and the
 * isPanleAnimate lock is set on a tap and cleared only when contentUpHalf finishes.
 * BackController.CurrentScreen is kept so that its last entry is the screen now shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LSUIController : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve curve;
    [SerializeField]
    private RectTransform scrollViewPort;
    [SerializeField]
    private RectTransform HalfScrollviewPort;
    [SerializeField]
    private RectTransform FullScrollViewPort;
    [SerializeField]
    private RectTransform SkillsContent;
    [SerializeField]
    private RectTransform ArtifactsContent;
    [SerializeField]
    private RectTransform SubHeroContent;
    [SerializeField]
    private RectTransform ShopContent;
    [SerializeField]
    private RectTransform PowerUpContent;
    [SerializeField]
    private CanvasGroup LsProgressContent;
    [SerializeField]
    private GameObject contentPanel;
    [SerializeField]
    private Toggle UpDownBtn;

    private bool isOpen = false;

    private ScrollRect scrollRect;

    private Vector2 middlePos;
    private Vector2 bottumPos;

    private bool isPanleAnimate = false;
    IEnumerator contentOpen, fadeInOut;

    private int scrId;

    private void Start()
    {

        isPanleAnimate = false;

        scrollRect = scrollViewPort.transform.parent.GetComponent<ScrollRect>();
        middlePos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2));
        // The resting y used as the lower bound is the sum of two world points: the bottom-centre
        // of the screen and a point at pixelHeight / 2.18.
        bottumPos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth / 2, 0)) + Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2.18f));
    }

    private void OnEnable()
    {
        // Handlers are attached here and detached in OnDisable, so a disabled panel ignores footer
        // and back events.
        FooterHandler.OpenScreen += FooterHandler_OpenScreen;
        LSEventManager.OnBackClicked += Back;
    }
    private void OnDisable()
    {
        FooterHandler.OpenScreen -= FooterHandler_OpenScreen;
        LSEventManager.OnBackClicked -= Back;
    }

    void Back(UIScreens scr)
    {
        switch(scr)
        {
            case UIScreens.Skills:
            case UIScreens.PowerUps:
            case UIScreens.Friends:
            case UIScreens.Shop:
                // During a tutorial, back presses on these screens are ignored. Any other screen
                // falls through and is left alone.
                if (TutorialManager.inst.IsTutorialExist)
                    return;

                CloseContent();
                // Pops the entry pushed or replaced by FooterHandler_OpenScreen, so the list needs
                // at least one entry here.
                BackController.CurrentScreen.RemoveAt(BackController.CurrentScreen.Count - 1);
                break;
        }
    }

    private void FooterHandler_OpenScreen(UIScreens scr)
    {
        if (isPanleAnimate)
            return;

        // The lock is set only when a slide will start: either the panel is closed and will open,
        // or the tapped screen is already shown and will close. contentUpHalf clears it at its
        // end.
        if (!isOpen || scrId == (int)scr) {
            isPanleAnimate = true;
        }

        if (fadeInOut != null)
        {
            StopCoroutine(fadeInOut);
        }

        // StartCoroutine runs the fade up to its first yield at once, so its isOpen check sees the
        // state from before this tap opens the panel, and an already open panel keeps its alpha.
        StartCoroutine(fadeInOut = FadeOutLsProgressContent());
       
        if(BackController.CurrentScreen.Count != 0)
        {
            // Switching between list screens replaces the top entry instead of stacking, so one
            // back press always closes the panel.
            BackController.CurrentScreen[BackController.CurrentScreen.Count - 1] = scr;
        }
        else
        {
            BackController.CurrentScreen.Add(scr);
        }

        switch(scr)
        {
            case UIScreens.Skills:
                CanvasManager.inst.ChangeCanvas(CanvasManager.inst.skillCanvas);
                LoadScreen(SkillsContent);

                // Tutorial
                {
                    Tutorial_SkillClick();
                }
                break;

            case UIScreens.Artifacts:
                CanvasManager.inst.ChangeCanvas(CanvasManager.inst.artefectsCanvas);
                LoadScreen(ArtifactsContent);
                break;

            case UIScreens.Friends:
                CanvasManager.inst.ChangeCanvas(CanvasManager.inst.friendsCanvas);
                LoadScreen(SubHeroContent);

                Tutorial_HeroClick();
                break;

            case UIScreens.Shop:
                CanvasManager.inst.ChangeCanvas(CanvasManager.inst.shopCanvas);
                LoadScreen(ShopContent);
                break;

            case UIScreens.PowerUps:
                CanvasManager.inst.ChangeCanvas(CanvasManager.inst.powerUpCanvas);
                LoadScreen(PowerUpContent);
                break;
        }
        if (!isOpen)
        {
            if (contentOpen != null)
            {
                StopCoroutine(contentOpen);
            }
            StartCoroutine(contentOpen = contentUpHalf(true));
        }
        // Example: Skills is shown and Skills is tapped again. The content reloads, no slide up
        // starts because isOpen is true, and this branch closes the panel. CloseContent has
        // already reset scrId to None, so the return keeps it there.
        if(scrId == (int)scr)
        {
            CloseContent();
            return;
        }

        scrId = (int)scr;
    }

   
    private void Tutorial_SkillClick()
    {
        if (!TutorialManager.inst.IsTutorial)
            return;

        // The first branch moves the lesson from the skill button to the upgrade tap, and the
        // second from a later skill button press to skill activation. Only one of them applies per
        // tap.
        if (TutorialManager.inst.IsTutorial && TutorialManager.inst.IsSkillBtnClicked() && !TutorialManager.inst.IsTapUpgradeBtnClicked())
        {
            TutorialManager.inst.HideLesson();
            TutorialManager.inst.SetState(TutorialState.TapUpgrade);
        }
        else if (TutorialManager.inst.IsTutorial && TutorialManager.inst.IsSkillBtnClick2() && !TutorialManager.inst.IsSkillActivate())
        {
            TutorialManager.inst.HideLesson();
            TutorialManager.inst.SetState(TutorialState.Skill_Activate);
        }
    }

    private void Tutorial_HeroClick()
    {
        if (!TutorialManager.inst.IsTutorial)
            return;

        // The hero lesson advances only after the skill step has been played.
        if (TutorialManager.inst.IsHeroBtnClicked() && !TutorialManager.inst.IsHeroActivate() && TutorialManager.inst.IsSkillPlay())
        {
            TutorialManager.inst.HideLesson();
            TutorialManager.inst.SetState(TutorialState.Hero_Activate);
        }
}

    IEnumerator FadeInLsProgressContent()
    {
        float t = 0;
        float d = 0.2f;
        while (t < d)
        {
            t += Time.deltaTime;
            // On the last frame t / d can pass 1, and Mathf.Lerp clamps it, so the alpha ends at
            // exactly 1.
            LsProgressContent.alpha = Mathf.Lerp(0, 1, t / d);
            yield return null;
        }
    }

    IEnumerator FadeOutLsProgressContent()
    {
        if(!isOpen)
        {
            float t = 0;
            float d = 0.2f;
            while (t < d)
            {
                t += Time.deltaTime;
                LsProgressContent.alpha = Mathf.Lerp(1, 0, t / d);
                yield return null;
            }
        }
    }

    void LoadScreen(RectTransform objContent)
    {
        // Every list is pushed back to z 20 and the chosen one is brought to z 10, so only that
        // list is drawn in front.
        SkillsContent.gameObject.transform.position = new Vector3(SkillsContent.gameObject.transform.position.x, SkillsContent.gameObject.transform.position.y, 20);
        ArtifactsContent.gameObject.transform.position = new Vector3(ArtifactsContent.gameObject.transform.position.x, ArtifactsContent.gameObject.transform.position.y, 20);
        SubHeroContent.gameObject.transform.position = new Vector3(SubHeroContent.gameObject.transform.position.x, SubHeroContent.gameObject.transform.position.y, 20);
        ShopContent.gameObject.transform.position = new Vector3(ShopContent.gameObject.transform.position.x, ShopContent.gameObject.transform.position.y, 20);
        PowerUpContent.gameObject.transform.position = new Vector3(PowerUpContent.gameObject.transform.position.x, PowerUpContent.gameObject.transform.position.y, 20);

        objContent.gameObject.transform.position = new Vector3(objContent.gameObject.transform.position.x, objContent.gameObject.transform.position.y, 10);
        scrollRect.content = objContent;

        // A y of 1 scrolls the new content to its top.
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    public void CloseContent()
    {
        // Clearing scrId means the next footer tap is never taken as a second tap on an open
        // screen.
        scrId = (int)UIScreens.None;

        if (fadeInOut != null)
        {
            StopCoroutine(fadeInOut);
        }
        StartCoroutine(fadeInOut = FadeInLsProgressContent());

        if (contentOpen != null)
        {
            StopCoroutine(contentOpen);
        }
        StartCoroutine(contentOpen = contentUpHalf(false));

        // Reset the UpDown btn
        UpDownBtn.isOn = true;
    }

    public void OnUpDownBtn()
    {
        if (UpDownBtn.isOn)
        {
            // The sizeDelta of the RectTransform is a Vector2, so the z of 10 is dropped. The
            // coroutine is started by name so that it can stop itself with
            // StopCoroutine("contentUpFull").
            scrollViewPort.sizeDelta = new Vector3(HalfScrollviewPort.rect.width, HalfScrollviewPort.rect.height, 10);
            StartCoroutine("contentUpFull", false);
        }
        else
        {
            scrollViewPort.sizeDelta = new Vector3(FullScrollViewPort.rect.width, FullScrollViewPort.rect.height, 10);
            StartCoroutine("contentUpFull", true);
        }
    }

    /// <summary>
    /// This is the panel's current target y, shared by contentUpFull and contentUpHalf. It starts
    /// at -10, below the area, and is reset to -10 each time the panel opens.
    /// </summary>
    float val = -10;

    IEnumerator contentUpFull(bool isUp)
    {
        // val moves 0.5 world units per frame and is not clamped, but the drawn y is clamped
        // between bottumPos.y and middlePos.y. The loop ends once val passes the bound it is
        // heading to; for example, from -10 with a middlePos.y of 0 it takes 20 frames.
        while (true)
        {
            if (isUp)
                val += 0.5f;
            else
                val -= 0.5f;

            contentPanel.transform.position = new Vector3(0, Mathf.Clamp(val, bottumPos.y, middlePos.y), 10);

            if (val >= middlePos.y && isUp)
            {
                StopCoroutine("contentUpFull");
            }
            if (val <= bottumPos.y && !isUp)
            {
                StopCoroutine("contentUpFull");
            }

            yield return null;
        }
    }

    IEnumerator contentUpHalf(bool isUp)
    {
        scrollViewPort.sizeDelta = new Vector3(HalfScrollviewPort.rect.width, HalfScrollviewPort.rect.height, 10);
        // isOpen is set true even when closing, so it stays true until the slide down completes
        // below.
        isOpen = true;

        if (isUp)
        {
            CanvasManager.inst.mainScrollCanvas.enabled = true;
            val = -10;
            // Opening slides from val (-10) to yPos (bottumPos.y) over 0.3 s, shaped by curve.
            // Closing runs the same lerp in reverse, from yPos to val.
            yPos = bottumPos.y;
        }
        else
        {
            if(val > -5)
            {
                val = middlePos.y;
                yPos = middlePos.y;
            }
        }

        t = 0;
        d = 0.3f;
        while (t < d)
        {
            t += Time.deltaTime;
            if(isUp)
                contentPanel.transform.position = new Vector3(0, Mathf.Lerp(val, yPos, curve.Evaluate(GameManager.Map(0, d, 0f, 1f, t / d))), 10);
            else
                contentPanel.transform.position = new Vector3(0, Mathf.Lerp(yPos, val, curve.Evaluate(GameManager.Map(0, d, 0f, 1f, t / d))), 10);

            yield return null;
        }

        if (!isUp)
        {
            // The canvas is disabled and isOpen cleared only after the slide down finishes, and
            // the lock is released in both directions.
            CanvasManager.inst.mainScrollCanvas.enabled = false;
            isOpen = false;
        }

        isPanleAnimate = false;
    }

    /// <summary>
    /// These fields are shared across runs of contentUpHalf. Each start first stops the previous
    /// run held in contentOpen.
    /// </summary>
    float yPos;
    float t, d;

    #region Public Method

    public void OpenSkillPanle()
    {
        isPanleAnimate = false;
        // Presetting scrId to another screen makes FooterHandler_OpenScreen treat the call as a
        // switch, never as a close, so Skills ends up shown even if it was already open. The lock
        // is cleared first so the call is not dropped.
        scrId = (int)UIScreens.Friends;
        FooterHandler_OpenScreen(UIScreens.Skills);
    }

    public void OpenFriendsPanle()
    {
        isPanleAnimate = false;
        // This mirrors OpenSkillPanle, with Skills as the preset, so that Friends is always left
        // open.
        scrId = (int)UIScreens.Skills;
        FooterHandler_OpenScreen(UIScreens.Friends);
    }

    #endregion
}
