/*
 * Runs a timed visitor: a monkey on a branch that slides into view, sways, and leaves after a tap
 * or a time-out, then comes back after a wait. OnEnable schedules the first entry. StartFairry
 * puts the parent on a random side, and FairryEntry slides in from startPos to endPos over one
 * second and starts the endless sway. StopMonkey or FairyTimeOut leads to FairryExit, which slides
 * back out, stops the sway and schedules the next entry after nextEntryTime minutes.
 * collectedCounter cycles from 1 to 5 on taps and is set back to 0 by a time-out. Several
 * coroutines share the t, d and timer fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fairry_Monkey : MonoBehaviour
{
	[SerializeField] private GameObject btnDailyReward;
	[SerializeField] private Transform treeBranchObj;
	[SerializeField] private Transform monkey;
	[SerializeField] private GameObject leafObj;
	
	private Transform fairyParentObj;
	private Vector2 monkeyInitPos;
	[Space(5)]
	[Header("Specifi wait minute..")]
	[SerializeField] private float entryDelayTime;
	[SerializeField] private float nextEntryTime;
	[SerializeField] private bool isTimeOutOn;
	[SerializeField] private GameObject timeOutEffectObj;
	[SerializeField] private SpriteRenderer monkeySprite;
	[SerializeField] private SpriteRenderer bagSprite;
	[SerializeField] private SpriteRenderer treeSprite;

	public int collectedCounter;
	
	[SerializeField] GameObject fairyEffects;

	private void Awake()
	{
		// The parent is the transform that SetFairyPostion flips and moves.
		fairyParentObj = transform.parent.transform;
		collectedCounter = 0;
	}

	private void OnEnable()
	{
		StartCoroutine(ScheduleEntry());
	}

	IEnumerator ScheduleEntry()
	{
		// Captured before any sway, so every entry restores the monkey to this local position.
		monkeyInitPos = monkey.localPosition;
		
		// An immediate entry happens only when no delay is set and the tutorial's fairy-tap check
		// is false.
		if (entryDelayTime == 0f && !TutorialManager.inst.IsFairyTap()) {
			StartCoroutine(StartFairry(0.2f));
		}
		else {
			if (!TutorialManager.inst.IsFairyTap()) {
				collectedCounter = 1;
				// Deactivating the GameObject stops this MonoBehaviour's coroutines, so the wait
				// below does not finish in this activation; the next OnEnable schedules afresh.
				gameObject.SetActive(false);
			}
			// entryDelayTime is in minutes, e.g. 2 waits 120 seconds.
			yield return new WaitForSeconds(60f * entryDelayTime);
			StartCoroutine(StartFairry(0f));
		}
	}
	
	
	private IEnumerator StartFairry(float time)
	{
		yield return new WaitForSeconds(time);
		SetFairyPostion();
		monkey.localPosition = monkeyInitPos;
		StartCoroutine("FairryEntry");
		yield return null;
	}

	private float t;
	private float d;
	private float entryTimer;
	private float entryDuration;
	
	[SerializeField] private Vector2 startPos;
	[SerializeField] private Vector2 endPos;
	[SerializeField] private Quaternion startRot;
	[SerializeField] private Quaternion endRot;
	[SerializeField] private Quaternion leftRot;
	[SerializeField] private Quaternion RightRot;
	private bool isLeft;
	[SerializeField] private AnimationCurve curver;
	private Quaternion exitRot;
	private float timer;
	
	private IEnumerator FairryEntry()
	{
		fairyEffects.SetActive(true);
		SoundManager.inst.PlayChikkiEntrySound();
		entryTimer = 0f;
		entryDuration = 1f;
		leafObj.SetActive(true);
		// Started by name so that the StopCoroutine("FairryMovement") in FairryExit can stop it.
		StartCoroutine("FairryMovement");

		if (isTimeOutOn) {
			StartCoroutine("FairyTimeOut");
		}

		while (entryTimer < entryDuration) {
			entryTimer += Time.deltaTime;
			// Lerp clamps the ratio, so the last frame lands exactly on endPos.
			transform.localPosition = Vector2.Lerp(startPos, endPos, entryTimer / entryDuration);
			yield return null;
		}
	}

	private IEnumerator FairryMovement()
	{
		isLeft = true;
		while(true){
			// Each half-swing takes 3 s, alternating right-to-left and left-to-right forever until
			// it is stopped by name.
			d = 3f;
			t = 0f; 
			while(t < d)
			{
				t += Time.deltaTime;
				if(isLeft)
					monkey.localRotation = Quaternion.Lerp(RightRot, leftRot, t / d);
				else
					monkey.localRotation = Quaternion.Lerp(leftRot, RightRot,t / d);
				yield return null;
			}
			isLeft = !isLeft;
		}
	}

	public void StopMonkey()
	{
		// Counts 1 to 5 and wraps: 5 becomes 1, anything else adds one, e.g. 0 becomes 1.
		collectedCounter = collectedCounter==5 ? 1:collectedCounter + 1;
		// The monkey's children are unparented, so they no longer follow its rotation or the exit
		// slide.
		monkey.DetachChildren();
		StartCoroutine(FairryExit());
		if (isTimeOutOn) {
			// Stopping the time-out keeps it from starting a second exit after the tap.
			StopCoroutine("FairyTimeOut");
		}
	}

	private IEnumerator FairryExit()
	{
		yield return new WaitForSeconds(1f);
		timer = 0f;
		d = 1.2f;
		StopCoroutine("FairryMovement");
		while (timer < d)
		{
			timer += Time.deltaTime;
			// Reverses the entry path, from endPos back to startPos, over 1.2 s.
			transform.localPosition = Vector2.Lerp(endPos, startPos, timer / d);
			yield return null;
		}
		monkey.rotation = RightRot;

		// nextEntryTime is in minutes; the next entry is scheduled before the 10-second cleanup
		// wait below.
		StartCoroutine(StartFairry(60f * nextEntryTime));
		timeOutEffectObj.SetActive(false);
		ReSetColor();
		// Ends the blinking that a time-out may have started.
		if (_FadeOutSprite != null) StopCoroutine(_FadeOutSprite);
		yield return new WaitForSeconds(10f);
		leafObj.SetActive(false);
		fairyEffects.SetActive(false);
	}

	private float timeOut = 10f;
	
	private IEnumerator FairyTimeOut()
	{
		ReSetColor();
		// Timeline after entry with timeOut 10: blinking starts at 7 s, the exit starts at 9 s
		// (then waits its own 1 s), and the counter is cleared at 11 s.
		yield return new WaitForSeconds(timeOut - 3f);
		if (_FadeOutSprite != null) StopCoroutine(_FadeOutSprite);
		// The iterator is kept in _FadeOutSprite so it can later be passed to StopCoroutine.
		StartCoroutine(_FadeOutSprite = FadeOutSprite());
		timeOutEffectObj.SetActive(true);
		yield return new WaitForSeconds(2f);
		StartCoroutine(FairryExit());
		yield return new WaitForSeconds(2f);
		collectedCounter = 0;
	}


	IEnumerator _FadeOutSprite;

	float duration;
	float elapsed;
	/// <summary>
	/// Fades the monkey, bag and tree sprites to transparent over 0.2 s and back over 0.2 s, then
	/// starts itself again, so they blink until stopped.
	/// </summary>
	IEnumerator FadeOutSprite()
	{
		duration = 0.2f;
		elapsed = 0;
		while (elapsed < duration) {
			elapsed += Time.deltaTime;
			monkeySprite.color = new Color(monkeySprite.color.r, monkeySprite.color.g, monkeySprite.color.b,
				Mathf.Lerp(1, 0, elapsed / duration));

			bagSprite.color = new Color(bagSprite.color.r, bagSprite.color.g, bagSprite.color.b,
				Mathf.Lerp(1, 0, elapsed / duration));

			treeSprite.color = new Color(treeSprite.color.r, treeSprite.color.g, treeSprite.color.b,
				Mathf.Lerp(1, 0, elapsed / duration));
			yield return null;
		}

		elapsed = 0;
		while (elapsed < duration) {
			elapsed += Time.deltaTime;
			monkeySprite.color = new Color(monkeySprite.color.r, monkeySprite.color.g, monkeySprite.color.b,
				Mathf.Lerp(0, 1, elapsed / duration));

			bagSprite.color = new Color(bagSprite.color.r, bagSprite.color.g, bagSprite.color.b,
				Mathf.Lerp(0, 1, elapsed / duration));

			treeSprite.color = new Color(treeSprite.color.r, treeSprite.color.g, treeSprite.color.b,
				Mathf.Lerp(0, 1, elapsed / duration));
			yield return null;
		}

		ReSetColor();
		
		if (_FadeOutSprite != null) StopCoroutine(_FadeOutSprite);
		// The new iterator replaces the stored one, so the next StopCoroutine call reaches the
		// loop that is running.
		StartCoroutine(_FadeOutSprite = FadeOutSprite());
	}

	void ReSetColor()
	{
		monkeySprite.color = new Color(monkeySprite.color.r, monkeySprite.color.g, monkeySprite.color.b, 1f);
		bagSprite.color = new Color(bagSprite.color.r, bagSprite.color.g, bagSprite.color.b,1f);
		treeSprite.color = new Color(treeSprite.color.r, treeSprite.color.g, treeSprite.color.b, 1f);
	}

	void SetFairyPostion()
	{
		// Random.Range with ints excludes the maximum, so 0 to 9 is drawn and below 5 is an even
		// chance; the flipped side also gets a random height between -0.09 and 0.43.
		if (Random.Range(0, 10) < 5) {
			fairyParentObj.localRotation = Quaternion.Euler(0f, 180f, 0f);
			fairyParentObj.localPosition = new Vector3(0f, Random.Range(-0.09f, 0.43f), 0f );
		}
		else {
			fairyParentObj.localRotation = Quaternion.identity;
			fairyParentObj.localPosition = new Vector3(0f, 0f, 0f);
		}
	}
}
