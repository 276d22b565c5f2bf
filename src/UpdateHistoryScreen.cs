/*
 * Shows an update-history pop-up. It opens when the shared open event names UpdateHistory, scales
 * its content in, and closes on the matching back event. Its title is set from LocalizationManager
 * at start.
 */
using TMPro;
using UnityEngine;
using static LSEventManager;

public class UpdateHistoryScreen : PopUpAnimation
{
    Canvas canvas;
    [SerializeField] RectTransform content;
    [Header("Title Text")]
    [SerializeField] TextMeshProUGUI txtUpdateHistoryTitle;
    private void OnEnable()
    {
        OnOpenScreen += OpenScreen;
        OnBackClicked += Back;
    }
    private void OnDisable()
    {
        OnOpenScreen -= OpenScreen;
        OnBackClicked -= Back;
    }
    /// <summary>
    /// Back events for other screens are ignored, and so is a back event while the canvas is
    /// already hidden, so the panel is not scaled down twice.
    /// </summary>
    void Back(UIScreens scr)
    {
        if (scr != UIScreens.UpdateHistory)
            return;
        if (!canvas.enabled)
            return;
        CloseScreen();
    }
    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }
    private void Start()
    {
        SetLanguageTitleText();
    }
    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.UpdateHistory)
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
    void SetLanguageTitleText()
    {
        txtUpdateHistoryTitle.text = LocalizationManager.Inst.info.UPDATE_HISTORY;
    }
}
