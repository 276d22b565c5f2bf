/*
 * Exit confirmation pop-up that opens on the GameExit open-screen event and quits the application
 * when yes is pressed. Its title, button labels and message come from the localization manager
 * once, at start. Back on the GameExit screen closes it through CloseScreen, which plays the
 * button sound before the shrink animation.
 */
using UnityEngine;
using TMPro;

public class GameExitScreen : PopUpAnimation
{
    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [Header("Title Text")]
    [SerializeField] TextMeshProUGUI txtGameExitTitle;
    [SerializeField] TextMeshProUGUI txtYesBtn;
    [SerializeField] TextMeshProUGUI txtNoBtn;
    [SerializeField] TextMeshProUGUI txtExitMsg;
    #endregion

    #region Unity Fun.
    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
    }

    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
    }

    void Back(UIScreens scr)
    {
        if (scr != UIScreens.GameExit)
            return;
        // A back event while the canvas is hidden does nothing, so no close sound or animation
        // plays for a pop-up that is not shown.
        if (!canvas.enabled)
            return;
        CloseScreen();
    }

    void Awake()
    {
        canvas = this.GetComponent<Canvas>();
    }

    void Start()
    {
        SetLanguageTitleText();
    }

    #endregion

    #region Main Fun.
    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.GameExit)
        {
            canvas.enabled = true;
            StartCoroutine("ScaleUp", content);
        }
    }
    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }

    public void YesBtnClciked()
    {
        Application.Quit();
    }

    void SetLanguageTitleText()
    {
        // These texts are written only in Start, so a language change made later is not reflected
        // on this pop-up.
        txtGameExitTitle.text = LocalizationManager.Inst.info.EXIT;
        txtYesBtn.text = LocalizationManager.Inst.info.YES;
        txtNoBtn.text = LocalizationManager.Inst.info.NO;
        txtExitMsg.text = LocalizationManager.Inst.info.EXIT_MSG;
    }
    #endregion
}
