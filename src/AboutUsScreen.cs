/*
 * Shows the legal-agreement popup, which must be accepted once before it can be dismissed.
 * Acceptance is kept in the PlayerPrefs key IS_I_ACCEPT. Start reads that key to lock or unlock
 * the toggle and the accept and close buttons, and OnEnable and OnDisable read it to decide
 * whether back presses are handled. The popup opens when LSEventManager raises OpenScreen with
 * UIScreens.AboutUs. Each link button asks LSEventManager to open another screen.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using RGSDK;
using TMPro;

public class AboutUsScreen : PopUpAnimation
{
    /// <summary>
    /// Cached in Awake. Its enabled flag is what Back checks to tell whether the popup is currently
    /// showing.
    /// </summary>
    Canvas canvas;

    [SerializeField] RectTransform content;
    [SerializeField] Toggle btnToggle;
    [SerializeField] Button btnIAccept, btnClose;
    /// <summary>
    /// Deactivated in Awake, before the first frame, so the restore-purchase button starts hidden.
    /// </summary>
    [SerializeField] GameObject btnRestorePurchaseObj;

    [Header("Title Text")]
    [SerializeField] TextMeshProUGUI txtAboutUsTitle;
    [SerializeField] TextMeshProUGUI txtIAccept;
    [SerializeField] TextMeshProUGUI txtDisclaimer, txtEula, txtTerms_Conditions, txtPrivacyPolicy, txtHowToPlay, txtRestorePurchase;

    void OnEnable()
    {
        LSEventManager.OnOpenScreen += OpenScreen;
        // Back is only wired up after acceptance, so the back button cannot dismiss the screen
        // before the terms are accepted. The flag is read again in OnDisable; accepting while
        // enabled wires it up in OnClickedIAccept.
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 1)
        {
            LSEventManager.OnBackClicked += Back;
        }
    }

    void OnDisable()
    {
        LSEventManager.OnOpenScreen -= OpenScreen;
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 1)
        {
            LSEventManager.OnBackClicked -= Back;
        }
    }

    private void Back(UIScreens scr)
    {
        if (scr != UIScreens.AboutUs)
            return;

        // Back presses are broadcast to every screen, so one that arrives while this canvas is off
        // is ignored rather than replaying the close animation.
        if (!canvas.enabled)
            return;

        print("call Aboutus");
        CloseScreen();
    }

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
        btnRestorePurchaseObj.SetActive(false);
    }

    void Start() {
        SetTitleText();
        // Not yet accepted: Accept follows the toggle's current state and Close stays disabled, so
        // accepting is the only way to leave the popup.
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 0)
        {
            this.btnIAccept.interactable = this.btnToggle.isOn ? true : false;
            this.btnClose.interactable = false;
        }
        else
        {
            // Already accepted: the toggle is shown checked and locked, and Accept is disabled,
            // which leaves Close and back as the ways out.
            this.btnToggle.isOn = true;
            this.btnIAccept.interactable = false;
            this.btnToggle.interactable = false;
        }
    }

    void SetTitleText()
    {
        txtAboutUsTitle.text = LocalizationManager.Inst.info.LEGAL_AGREEMENT;
        txtIAccept.text = LocalizationManager.Inst.info.IACCEPT;
        txtDisclaimer.text = LocalizationManager.Inst.info.DISCLAIMER;
        txtEula.text = LocalizationManager.Inst.info.EULA;
        txtTerms_Conditions.text = LocalizationManager.Inst.info.TERMS_CONDITIONS;
        txtPrivacyPolicy.text = LocalizationManager.Inst.info.PRIVACY_POLICY;
        txtHowToPlay.text = LocalizationManager.Inst.info.HOW_TO_PLAY;
        txtRestorePurchase.text = LocalizationManager.Inst.info.RESTORE_PURCHASE;
    }

    void OpenScreen(UIScreens scr)
    {
        if (scr == UIScreens.AboutUs)
        {
            canvas.enabled = true;
            // The string form of StartCoroutine finds ScaleUp by name, so the base class method
            // must keep that name.
            StartCoroutine("ScaleUp", content);
        }
    }

    public void CloseScreen()
    {
        SoundManager.inst.Play_ButtonPress();
        StartCoroutine(ScaleDown(content, canvas));
    }

    public void OnToggleValueChanged()
    {
        SoundManager.inst.Play_ButtonPress();
        this.btnIAccept.interactable = this.btnToggle.isOn ? true : false;
    }
    public void OnClickedIAccept()
    {
        SoundManager.inst.Play_ButtonPress();
        PlayerPrefs.SetInt("IS_I_ACCEPT", 1);
        // Save writes the flag to storage immediately instead of leaving it until the application
        // quits.
        PlayerPrefs.Save();
        // Accepted: the screen can be closed from now on, as Start and OnEnable set it up then.
        this.btnClose.interactable = true;
        LSEventManager.OnBackClicked += Back;
        CloseScreen();
        // Invoke calls RG_Server_Data_Load by name 0.4 seconds later, so renaming that method
        // makes the call do nothing.
        Invoke("RG_Server_Data_Load", 0.4f);
    }

    void RG_Server_Data_Load()
    {
        FirebaseRemoteConfigHandler.Inst.SetupRG();
    }

    public void OnClickEula()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.EULA);
    }

    public void OnClickDisclaimer()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.Disclaimer);
    }

    public void OnClickTC()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.TC);
    }

    public void OnClickPrivacyPolicy()
    {
        SoundManager.inst.Play_ButtonPress();
        LSEventManager.OpenScreen(UIScreens.PrivacyPolicy);
    }

    public void OnClickHowToPlay()
    {
        SoundManager.inst.Play_ButtonPress();
        print("Open How to Play Screen");
        LSEventManager.OpenScreen(UIScreens.HowToPlay);
    }

    public void OnClickRestorePurchase()
    {
        SoundManager.inst.Play_ButtonPress();
        print("RestorePurchase");
    }
}
