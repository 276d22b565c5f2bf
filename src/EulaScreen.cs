using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Pop-up for the licence text, with links to the terms and privacy pages. It reacts only to
/// UIScreens.EULA.
/// </summary>
public class EulaScreen : PopUpAnimation
{

	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtEulaTitle;

	[SerializeField]
	ScrollRect scrollRect;

	private void OnEnable () {
		// Handlers are added on enable and removed on disable, so an inactive object receives no
		// broadcasts.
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
		if (scr != UIScreens.EULA)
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
		if (scr != UIScreens.EULA)
			return;
		canvas.enabled = true;
		// Locked during the scale-up. SetScrollBar unlocks it after 0.5 seconds.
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
		txtEulaTitle.text = LocalizationManager.Inst.info.EULA;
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
		// Hands the address to the platform, which opens it outside the game.
		Application.OpenURL("http://www.gameportal.example/terms-conditions");
	}

	public void OnPrivacyPolicyURLClicked()
    {
		Application.OpenURL("https://www.gameportal.example/privacy-policy");
	}
}
