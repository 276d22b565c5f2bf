/*
 * Shows and hides the power options popup in response to LSEventManager events. Awake caches the
 * Canvas and subscribes, and OnDestroy unsubscribes. An open event naming PowerOptions enables the
 * canvas and runs the inherited ScaleUp on content. Back or CloseScreen runs ScaleDown, which
 * disables the canvas when done.
 */
using TMPro;
using UnityEngine;

public class PowerOptionScreen : PopUpAnimation
{
    private Canvas canvas;
    [SerializeField] private RectTransform content;
    [Header("Title Text"), SerializeField] private TextMeshProUGUI txtPowerOptionTitle, txtArtifactsTitle, txtDamageTextTitle;
    private void Awake()
    {
        // Cached here because Back and OpenScreen both read or toggle it.
        canvas = GetComponent<Canvas>();
        LSEventManager.OnOpenScreen += OpenScreen;
        LSEventManager.OnBackClicked += Back;
    }

    private void Start()
    {
        SetLanguageTitleText();
    }
    private void OnDestroy()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        LSEventManager.OnBackClicked -= Back;
    }

    /// <summary>
    /// Closes on back as the other popups do, only when this screen is named and shown.
    /// </summary>
    void Back(UIScreens scr)
    {
        if (scr != UIScreens.PowerOptions || !canvas.enabled)
            return;
        CloseScreen();
    }
    private void OpenScreen(UIScreens scr)
    {
        if(scr == UIScreens.PowerOptions)
        {
            canvas.enabled = true;
            // The string overload starts ScaleUp by name, with content as its only argument.
            StartCoroutine("ScaleUp", content);
        }
    }

    public void CloseScreen()
    {
        // Unlike Back, this does not check canvas.enabled, so each call still pops a
        // BackController entry.
        StartCoroutine(ScaleDown(content, canvas));
    }
    void SetLanguageTitleText()
    {
        txtPowerOptionTitle.text = LocalizationManager.Inst.info.POWER_OPTION;
        txtArtifactsTitle.text = LocalizationManager.Inst.info.ARTIFACTS;
        txtDamageTextTitle.text = LocalizationManager.Inst.info.DAMAGE_TEXT;

    }
   
}
