/*
 * Player profile pop-up, opened by the Profile open-screen event. Titles, the saved player name
 * and the last-played text are filled once in Start. Each opening refreshes the stage count and
 * replays a one-second count-up of the total coins. The edit button switches between showing a
 * name field and saving its text into PlayerProgress.
 */
using LS;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProfileScreen : PopUpAnimation
{
    #region Fields
    Canvas canvas;
    [SerializeField] RectTransform content;
    [Header("Text Title")]
    [SerializeField] TextMeshProUGUI txtProfileTitle;
    [SerializeField] TextMeshProUGUI txtLittleSinghamTitle;
    [SerializeField] TextMeshProUGUI txtEditTitle;
    [SerializeField] TextMeshProUGUI txtLastPlayedTitle;
    [SerializeField] TextMeshProUGUI txtCoinsCollectedTitle;
    [SerializeField] TextMeshProUGUI txtStageCompletedTitle;
    [SerializeField] TextMeshProUGUI txtDamageMeterLvTitle;

    [Header("Text Value")]
    [SerializeField] TextMeshProUGUI txtMinuteAgoTitle;
    [SerializeField] TextMeshProUGUI txtCoinCollectedValue;
    [SerializeField] TextMeshProUGUI txtStageValue;

    [SerializeField] InputField inputName;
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
        if (scr != UIScreens.Profile)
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
        SetLanguageTitleText();
    }
    #endregion

    #region Main Fun.
    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.Profile)
        {
            canvas.enabled = true;
            // LSConfig.LEVEL minus one is shown as stages completed; for example, LEVEL 5 shows 4.
            txtStageValue.text = (LSConfig.LEVEL - 1).ToString();
            StartCoroutine("ScaleUp", content);
            // Started on every opening and runs alongside the scale-up animation.
            StartCoroutine("coinsCollectedDisplayAnimation");
        }
    }
    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }

    void SetLanguageTitleText()
    {
        txtProfileTitle.text = LocalizationManager.Inst.info.PROFILE;
        txtLittleSinghamTitle.text = PlayerProgress.Inst.Info.SinghamName;
        txtEditTitle.text = LocalizationManager.Inst.info.EDIT;
        txtLastPlayedTitle.text = LocalizationManager.Inst.info.LAST_PLAYED;
        txtCoinsCollectedTitle.text = LocalizationManager.Inst.info.COINS_COLLECTED;
        txtStageCompletedTitle.text = LocalizationManager.Inst.info.STAGE_COMPLETED;
        txtDamageMeterLvTitle.text = LocalizationManager.Inst.info.DAMAGE_METER_LV;
        // Read only in Start, so reopening the pop-up shows the same last-played text.
        txtMinuteAgoTitle.text = IdleIncome.inst.GetLastPlayedTime();
    }

    IEnumerator coinsCollectedDisplayAnimation()
    {

        float animationTime = 1.0f;
        float elapsed = 0.0f;
        // The total is read once when the animation starts, so coins gained while it runs appear
        // only on the next opening.
        float coins = (float)PlayerProgress.Inst.Info.TotalCoins;
        while (elapsed < animationTime)
        {
            // t runs from 0 towards 1; for example, 1000 coins at 0.5 seconds shows 500. The loop
            // exits once a second has passed, before t reaches 1, so the line after it writes the
            // exact total.
            float t = elapsed / animationTime;
            txtCoinCollectedValue.text = GameManager.Inst.Formate((int)Mathf.Lerp(0, coins, t));
            elapsed += Time.deltaTime;
            yield return 0;                    // let the frame finish
        }
        txtCoinCollectedValue.text = GameManager.Inst.Formate(coins);
    }

    /// <summary>
    /// The button's own label selects the mode: the localized EDIT label shows the name field and
    /// "SAVE" stores the entry. An empty entry falls back to the localized default name, and that
    /// default is saved too.
    /// </summary>
    public void OnClickEdit()
    {
        SoundManager.inst.Play_ButtonPress();
        if (txtEditTitle.text == LocalizationManager.Inst.info.EDIT)
        {
            inputName.gameObject.SetActive(true);
            // The SAVE label is a literal, not localized, and the else-if below compares against
            // the same literal, so the two must change together.
            txtEditTitle.text = "SAVE";
        }
        else if (txtEditTitle.text == "SAVE")
        {
            if (inputName.text == "")
            {
                txtLittleSinghamTitle.text = LocalizationManager.Inst.info.LITTLE_SINGHAM;
            }
            else
            {
                txtLittleSinghamTitle.text = inputName.text;
            }
            txtEditTitle.text = LocalizationManager.Inst.info.EDIT;
            PlayerProgress.Inst.Info.SinghamName = txtLittleSinghamTitle.text;
            // Hiding the field leaves its text in place for the next edit.
            inputName.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the same canvas flag that OpenScreen sets and Back checks.
    /// </summary>
    public bool IsOpen()
    {
        return canvas.enabled;
    }
    #endregion
}
