/*
 * Plays a sound on each footer button click; if OpenScreen has listeners, it also logs "<arg>_btn"
 * and raises OpenScreen with arg parsed as a UIScreens name.
 */
using System;
using LS;
using UnityEngine;

public class FooterHandler : MonoBehaviour
{
	public static event Action<UIScreens> OpenScreen;

	public void OnButtonClick(string arg)
	{
		SoundManager.inst.Play_ButtonPress();
		if (OpenScreen != null)
		{
			FirebaseAnalyticsHandler.Inst.AddAnalyticsEvent(arg + "_btn" );

			OpenScreen((UIScreens) Enum.Parse(typeof(UIScreens), arg));
		}
	}
}
