/*
 * Shows a Facebook login popup when the FBLogin screen is opened and closes it on back. A login
 * click first checks for a network connection, then registers this popup as the responder on
 * FacebookLeaderBoard, disables the button and starts the login. OnFbUpdateConfirmed handles the
 * result: success closes the popup and opens FBLeaderBoard, while failure shows a toast and
 * re-enables the button.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LS;
using ToastPlugin;
public class FBLoginPopUp : PopUpAnimation, IFbUpdateResponder
{
	Canvas canvas;
	[SerializeField]
	RectTransform content;

	[SerializeField]
	TextMeshProUGUI txtTitle;
	[SerializeField]
	TextMeshProUGUI txtBtnText;

	[SerializeField]
	Button btnLogin;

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
		if (scr != UIScreens.FBLogin)
			return;
		// If the canvas is already hidden, nothing happens, so a back press does not replay the
		// sound and close animation.
		if (canvas.enabled == false)
			return;
		CloseScreen ();
	}

	void Awake () {
		canvas = GetComponent<Canvas> ();
	}

	void Start () {
		txtTitle.text = "";
		txtBtnText.text = LocalizationManager.Inst.info.LOGIN;
	}

	/*
    @mehtod:        : OpenScreen()
	@description    : To open the screen.
	@params         : 
	@returns		: 
	*/
	void OpenScreen (UIScreens scr) {
		if (scr != UIScreens.FBLogin)
			return;
		canvas.enabled = true;
		StartCoroutine ("ScaleUp", content);
		// Re-enabled on every open because a login click disables it, and the popup may have
		// closed before a result came back.
		btnLogin.interactable = true;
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
    @mehtod:        : OnClickeFBButton()
	@description    : On Clicking FB button to load FB details.
	@params         : 
	@returns		: 
	*/
	public void OnClickeFBButton () {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			ToastHelper.ShowToast ("No Internet Connectivity", false);
			return;
		}
		FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent ("FB_Login_btn");
		// The popup is registered before login starts so the result reaches OnFbUpdateConfirmed
		// below.
		FacebookLeaderBoard.Inst.fbUpdateResponder = this;
		btnLogin.interactable = false;
		FacebookLeaderBoard.Inst.FBloginBtn ();
	}

	public void OnFbUpdateConfirmed (bool isSuccess) {
		if (isSuccess) {
			CloseScreen ();
			LSEventManager.OpenScreen (UIScreens.FBLeaderBoard);
		}
		else {
			ToastHelper.ShowToast ("FaceBook Login Failed, Please try agin.", false);
			btnLogin.interactable = true;
		}
	}
}
