using UnityEngine;
using TMPro;
/// <summary>
/// Pop-up with the how-to-play content. Unlike the legal pages, it has no scroll lock while
/// opening.
/// </summary>
public class HowToPlayScreen : PopUpAnimation
{
	Canvas canvas;

	[SerializeField]
	RectTransform content;

	[Header("Title Text")]
	[SerializeField]
	TextMeshProUGUI txtHowToPlayTitle;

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
		if (scr != UIScreens.HowToPlay)
			return;
		// A hidden screen ignores Back, so the sound and close animation only run when it is
		// visible.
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
		if (scr != UIScreens.HowToPlay)
			return;
		canvas.enabled = true;
		// String-based StartCoroutine looks ScaleUp up by name and passes content as its one
		// argument.
		StartCoroutine ("ScaleUp", content);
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
		txtHowToPlayTitle.text = LocalizationManager.Inst.info.HOW_TO_PLAY_TITLE;
	}
}
