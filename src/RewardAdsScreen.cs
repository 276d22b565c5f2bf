/*
 * Confirmation pop-up shown before a rewarded video. OnOpenRewardScreen passes the message and
 * which ad to play, and both are kept until the player answers. Yes plays that ad through
 * AdManager. No closes the pop-up and reports failure to AdManager's current updateResponder, the
 * object waiting on the ad result.
 */
using TMPro;
using UnityEngine;

public class RewardAdsScreen : PopUpAnimation
{
    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [SerializeField] TextMeshProUGUI txtmsg;
    RewardedVideoID rewardedVideoID;
    #endregion

    #region Unity Fun.

    void OnEnable()
    {
        LSEventManager.OnOpenRewardScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
    }

    void OnDisable()
    {
        LSEventManager.OnOpenRewardScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
    }

    void Back(UIScreens scr)
    {
        if (scr != UIScreens.RewardAds)
            return;
        if (!canvas.enabled)
            return;
        // Back counts as a no, so the waiting responder still receives a failed result.
        OnYesNoClicked(false);
    }

    void Awake()
    {
        canvas = this.GetComponent<Canvas>();
    }
    void Start()
    {

    }

    #endregion

    #region Main Fun.
    void OpenScreen(string str, RewardedVideoID rewardId)
    {
        canvas.enabled = true;
        txtmsg.text = str;
        rewardedVideoID = rewardId;
        StartCoroutine("ScaleUp", content);
    }
    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }

    public void OnYesNoClicked(bool isYes)
    {
        CloseScreen();
        if (isYes)
        {
            AdManager.inst.ShowRewardedVideoAd(rewardedVideoID);
        }
        else
        {
            AdManager.inst.updateResponder.OnUpdateConfirmed(false);
        }
    }
    #endregion
}
