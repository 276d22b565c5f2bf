using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Google Play Games sign-in and leaderboard. Sign-in and sign-out are announced through
/// LSEventManager.GooglePlayGamesLogin / GooglePlayGamesLogout, which the settings screen and the
/// Play Games popup wait for.
/// </summary>
public class LeaderboardHandler : MonoBehaviour
{
    public static LeaderboardHandler Inst;

    /// <summary>
    /// Set by the popup just before a sign-out the player asked for, so only that one shows the
    /// logged-out toast.
    /// </summary>
    public bool isButtonPressed = false;

    void Awake()
    {
        Inst = this;
        // Routes Social to Play Games.
        PlayGamesPlatform.Activate();
    }

    public void SignIn()
    {
        Social.localUser.Authenticate(OnAuthenticated);
    }

    void OnAuthenticated(bool isSuccess)
    {
        print("Play Games Login : " + isSuccess);
        if (isSuccess)
        {
            LSEventManager.GooglePlayGamesLogin();
        }
        else
        {
            ToastPlugin.ToastHelper.ShowToast("Google Play Games login failed", false);
        }
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        if (isButtonPressed)
        {
            ToastPlugin.ToastHelper.ShowToast("You have been logged out successfully!", false);
            isButtonPressed = false;
        }
        LSEventManager.GooglePlayGamesLogout();
    }

    public bool Authenticated()
    {
        return Social.localUser.authenticated;
    }

    public void ShowLeaderBoard()
    {
        if (Authenticated())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_total_collected_coins);
        }
        else
        {
            SignIn();
        }
    }

    /// <summary>
    /// Scores are sent only while signed in; otherwise they are dropped.
    /// </summary>
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        if (!Social.localUser.authenticated)
            return;
        Social.ReportScore(score, leaderboardId, (bool isSuccess) =>
        {
            print("Score " + score + " reported to " + leaderboardId + " : " + isSuccess);
        });
    }
}
