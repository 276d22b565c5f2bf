/*
 * Shows and hides an about pop-up on a Canvas when global open-screen and back events name
 * AboutUsDetails. Labels are filled once at Start with localized titles, a device identifier and
 * the app version.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ZalreLia.Utilities;


public class AboutUsDetailsPopUp : PopUpAnimation
{
	/// <summary>
	/// Cached in Awake, and its enabled flag marks whether the pop-up is showing.
	/// </summary>
	Canvas canvas;

	[SerializeField] RectTransform content;

	[Header("Title Text")]
	[SerializeField] TextMeshProUGUI txtAboutUsTitle;
	[SerializeField] TextMeshProUGUI txtDeviceIdTitle;
	[SerializeField] TextMeshProUGUI txtDeviceID;
	[SerializeField] TextMeshProUGUI txtVersion;
	[SerializeField] ScrollRect scrollRect;

	#region Events
	void OnEnable()
	{
		LSEventManager.OnOpenScreen += OpenScreen;
		LSEventManager.OnBackClicked += Back;
	}

	void OnDisable()
	{
		LSEventManager.OnOpenScreen -= OpenScreen;
		LSEventManager.OnBackClicked -= Back;
	}

	void Back(UIScreens scr)
    {
		if (scr != UIScreens.AboutUsDetails)
			return;

		// Ignores back events while hidden, so the sound and close animation don't replay.
		if (!canvas.enabled)
			return;

		CloseScreen();
    }
	#endregion

	void Awake()
	{
		canvas = GetComponent<Canvas>();
	}

	void Start()
	{
		SetLanguageTitleText();
	}

	void OpenScreen(UIScreens scr)
	{
		if (scr == UIScreens.AboutUsDetails)
		{
			canvas.enabled = true;

			StartCoroutine("ScaleUp", content);
			// Vertical scrolling turns on 0.5 s after opening, through a name-based Invoke.
			Invoke("SetScrollBar", 0.5f);
		}
	}

	public void CloseScreen()
	{
		SoundManager.inst.Play_ButtonPress();
		StartCoroutine(ScaleDown(content, canvas));
	}

	void SetLanguageTitleText()
	{
		txtAboutUsTitle.text = LocalizationManager.Inst.info.ABOUT_US;
		txtDeviceIdTitle.text = LocalizationManager.Inst.info.DEVICE_ID;
		txtDeviceID.text = DeviceInfoManager.GetDeviceUniqueIdentifier();
		txtVersion.text = "v " + Application.version;
	}

	void SetScrollBar()
	{
		scrollRect.vertical = true;
	}
}
