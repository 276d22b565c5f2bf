/*
 * Pop-up shown when the shared open-screen event names FreeRewards, and closed by that screen's
 * back event. From it the player can go on to the spin wheel or to the gift bag. A bag that is
 * already available closes this pop-up and is opened through the gift box handler; otherwise the
 * gift bag screen is opened instead.
 */
using UnityEngine;
using TMPro;

public class FreeRewardsScreen : PopUpAnimation
{
    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [SerializeField] TextMeshProUGUI txtTitle;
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
        if (scr != UIScreens.FreeRewards)
            return;
        // Back is ignored while the canvas is hidden, so the close sound and shrink animation
        // never play for a pop-up that is not on screen.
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
        txtTitle.text = "FREE REWARDS";
    }

    #endregion

    #region Main Fun.

    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.FreeRewards)
        {
            // The canvas is enabled before ScaleUp starts, and Back reads this same flag to tell
            // whether the pop-up is showing.
            canvas.enabled = true;
            StartCoroutine("ScaleUp", content);
        }
    }
    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }
    public void OnClickSpinWheelScreenOpen()
    {
        LSEventManager.OpenScreen(UIScreens.SpinWheel);
    }

    public void OnClickGiftBagScreenOpen()
    {
        if (GiftBoxHandler.Inst.IsGiftBagAvailable())
        {
            CloseScreen();
            GiftBoxHandler.Inst.OnTapGiftBag();
        }
        else
        {
            LSEventManager.OpenScreen(UIScreens.GiftBag);
        }
    }
    #endregion
}
