/*
 * Routes game-wide signals through static events on LSEventManager, so callers need no reference
 * to the listeners. Each public method raises its matching event only when it has subscribers.
 * Opening a screen also feeds analytics and the BackController.CurrentScreen history. A reward
 * screen opens only when IsVideoAvailable returns true for the rewarded video ID's name. LSEvents
 * is an empty component.
 */
using UnityEngine;
using UnityEngine.Events;

public class LSEvents : MonoBehaviour
{
}

/// <summary>
/// Static events keep their handlers until each listener removes itself with -=.
/// </summary>
public static class LSEventManager
{
    #region public events
    public static event System.Action<UIScreens> OnOpenScreen;
    public static event System.Action<string,RewardedVideoID> OnOpenRewardScreen;
    public static event System.Action OnFacebookLogin;
    public static event System.Action OnFacebookLogout;
    public static event System.Action OnGooglePlayLogin;
    public static event System.Action OnGooglePlayLogout;
    public static event System.Action<UIScreens> OnBackClicked;
    public static event System.Action OnInAppPurchased;
    public static event System.Action<LS.FacebookAPIType> OnReloadFB_LeaderBoard;

    public static event System.Action<SpinPackName,int> OnSpinWin;
    public static event System.Action OnSpinStart;
    public static event System.Action<SpinPackName, int> OnGiftWin;
    #endregion

    #region public methods
    public static void OpenScreen(UIScreens scr)
    {
        // An event with no subscribers is null and invoking it would throw, so every raiser here
        // checks first.
        if (OnOpenScreen!= null)
        {
            OnOpenScreen(scr);
        }
        // The analytics name is the enum name plus "_btn". It is skipped for the four listed
        // screens and until the IS_I_ACCEPT preference is nonzero.
        if(UIScreens.DiamondEarning!=scr && UIScreens.RewardAds != scr && UIScreens.FBLogin != scr && UIScreens.FBLeaderBoard != scr && PlayerPrefs.GetInt("IS_I_ACCEPT", 0) != 0)
        {
            LS.FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(scr.ToString()+"_btn");
        }
        // AboutUs stays out of the back history; any other screen is appended after the listeners
        // have run.
        if(UIScreens.AboutUs!= scr)
            BackController.CurrentScreen.Add(scr);
    }

    public static void OpenRewardScreen(string str,RewardedVideoID rewardId)
    {
        // When no video is ready, the update responder gets false and nothing is raised or pushed;
        // only Game_Income_Double also shows a toast.
        if (!RGAdSupportManager.IsVideoAvailable(rewardId.ToString()))
        {
            AdManager.inst.updateResponder.OnUpdateConfirmed(false);
            if (RewardedVideoID.Game_Income_Double == rewardId)
            {
                ToastPlugin.ToastHelper.ShowToast("Ad not ready,Try to next time.", false);
            }
            return;
        }
        if (OnOpenRewardScreen != null)
        {
            OnOpenRewardScreen(str,rewardId);
        }
        // The history records RewardAds, not the passed ID.
        BackController.CurrentScreen.Add(UIScreens.RewardAds);
    }

    public static void FacebookLogin()
    {
        if (OnFacebookLogin!=null)
        {
            OnFacebookLogin();
        }
    }

    public static void FacebookLogout()
    {
        if (OnFacebookLogout != null)
        {
            OnFacebookLogout();
        }
    }

    public static void GooglePlayGamesLogin()
    {
        if (OnGooglePlayLogin != null)
        {
            OnGooglePlayLogin();
        }
    }

    public static void GooglePlayGamesLogout()
    {
        if (OnGooglePlayLogout != null)
        {
            OnGooglePlayLogout();
        }
    }

    public static void BackButtonClicked(UIScreens scr)
    {
        if (OnBackClicked != null)
        {
            OnBackClicked(scr);
        }
    }

    public  static void InAppPurchased()
    {
        if (OnInAppPurchased != null)
        {
            OnInAppPurchased();
        }
    }
    public static void ReloadFB_LeaderBoard(LS.FacebookAPIType typ)
    {
        if(OnReloadFB_LeaderBoard!=null)
        {
            OnReloadFB_LeaderBoard(typ);
        }
    }

    public static void SpinWinPack(SpinPackName name,int val)
    {
        if(OnSpinWin!=null)
        {
            OnSpinWin(name, val);
        }
    }

    public static void SpinStart()
    {
        if(OnSpinStart!=null)
        {
            OnSpinStart();
        }
    }

    public static void GiftWinPack(SpinPackName name, int val)
    {
        if(OnGiftWin!=null)
        {
            OnGiftWin(name, val);
        }
    }
    #endregion

    #region helper methods
    /// <summary>
    /// The parse ignores case. A name T lacks makes Enum.Parse throw ArgumentException, and so does
    /// a T that is not an enum.
    /// </summary>
    public static T ToEnum<T>(this string value)
    {
        return (T)System.Enum.Parse(typeof(T), value, true);
    }
    #endregion
}
