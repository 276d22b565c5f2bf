using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Pop-up for the privacy policy text, with a link to the full page. It reacts only to
/// UIScreens.PrivacyPolicy.
/// </summary>
public class PrivacyPolicyScreen : PopUpAnimation
{

	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtPrivacyPolicyTitle;

	[SerializeField]
	ScrollRect scrollRect;

	private void OnEnable () {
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
		if (scr != UIScreens.PrivacyPolicy)
			return;
		// Ignoring Back while hidden keeps the close sound and animation from running on a screen
		// that is not shown.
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
		if (scr != UIScreens.PrivacyPolicy)
			return;
		canvas.enabled = true;
		// Kept off until SetScrollBar runs 0.5 seconds later, so the content cannot scroll during
		// the scale-up.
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
		txtPrivacyPolicyTitle.text = LocalizationManager.Inst.info.PRIVACY_POLICY_TITLE;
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



	public void OnPrivacyPolicyURLClicked()
    {
		// Opens outside the game through the platform's URL handler.
		Application.OpenURL("https://www.gameportal.example/privacy-policy");
	}
}
