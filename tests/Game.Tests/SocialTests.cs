/*
 * Runs the social features against a local BackendServer: the FB login with friend and global
 * leaderboards, the score sent on a later start, Play Games sign-in, and the controls read at
 * start. StartBackend points the game at the server through GAME_BACKEND_URL, so it is called
 * before Play.FreshNoTutorial or Play.Fresh. The finally blocks clear the environment variables so
 * later tests start without them. Rows reads the shown texts under one container in dump order, so
 * leaderboard rows come out as rank, name, points triples.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Backend;
using LS;
using Xunit;

public class SocialTests
{
    /// <summary>The game's backend stand-in on a free port; the game's URLs point at it from the next start.</summary>
    static BackendServer StartBackend(out string url)
    {
        // Port 0 makes the OS pick a free loopback port; the listener is stopped at once so the
        // server can bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("GAME_BACKEND_URL", url);
        // The server reads controls.json from the test output folder; the caller disposes of it
        // through its using block or finally.
        return BackendServer.Start(url, Path.Combine(AppContext.BaseDirectory, "controls.json"));
    }

    static string[] Rows(string container)
    {
        // Matching "/container/" takes only texts inside a path segment with exactly that name,
        // not one whose name merely starts with it.
        return Headless.TextDump.ActiveTexts().Where(t => t.path.Contains("/" + container + "/")).Select(t => t.text).ToArray();
    }

    [Fact]
    public void FacebookLoginListsTheLeaderboardsFromTheBackend()
    {
        using (StartBackend(out string url))
        {
            try
            {
                // Three scores, each with its own id, are posted before the game starts, so the
                // lists below have known content.
                foreach (var (name, point, id) in new[] { ("Ravi", 7, "2002"), ("Meena", 4, "2003"), ("Arjun", 9, "2004") })
                    new HttpClient().PostAsync(url + "/api/submitScore", new StringContent(
                        "{\"packageName\":\"com.example.tapgame\",\"lan\":\"en\",\"name\":\"" + name + "\",\"point\":\"" + point + "\",\"id\":\"" + id + "\"}", Encoding.UTF8)).Wait();
                // Ravi and Meena are the player's friends; Arjun is not.
                Environment.SetEnvironmentVariable("GAME_PLAYER_FRIENDS", "2002,2003");
                Play.FreshNoTutorial();
                Play.Do("click LSUIManager.OnClickFBLeaderBoard", "wait 1", "click FBLoginPopUp.OnClickeFBButton", "wait 3");
                Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("FBLoggedIn"));
                // The friends list keeps only the ids in GAME_PLAYER_FRIENDS, ranked by points,
                // with the player last at 1 point.
                Assert.Equal(new[] { "1", "Ravi", "7", "2", "Meena", "4", "3", "Player", "1" }, Rows("FriendsContainer"));
                Play.Do("click FaceBookLeaderBoardPopUp.OnSelectLeaderBoard 1");
                // The global list, selected with index 1, adds the poster who is not a friend and
                // ranks all four by points.
                Assert.Equal(new[] { "1", "Arjun", "9", "2", "Ravi", "7", "3", "Meena", "4", "4", "Player", "1" }, Rows("GlobleContainter"));
                Play.Do("back", "click LSUIManager.OpenSettings", "click SettingScreen.OnClickedFBLoginLogout", "wait 1");
                Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("FBLoggedIn"));
                Assert.Contains("[toast] You have been logged out successfully!", Play.Log.ToString());
                // A double tap on the login button fetches the friends more than once; each id is sent once.
                Play.Do("click SettingScreen.OnClickedFBLoginLogout", "click SettingScreen.OnClickedFBLoginLogout", "wait 3");
                Assert.Equal("2002,2003", FacebookLeaderBoard.Inst.friends.friendList);
                // The connection lost during a login fails the name and friends requests; the game goes on.
                int at = Play.Log.ToString().Length;
                // The 0.01 s wait lets the login start before the connection drops; the log offset
                // limits both checks to this stretch.
                Play.Do("click SettingScreen.OnClickedFBLoginLogout", "click SettingScreen.OnClickedFBLoginLogout", "wait 0.01", "offline", "wait 3", "online");
                Assert.Contains("The Internet connection appears to be offline.", Play.Log.ToString().Substring(at));
                Assert.DoesNotContain("[Exception]", Play.Log.ToString().Substring(at));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_BACKEND_URL", null);
                Environment.SetEnvironmentVariable("GAME_PLAYER_FRIENDS", null);
            }
        }
    }

    [Fact]
    public void StartWhileLoggedInSubmitsTheLevelNotTheCoins()
    {
        using (StartBackend(out string url))
        {
            try
            {
                Play.FreshNoTutorial();
                Play.Do("click LSUIManager.OnClickFBLeaderBoard", "wait 1", "click FBLoginPopUp.OnClickeFBButton", "wait 3");
                LSConfig.TOTAL_COINS = 999;
                GameManager.ReloadData();
                Play.Do("quit");
                Play.Restart();
                Assert.Contains("FB is logged in", Play.Log.ToString());
                // The only global entry carries point 1, the level, not the 999 coins set before
                // the restart.
                Assert.Equal(1, FacebookLeaderBoard.Inst.globalLeaderboard.Single().point);
                Play.Do("click LSUIManager.OpenSettings", "wait 1");
                // On the restarted game the settings button reads LOGOUT, so the login outlived
                // the quit; the next press logs out, and the following start reports not logged
                // in.
                Assert.Equal("LOGOUT", Play.Text("SettingScreen/txtFBButton"));
                Play.Do("click SettingScreen.OnClickedFBLoginLogout", "wait 1", "quit");
                Play.Restart();
                Assert.Contains("FB is not logged in", Play.Log.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_BACKEND_URL", null);
            }
        }
    }

    [Fact]
    public void PlayGamesSignsInAndOut()
    {
        Play.FreshNoTutorial();
        Play.Do("click LSUIManager.OpenSettings", "wait 1", "click SettingScreen.OnClickedOpenPlayGamePopUp", "wait 2");
        // Opening the popup signs in, so its button already offers LOGOUT; pressing it below signs
        // out.
        Assert.Equal("LOGOUT", Play.Text("PlayGameLoginPopup/txtLoginBtn"));
        Play.Do("click PlayGameLoginPopup.OnClickedShowLeaderBoard");
        Assert.Contains("[social] leaderboard shown", Play.Log.ToString());
        Play.Do("click PlayGameLoginPopup.OnClickedPlayGameLogin", "wait 2");
        Assert.False(LeaderboardHandler.Inst.Authenticated());
        Assert.Contains("[social] signed out", Play.Log.ToString());
    }

    [Fact]
    public void ControlsComeFromTheBackendAndItsAbsenceIsPrinted()
    {
        BackendServer backend = StartBackend(out string url);
        try
        {
            Play.Fresh();
            WebServiceManager.LSControls controls = SceneTables.Field<WebServiceManager.LSControls>(WebServiceManager.Inst, "controls");
            // The controls at start come from the served controls.json, here with 500 coins.
            Assert.Equal(500, controls.data.monkey_data.coins);
            int at = Play.Log.ToString().Length;
            Play.Do("click GS.OnSubmit", "wait 1");
            // The submit output must contain 500 on a line of its own; carriage returns are
            // removed so the check holds with either line ending.
            Assert.Contains("\n500\n", Play.Log.ToString().Substring(at).Replace("\r", ""));
            backend.Dispose();
            at = Play.Log.ToString().Length;
            Play.Do("click GS.OnSubmit", "wait 1");
            // With the server disposed, the same submit logs a refused connection instead.
            Assert.Contains("Connection refused", Play.Log.ToString().Substring(at));
        }
        finally
        {
            backend.Dispose();
            Environment.SetEnvironmentVariable("GAME_BACKEND_URL", null);
        }
    }
}
