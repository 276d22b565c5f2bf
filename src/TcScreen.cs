using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Pop-up for the terms and conditions, with links to the terms and privacy pages. It reacts only
/// to UIScreens.TC.
/// </summary>
public class TcScreen : PopUpAnimation
{

	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtTCTitle;

	[SerializeField]
	ScrollRect scrollRect;

	private void OnEnable () {
		// Subscribed only while enabled. OnDisable removes both handlers, so no stale delegates
		// remain.
		LSEventManager.OnOpenScreen += OpenScreen;
		LSEventManager.OnBackClicked += Back;
	}

	private void OnDisable () {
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
		if (scr != UIScreens.TC)
			return;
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
		if (scr != UIScreens.TC)
			return;
		canvas.enabled = true;
		// Locked while scaling up, then re-enabled by the SetScrollBar call scheduled by name half
		// a second later.
		scrollRect.vertical = false;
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
		txtTCTitle.text = LocalizationManager.Inst.info.TERMS_CONDITIONS_TITLE;
	}

	/*
    @mehtod:        : SetScrollBar()
	@description    : To set ths scroll Bar.
	@params         : 
	@returns		: 
	*/
	void SetScrollBar () {
		scrollRect.vertical = true;
	}

	public void OnTCURLClicked()
    {
		// Both links leave the game, and the page opens in whatever the platform uses for the
		// address.
		Application.OpenURL("http://www.gameportal.example/terms-conditions");
	}

	public void OnPrivacyPolicyURLClicked()
    {
		Application.OpenURL("https://www.gameportal.example/privacy-policy");
	}
}
