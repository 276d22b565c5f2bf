/*
 * Runs the settings popup, driven by LSEventManager events for opening, back presses and Facebook
 * or Play Games logins. It shows or hides itself by toggling its Canvas and running scale
 * animations on the content panel. It cycles sound and music volume levels from 0 to 3 and toggles
 * the notification and scientific-notation flags, all kept in PlayerProgress.Inst.Info. Start
 * applies the saved values and localized labels, while the Facebook button label follows the
 * "FBLoggedIn" PlayerPrefs flag. Awake must cache the canvas before OpenScreen, Back or IsOpen use
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LS;
/// <summary>
/// ScaleUp and ScaleDown are not declared here, so they come from PopUpAnimation;
/// IFbUpdateResponder lets FacebookLeaderBoard call OnFbUpdateConfirmed back on this screen.
/// </summary>
public class SettingScreen : PopUpAnimation, IFbUpdateResponder
{
    /// <summary>
    /// Whether the screen is visible depends only on canvas.enabled, so the GameObject stays active
    /// and its event subscriptions stay live while hidden.
    /// </summary>
    private Canvas canvas;
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private Transform scientificIconDisableImg;
    [SerializeField]
    private GameObject soundOff;
    [SerializeField]
    private GameObject musicOff;
    [SerializeField]
    private GameObject notificationOff;

    [Header("Text Title")]
    [SerializeField]
    private TextMeshProUGUI txtSettingsTitle;
    [SerializeField]
    private TextMeshProUGUI txtOptionTitle;
    [SerializeField]
    private TextMeshProUGUI txtSoundTitle;
    [SerializeField]
    private TextMeshProUGUI txtMusicTitle;
    [SerializeField]
    private TextMeshProUGUI txtNotificationTitle;
    [SerializeField]
    private TextMeshProUGUI txtMultiLanguageTitle;
    [SerializeField]
    private TextMeshProUGUI txtScientificNotationTitle;
    [SerializeField]
    private TextMeshProUGUI txtRateTitle;
    [SerializeField]
    private TextMeshProUGUI txtPowerOptionTitle;
    [SerializeField]
    private TextMeshProUGUI txtUpdateHistoryTitle;
    [SerializeField]
    private TextMeshProUGUI txtInfoTitle;
    [SerializeField]
    private TextMeshProUGUI txtSpinTimer;
    [SerializeField]
    private Button btnSpin;
    [SerializeField]
    private TextMeshProUGUI txtFBButton;
    [SerializeField]
    private TextMeshProUGUI txtPlayGameButton;

    [Header("Text Values")]
    [SerializeField]
    private TextMeshProUGUI txtSoundValue;
    [SerializeField]
    private TextMeshProUGUI txtMusicValue;
    [SerializeField]
    private TextMeshProUGUI txtNotificationValue;
    [SerializeField]
    private TextMeshProUGUI txtMultiLanguageValue;
    [SerializeField]
    private TextMeshProUGUI txtScientificNotationValue;
    [SerializeField]
    private TextMeshProUGUI txtRateValue;
    [SerializeField]
    private Button btnFb, btnPlayGame;
    [SerializeField]
    private GameObject spinAlertObj;
    /// <summary>
    /// Candidate levels, possibly one past the maximum, which the switch statements fold back into
    /// the range 0 to 3.
    /// </summary>
    int soundValue;
    int musicValue;

    /// <summary>
    /// Set when a Play Games sign-in was started from this screen, so the later login event can
    /// resume that flow; cleared once the user is authenticated.
    /// </summary>
    bool isButtonClicked;

    /// <summary>
    /// Each subscription is paired with a removal in OnDisable, so a disabled screen never receives
    /// these events.
    /// </summary>
    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
        LSEventManager.OnGooglePlayLogin += OnPlayGamesLoggedin;
        LSEventManager.OnFacebookLogin += OnFB_Login;
        LSEventManager.OnFacebookLogout += OnFB_LogOut;
    }
    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
        LSEventManager.OnGooglePlayLogin -= OnPlayGamesLoggedin;
        LSEventManager.OnFacebookLogin -= OnFB_Login;
        LSEventManager.OnFacebookLogout -= OnFB_LogOut;
    }

    /// <summary>
    /// Back events meant for other screens, and back presses while the canvas is already hidden,
    /// are ignored, so the close sound and animation cannot replay.
    /// </summary>
    void Back(UIScreens scr)
    {
        if (scr != UIScreens.Settings)
            return;

        if (!canvas.enabled)
            return;

        CloseScreen();
    }
    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }
    /// <summary>
    /// Passing false applies the saved levels without advancing them; these calls still play the
    /// button sound and pop animation once at startup.
    /// </summary>
    void Start()
    {
        OnClickedSoundOnOff(false);
        OnClickedMusicOnOff(false);
        InitNotificationOnOffValue();
        SetLanguageTitleText();
    }
    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.Settings)
        {
            Debug.Log("<color=red> Setting Open </color>");
            canvas.enabled = true;
            // The coroutine is started by name and passed the content panel to scale in.
            StartCoroutine("ScaleUp", content);
        }
    }
    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        // The canvas is handed to the scale-down coroutine along with the content panel.
        StartCoroutine(ScaleDown(content, canvas));
    }

    public void OpenPowerOptionSelection()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.PowerOptions);
    }
    public void OpenUpdateHistory()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.UpdateHistory);
    }


    void SetLanguageTitleText()
    {
        txtSettingsTitle.text = LocalizationManager.Inst.info.SETTINGS;
        txtSoundTitle.text = LocalizationManager.Inst.info.SOUND;
        txtMusicTitle.text = LocalizationManager.Inst.info.MUSIC;
        txtNotificationTitle.text = LocalizationManager.Inst.info.NOTIFICATION;
        txtMultiLanguageTitle.text = LocalizationManager.Inst.info.MULTI_LANGUAGE;
        txtScientificNotationTitle.text = LocalizationManager.Inst.info.SCIENTIFIC_NOTATION;
        txtRateTitle.text = LocalizationManager.Inst.info.RATE;
        txtPowerOptionTitle.text = LocalizationManager.Inst.info.POWER_OPTION;
        txtUpdateHistoryTitle.text = LocalizationManager.Inst.info.UPDATE_HISTORY;
        txtInfoTitle.text = LocalizationManager.Inst.info.INFO;
        txtPlayGameButton.text = LocalizationManager.Inst.info.GOOGLE_PLAY_GAMES;
        // A stored 1 means logged in; any other value, including a missing key (read as 0), shows
        // the login text.
        txtFBButton.text = PlayerPrefs.GetInt("FBLoggedIn") == 1 ? LocalizationManager.Inst.info.LOGOUT : LocalizationManager.Inst.info.LOGIN;
        txtSpinTimer.text = "SPIN WHEEL";
        if (!PlayerProgress.Inst.Info.ScientificNotation)
        {
            // A knob y position of -23 means disabled and 23 means enabled;
            // OnClickedScientificNotationOnOff uses the same numbers, so they must change
            // together.
            scientificIconDisableImg.localPosition = new Vector2(scientificIconDisableImg.localPosition.x, -23);
            txtScientificNotationValue.text = LocalizationManager.Inst.info.DISABLED;
        }
        else
        {
            scientificIconDisableImg.localPosition = new Vector2(scientificIconDisableImg.localPosition.x, 23);
            txtScientificNotationValue.text = LocalizationManager.Inst.info.ENABLE;
        }
    }
    public void OnClickedScientificNotationOnOff()
    {
        SoundManager.inst.Play_ButtonPress();
        // Pop effect: the parent grows by 0.1 over 0.1 s, then scales back to 1 after a 0.1 s
        // delay.
        iTween.ScaleAdd(scientificIconDisableImg.parent.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.1f);
        iTween.ScaleTo(scientificIconDisableImg.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.1f, "time", 0.1f));
        // The display mode (LSConfig.cRType) and the saved flag are flipped together, then
        // GameManager.ReloadData refreshes values shown elsewhere.
        if (PlayerProgress.Inst.Info.ScientificNotation)
        {
            LSConfig.cRType = CRType.Number;
            scientificIconDisableImg.localPosition = new Vector2(scientificIconDisableImg.localPosition.x, -23);
            PlayerProgress.Inst.Info.ScientificNotation = false;
            txtScientificNotationValue.text = LocalizationManager.Inst.info.DISABLED;
        }
        else
        {
            LSConfig.cRType = CRType.Scientific;
            scientificIconDisableImg.localPosition = new Vector2(scientificIconDisableImg.localPosition.x, 23);
            PlayerProgress.Inst.Info.ScientificNotation = true;
            txtScientificNotationValue.text = LocalizationManager.Inst.info.ENABLE;
        }
        GameManager.ReloadData();
    }
    /// <summary>
    /// The level rises by one per click and wraps: with a saved level of 2, a click gives 3 (HIGH),
    /// the next gives 4, which falls to default and becomes 0 (OFF), and the next gives 1 (LOW).
    /// Any saved value outside 1 to 3 resets to 0.
    /// </summary>
    public void OnClickedSoundOnOff(bool isClicked)
    {
        SoundManager.inst.Play_ButtonPress();
        iTween.ScaleAdd(soundOff.transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.1f);
        iTween.ScaleTo(soundOff.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.1f, "time", 0.1f));
        if (isClicked == true)
        {
            soundValue = PlayerProgress.Inst.Info.SoundVolume + 1;
        }
        else
        {
            soundValue = PlayerProgress.Inst.Info.SoundVolume;
        }
        switch (soundValue)
        {
            // Only level 1 hides the off overlay, because levels 2 and 3 can only be reached
            // through level 1.
            case 1:
                soundOff.gameObject.SetActive(false);
                txtSoundValue.text = LocalizationManager.Inst.info.LOW;
                PlayerProgress.Inst.Info.SoundVolume = 1;
                SoundManager.inst.SoundVolumeConfig(1);
                break;
            case 2:
                txtSoundValue.text = LocalizationManager.Inst.info.MEDIUM;
                PlayerProgress.Inst.Info.SoundVolume = 2;
                SoundManager.inst.SoundVolumeConfig(2);
                break;
            case 3:
                txtSoundValue.text = LocalizationManager.Inst.info.HIGH;
                PlayerProgress.Inst.Info.SoundVolume = 3;
                SoundManager.inst.SoundVolumeConfig(3);
                break;
            default:
                txtSoundValue.text = LocalizationManager.Inst.info.OFF;
                PlayerProgress.Inst.Info.SoundVolume = 0;
                soundOff.gameObject.SetActive(true);
                SoundManager.inst.SoundVolumeConfig(0);
                break;
        }
    }

    /// <summary>
    /// Uses the same wrap-around cycle as OnClickedSoundOnOff, applied to the music level, musicOff
    /// and MusicVolumeConfig.
    /// </summary>
    public void OnClickedMusicOnOff(bool isClicked)
    {
        SoundManager.inst.Play_ButtonPress();
        iTween.ScaleAdd(musicOff.transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.1f);
        iTween.ScaleTo(musicOff.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.1f, "time", 0.1f));
        if (isClicked == true)
        {
            musicValue = PlayerProgress.Inst.Info.MusicVolume + 1;
        }
        else
        {
            musicValue = PlayerProgress.Inst.Info.MusicVolume;
        }
        switch (musicValue)
        {
            // As with sound, only level 1 hides the overlay, since it is the only level reached
            // straight from 0.
            case 1:
                musicOff.gameObject.SetActive(false);
                txtMusicValue.text = LocalizationManager.Inst.info.LOW;
                PlayerProgress.Inst.Info.MusicVolume = 1;
                SoundManager.inst.MusicVolumeConfig(1);
                break;
            case 2:
                txtMusicValue.text = LocalizationManager.Inst.info.MEDIUM;
                PlayerProgress.Inst.Info.MusicVolume = 2;
                SoundManager.inst.MusicVolumeConfig(2);
                break;
            case 3:
                txtMusicValue.text = LocalizationManager.Inst.info.HIGH;
                PlayerProgress.Inst.Info.MusicVolume = 3;
                SoundManager.inst.MusicVolumeConfig(3);
                break;
            default:
                txtMusicValue.text = LocalizationManager.Inst.info.OFF;
                PlayerProgress.Inst.Info.MusicVolume = 0;
                musicOff.gameObject.SetActive(true);
                SoundManager.inst.MusicVolumeConfig(0);
                break;
        }
    }

    public void OnClickedNotificationOnOff()
    {
        SoundManager.inst.Play_ButtonPress();
        iTween.ScaleAdd(notificationOff.transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0f), 0.1f);
        iTween.ScaleTo(notificationOff.transform.parent.gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.1f, "time", 0.1f));
        // The label is set from the old value before the flag is inverted, so a flag of true shows
        // OFF and then becomes false.
        if (PlayerProgress.Inst.Info.NotificationOnOff == true)
        {
            txtNotificationValue.text = LocalizationManager.Inst.info.OFF;
            notificationOff.SetActive(true);
        }
        else
        {
            txtNotificationValue.text = LocalizationManager.Inst.info.ON;
            notificationOff.SetActive(false);
        }
        PlayerProgress.Inst.Info.NotificationOnOff = !PlayerProgress.Inst.Info.NotificationOnOff;
    }
    /// <summary>
    /// Shows the saved state without changing it; called once from Start.
    /// </summary>
    void InitNotificationOnOffValue()
    {
        if (!PlayerProgress.Inst.Info.NotificationOnOff)
        {
            txtNotificationValue.text = LocalizationManager.Inst.info.OFF;
            notificationOff.SetActive(true);
        }
        else
        {
            txtNotificationValue.text = LocalizationManager.Inst.info.ON;
            notificationOff.SetActive(false);
        }
    }
    public void OnClickedFBLoginLogout()
    {
        print("FB Login LogOut.");
        // The responder is registered before either branch so the login or logout result comes
        // back to OnFbUpdateConfirmed; isButtonPressed is set only on the logout path.
        FacebookLeaderBoard.Inst.fbUpdateResponder = this;

        if (PlayerPrefs.GetInt("FBLoggedIn") == 1)
        {
            FacebookLeaderBoard.Inst.isButtonPressed = true;
            FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("FB_Logout_btn");
            FacebookLeaderBoard.Inst.SignOut();
        }
        else
        {
            FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("FB_Login_btn");
            FacebookLeaderBoard.Inst.FBloginBtn();
        }
    }
    public void OnClickedOpenPlayGamePopUp()
    {
        // When offline, only a toast is shown. When authenticated, settings closes and the Play
        // Games screen opens. Otherwise sign-in starts and isButtonClicked records that this
        // screen asked for it.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Social.localUser.authenticated)
            {
                CloseScreen();
                isButtonClicked = false;
                LSEventManager.OpenScreen(UIScreens.PlayGameLogin);
            }
            else
            {
                isButtonClicked = true;
                LeaderboardHandler.Inst.SignIn();
            }
        }
        else
        {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
        }
    }
    /// <summary>
    /// Reacts only when this screen started the sign-in, so logins begun elsewhere do not open the
    /// Play Games screen; it retries the same checks now that login has been reported.
    /// </summary>
    void OnPlayGamesLoggedin()
    {
        if (isButtonClicked)
        {
            OnClickedOpenPlayGamePopUp();
        }
    }
    /// <summary>
    /// Reflects the canvas state rather than whether the GameObject is active.
    /// </summary>
    public bool IsOpen()
    {
        return canvas.enabled;
    }
    public void OpenInfoScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.Info);
    }
    public void OnRateUs()
    {
        SoundManager.inst.Play_ButtonPress();
        // Opens the Play Store page for this app, using its bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    /// <summary>
    /// These handlers change only the button label; the "FBLoggedIn" flag is not read here.
    /// </summary>
    void OnFB_Login()
    {
        print("Set FB Btn Text Login->setting");
        txtFBButton.text = LocalizationManager.Inst.info.LOGOUT;
    }
    void OnFB_LogOut()
    {
        print("Set FB Btn Text Logout->setting");
        txtFBButton.text = LocalizationManager.Inst.info.LOGIN;
    }

    public void OnFbUpdateConfirmed(bool isSuccess)
    {
        // Both buttons are re-enabled and the label is re-read from PlayerPrefs whatever isSuccess
        // is, so the label follows the stored flag rather than the reported result.
        btnFb.interactable = btnPlayGame.interactable = true;
        txtFBButton.text = PlayerPrefs.GetInt("FBLoggedIn") == 1 ? LocalizationManager.Inst.info.LOGOUT : LocalizationManager.Inst.info.LOGIN;
    }
}
