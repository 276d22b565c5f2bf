using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Pop-up for the disclaimer text. It reacts only to events carrying UIScreens.Disclaimer.
/// </summary>
public class DisclaimerScreen : PopUpAnimation
{

	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtDisclaimerTitle;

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
		if (scr != UIScreens.Disclaimer)
			return;
		// Back is broadcast to every screen. Ignoring it while hidden stops the close sound and
		// scale-down from replaying.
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
		if (scr != UIScreens.Disclaimer)
			return;
		canvas.enabled = true;
		// Scrolling is locked while the content scales up, and SetScrollBar unlocks it half a
		// second later.
		scrollRect.vertical = false;
		StartCoroutine ("ScaleUp", content);
		// Invoke finds the method by name at runtime, so renaming SetScrollBar would leave
		// scrolling locked.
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
		txtDisclaimerTitle.text = LocalizationManager.Inst.info.DISCLAIMER;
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
}
