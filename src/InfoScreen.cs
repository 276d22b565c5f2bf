using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Hub pop-up that opens the other info pages by broadcasting their screen ids. It never closes
/// itself, so it stays open beneath them.
/// </summary>
public class InfoScreen : PopUpAnimation
{
	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtInfoTitle;

	[SerializeField]
	ScrollRect scrollRect;

	private void OnEnable() {
		LSEventManager.OnOpenScreen += OpenScreen;
		LSEventManager.OnBackClicked += Back;
	}

	private void OnDisable() {
		LSEventManager.OnOpenScreen -= OpenScreen;
		LSEventManager.OnBackClicked -= Back;
	}

	/*
    @mehtod:        : Back()
	@description    : To back the screen.
	@params         : 
	@returns		: 
	*/
	void Back (UIScreens scr) {
		if (scr != UIScreens.Info)
			return;
		// Back carries a screen id. This screen closes only when it is the one named and is
		// currently shown.
		if (canvas.enabled == false)
			return;
		CloseScreen ();
	}

	void Awake () {
		canvas = GetComponent<Canvas> ();
	}

	void Start () {
		SetLanguageTitleText();
	}

	/*
    @mehtod:        : OpenScreen()
	@description    : To open the screen.
	@params         : 
	@returns		: 
	*/
	void OpenScreen (UIScreens scr) {
		if (scr != UIScreens.Info)
			return;
		canvas.enabled = true;
		// The coroutine is found by name at runtime, with content passed as its only argument.
		StartCoroutine ("ScaleUp", content);
		Invoke ("SetScrollBar", .5f);
	}

	/*
	@mehtod:        : CloseScreen()
	@description    : To close the screen.
	@params         : 
	@returns		: 
	*/
	public void CloseScreen () {
		SoundManager.inst.Play_ButtonPress ();
		StartCoroutine (ScaleDown (content, canvas));
	}

	/*
    @mehtod:        : SetLanguageTitleText()
	@description    : To assign language to the Text.
	@params         : 
	@returns		: 
	*/
	private void SetLanguageTitleText()
    {
		txtInfoTitle.text = LocalizationManager.Inst.info.INFO;
	}

	void SetScrollBar () {
		scrollRect.vertical = true;
	}

	/*
	@mehtod:        : OnClickAboutUs()
	@description    : To open AboutUs
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickAboutUs () {
		// Each handler plays the click sound first. The target screen's own OpenScreen filters the
		// broadcast by id and shows itself.
		SoundManager.inst.Play_ButtonPress ();
		LSEventManager.OpenScreen (UIScreens.AboutUsDetails);
	}

	/*
	@mehtod:        : OnClickEula()
	@description    : To open Eula
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickEula () {
		SoundManager.inst.Play_ButtonPress ();
		LSEventManager.OpenScreen (UIScreens.EULA);
	}

	/*
	@mehtod:        : OnClickDisclaimer()
	@description    : To open OnClickDisclaimer
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickDisclaimer () {
		SoundManager.inst.Play_ButtonPress ();
		LSEventManager.OpenScreen (UIScreens.Disclaimer);
	}

	/*
	@mehtod:        : OnClickTC()
	@description    : To open OnClickTC
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickTC () {
		SoundManager.inst.Play_ButtonPress ();
		LSEventManager.OpenScreen (UIScreens.TC);
	}

	/*
	@mehtod:        : OnClickPrivacyPolicy()
	@description    : To open OnClickPrivacyPolicy
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickPrivacyPolicy () {
		SoundManager.inst.Play_ButtonPress ();
		LSEventManager.OpenScreen (UIScreens.PrivacyPolicy);
	}

	/*
	@mehtod:        : OnClickHowToPlay()
	@description    : To open OnClickHowToPlay
	@params         : 
	> NONE                              
	@returns		: NONE                              
	*/
	public void OnClickHowToPlay () {
		SoundManager.inst.Play_ButtonPress ();
		print ("Open How to Play Screen");
		LSEventManager.OpenScreen (UIScreens.HowToPlay);
	}
}
