/*
 * Pop-up for Google Play Games sign-in and the leaderboard, opened by the PlayGameLogin
 * open-screen event. One button toggles: if the leaderboard handler reports an authenticated user
 * it signs out, otherwise it signs in. That button stays non-interactable until the login or
 * logout event comes back. Those events switch the label between the localized LOGIN and LOGOUT
 * texts, and a logout also closes this pop-up and opens Settings.
 */
using LS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayGameLoginPopup : PopUpAnimation
{
    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [SerializeField] TextMeshProUGUI txtTitle;
    [SerializeField] TextMeshProUGUI txtLoginBtn;
    [SerializeField] TextMeshProUGUI txtLeaderBoardBtn;
    /// <summary>
    /// Shared by sign-in and sign-out, and disabled while either request is pending.
    /// </summary>
    [SerializeField] Button btnPlayGamesLoginLogout;
    #endregion

    #region Unity Fun.

    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
        LSEventManager.OnGooglePlayLogin += PlayGamesLogin;
        LSEventManager.OnGooglePlayLogout += PlayGamesLogout;
    }

    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
        LSEventManager.OnGooglePlayLogin -= PlayGamesLogin;
        LSEventManager.OnGooglePlayLogout -= PlayGamesLogout;
    }

    void Back(UIScreens scr)
    {
        if (scr != UIScreens.PlayGameLogin)
            return;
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
        txtTitle.text = LocalizationManager.Inst.info.GOOGLE_PLAY_GAMES;
        // Start always writes LOGIN here whatever the sign-in state; only the login event changes
        // the label to LOGOUT.
        txtLoginBtn.text = LocalizationManager.Inst.info.LOGIN;
        txtLeaderBoardBtn.text = LocalizationManager.Inst.info.LEADER_BOARD;
    }

    #endregion

    #region Main Fun.

    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.PlayGameLogin)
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

    public void OnClickedShowLeaderBoard()
    {
        FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("PlayGamesLeaderBoardShow_btn");
        print("Show LeaderBoard.");
        // When offline, only a toast is shown and the leaderboard handler is not called.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }
        else
        {
            LeaderboardHandler.Inst.ShowLeaderBoard();
        }
    }

    public void OnClickedPlayGameLogin()
    {
        print("Login Btn Clciked.");
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ToastPlugin.ToastHelper.ShowToast("No Internet Connectivity", false);
            return;
        }
        else
        {
            // Disabling the button before the request stops repeated taps from starting a second
            // one. PlayGamesLogin or PlayGamesLogout turn it back on.
            btnPlayGamesLoginLogout.interactable = false;
            if (LeaderboardHandler.Inst.Authenticated())
            {
                CloseScreen();
                // Set just before SignOut, and only on this logout path.
                LeaderboardHandler.Inst.isButtonPressed = true;
                FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("PlayGamesLogout_btn");
                LeaderboardHandler.Inst.SignOut();
            }
            else
            {
                FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent("PlayGamesLogin_btn");
                LeaderboardHandler.Inst.SignIn();
            }
        }
    }

    void PlayGamesLogin()
    {
        // Runs on OnGooglePlayLogin; the label now offers logout, which matches the authenticated
        // branch of OnClickedPlayGameLogin.
        txtLoginBtn.text = LocalizationManager.Inst.info.LOGOUT;
        btnPlayGamesLoginLogout.interactable = true;
        ToastPlugin.ToastHelper.ShowToast("You have logged in successfully", false);
    }

    void PlayGamesLogout()
    {
        txtLoginBtn.text = LocalizationManager.Inst.info.LOGIN;
        btnPlayGamesLoginLogout.interactable = true;
        CloseScreen();
        LSEventManager.OpenScreen(UIScreens.Settings);
    }

    #endregion
}
