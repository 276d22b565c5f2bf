/*
 * After startDelay seconds, sweeps the shiny effect's location from 0 to 1 over shinyDuration
 * seconds, then waits waitTime and repeats while isLoop is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Coffee.UIExtensions;

public class ShinyEffectPlay : MonoBehaviour
{
	private ShinyEffectForUGUI shinyEffect;

	[SerializeField]
	private bool isLoop = true;
	[SerializeField]
	private float startDelay = 4f;
	[SerializeField]
	private float shinyDuration = 2f;
	[SerializeField]
	private float waitTime = 5f;

	private float t;

	void OnEnable () 
	{
	}
	
	void Awake ()
	{
		shinyEffect = GetComponent<ShinyEffectForUGUI> ();
		shinyEffect.location = 0;
	}
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (startDelay);

		do
		{
			t = 0f;

			while (t < shinyDuration)
			{
				t += Time.deltaTime;
				// Lerp clamps, so a final frame that overshoots shinyDuration still lands at 1;
				// for example, t = 1 with a duration of 2 gives 0.5.
				shinyEffect.location = Mathf.Lerp (0f, 1f, t / shinyDuration);

				yield return null;
			}

			yield return new WaitForSeconds (waitTime);

		} while (isLoop);
	}
}
