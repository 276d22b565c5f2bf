// Stand-in for the studio's ad mediation SDK (RGAdSupportManager, RGIronSourceManager, RGAdMediationManager,
// AdRequestInfo), headless; not the real SDK. Online, a rewarded video is always available and is watched to the
// end; offline (Application.internetReachability) none is, and showing one fails. Interstitials load, show and
// close. Results come on the next frame with the placement that was asked for.
using System;
using Headless;
using UnityEngine;

/// <summary>The result of an ad request, for the placement that was asked for.</summary>
public class AdRequestInfo
{
    public string PlacementKey { get; private set; }
    public bool IsRequestSuccessfull { get; private set; }
    public bool IsRequestFailed { get; private set; }
    public bool ShouldReleaseReward { get; private set; }

    public AdRequestInfo(string placementKey, bool success, bool releaseReward)
    {
        PlacementKey = placementKey;
        IsRequestSuccessfull = success;
        IsRequestFailed = !success;
        ShouldReleaseReward = releaseReward;
    }

    public override string ToString()
    {
        return "AdRequestInfo(" + PlacementKey + ", success=" + IsRequestSuccessfull + ", reward=" + ShouldReleaseReward + ")";
    }
}

public static class RGAdSupportManager
{
    public static bool IsVideoAvailable(string placementKey)
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool IsInterstitialAvailable(string placementKey)
    {
        return true;
    }

    public static void PreloadInterstitialAd(string placementKey, Action<AdRequestInfo> callback)
    {
        Debug.Log("[ads] interstitial loaded: " + placementKey);
        SdkFrames.NextFrame(() => { if (callback != null) callback(new AdRequestInfo(placementKey, true, false)); });
    }

    public static void ShowInterstitialAd(string placementKey, Action<AdRequestInfo> callback)
    {
        Debug.Log("[ads] interstitial shown: " + placementKey);
        SdkFrames.NextFrame(() =>
        {
            Debug.Log("[ads] interstitial closed: " + placementKey);
            if (callback != null) callback(new AdRequestInfo(placementKey, true, false));
        });
    }

    public static void ShowVideoRewardAd(string placementKey, Action<AdRequestInfo> callback)
    {
        if (!IsVideoAvailable(placementKey))
        {
            Debug.Log("[ads] rewarded video failed, no connection: " + placementKey);
            SdkFrames.NextFrame(() => { if (callback != null) callback(new AdRequestInfo(placementKey, false, false)); });
            return;
        }
        Debug.Log("[ads] rewarded video shown: " + placementKey);
        SdkFrames.NextFrame(() =>
        {
            Debug.Log("[ads] rewarded video watched to the end: " + placementKey);
            if (callback != null) callback(new AdRequestInfo(placementKey, true, true));
        });
    }
}

public static class RGIronSourceManager
{
    /// <summary>position is the game's IronSourceBannerPosition (declared in the game's own code).</summary>
    public static void LoadBannerAd(string placementKey, Enum position)
    {
        Debug.Log("[ads] banner loaded: " + placementKey + " at " + position);
    }

    public static void DisplayBannerAd()
    {
        Debug.Log("[ads] banner displayed");
    }

    public static void DestroyBannerAd()
    {
        Debug.Log("[ads] banner destroyed");
    }
}

namespace ZalreLia.AdMediation.Runtime
{
    public static class RGAdMediationManager
    {
        public static void Initialize()
        {
            Debug.Log("[ads] mediation initialized");
        }
    }
}

namespace ZalreLia.AdMediation
{
    /// <summary>The game imports this namespace (AdManager.cs); nothing in it is used.</summary>
    internal static class Namespace { }
}
