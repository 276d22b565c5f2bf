/*
 * Shows the daily reward popup when LSEventManager opens UIScreens.DailyReward, and closes it on a
 * back press or through CloseScreen. Opening also enables the DailyRewardControl on the same
 * object and closing disables it, so that component only runs while the popup is up. The labels
 * are localized once in Start.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class DailyRewardScreen : PopUpAnimation
{
    Canvas canvas;
    DailyRewardControl rewardControl;

    #region Private Variable
    [SerializeField] RectTransform content;
    #endregion

    #region Public Variable

    [Header("Text Title")]
    [SerializeField] TextMeshProUGUI txtDailyRewardsTitle;
    [SerializeField] TextMeshProUGUI txtCollect;
    [SerializeField] List<TextMeshProUGUI> txtDayTitle;

    #endregion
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

    private void Back(UIScreens scr)
    {
        if (scr != UIScreens.DailyReward)
            return;

        // Back events arrive for every screen, so a press that comes while the canvas is already
        // off is ignored.
        if (!canvas.enabled)
            return;

        CloseScreen();
    }

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
        rewardControl = GetComponent<DailyRewardControl>();
    }

    void Start()
    {
        SetLanguageTitleText();
    }

    /// <summary>
    /// Open the Screen and Scale-up animation
    /// </summary>
    private void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.DailyReward)
        {
            canvas.enabled = true;
            // The reward logic is switched on together with the canvas and switched off again in
            // CloseScreen.
            rewardControl.enabled = true;

            StartCoroutine("ScaleUp", content);
        }
    }

    public void CloseScreen()
    {
        StartCoroutine(ScaleDown(content, canvas));
        rewardControl.enabled = false;
        SoundManager.inst.Play_ButtonPress();
    }

    private void SetLanguageTitleText()
    {
        txtDailyRewardsTitle.text = LocalizationManager.Inst.info.DAILYREWARDS;
        txtCollect.text = LocalizationManager.Inst.info.COLLECT;
        for (int i = 0; i < txtDayTitle.Count; i++)
        {
            // Day labels are numbered from one in list order. For example, the third entry becomes
            // the localized DAY word, then a space, then 3.
            txtDayTitle[i].text = LocalizationManager.Inst.info.DAY + " " + (i + 1);
        }
    }

    /// <summary>
    /// Visibility is judged by the canvas flag alone, which OpenScreen turns on immediately.
    /// </summary>
    public bool IsOpen()
    {
        return canvas.enabled;
    }
}
