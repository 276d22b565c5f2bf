/*
 * Shows the friends' DPS and animates a total DPS counter each time the player lands a hit.
 * Friends' DPS is the sum of currentDPS over the seven cell classes that are active.
 * UpdateTotalDPS adds the player's current DPS to tempCurentDPS for one second and queues it, so
 * overlapping hits stack and then expire in order. The counter text climbs to friends plus player
 * DPS over 0.3 s, holds for 0.3 s, then falls back to friends DPS over 0.5 s. Best values reached
 * are recorded in PlayerProgress.
 */
using LS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DpsHandller : MonoBehaviour
{
	[SerializeField] private TMP_Text txtCurrentDpsTitle;
	[SerializeField] private TMP_Text txtHerosDpsTitle;
	
	[SerializeField] private TMP_Text txtCurrentDps;
	[SerializeField] private TMP_Text txtCurrentHeroDps;

	private Coroutine DPSUpdateIncres;
	private Coroutine DPSUpdateDecres;
	public int tempCurentDPS;
	private Queue<int> hitsDps = new Queue<int>();
	private int herosDps;
	
	private void Start()
	{
		// The player's part starts at one hit's worth of DPS, floored to an int.
		tempCurentDPS = Mathf.FloorToInt((float)LittleShinghamCell.lsCurrentDPS);
		txtCurrentDpsTitle.text = LocalizationManager.Inst.info.CURRENTDPS;
		txtHerosDpsTitle.text = LocalizationManager.Inst.info.FRIENDS + " " + LocalizationManager.Inst.info.DPS;
		DisplayHerosDPS();
		herosDps = GetHeroDPS();
		// tempDPS is the value currently shown on the counter; it starts at the friends' DPS.
		tempDPS = herosDps;
	}
	public int GetHeroDPS()
	{
		sum = 0f;
		sum += KavyaCell.isActive ? KavyaCell.currentDPS : 0;
		sum += HavldarKarateCell.isActive ? HavldarKarateCell.currentDPS : 0;
		sum += BabliCell.isActive ? BabliCell.currentDPS : 0;
		sum += ProfessorAvishkarCell.isActive ? ProfessorAvishkarCell.currentDPS : 0;
		sum += LattuCell.isActive ? LattuCell.currentDPS : 0;
		sum += MayorCell.isActive ? MayorCell.currentDPS : 0;
		sum += MontuCell.isActive ? MontuCell.currentDPS : 0;
		// FriendsDPS only ever rises: it keeps the highest sum seen.
		if (PlayerProgress.Inst.Info.FriendsDPS < sum) {
			PlayerProgress.Inst.Info.FriendsDPS = sum;
		}
		// Floored after the cast to float, e.g. a sum of 12.9 gives 12.
		return Mathf.FloorToInt((float)sum);
	}
	
	private double sum;
	public int GetLsDPS()
	{
		return tempCurentDPS;
	}

	public int GetTotalDps()
	{
		return herosDps+GetLsDPS();
	}
	
	public void UpdateTotalDPS()
	{
		// Each hit adds one hit's DPS now and removes that same amount one second later through
		// DecreassDps, so overlapping hits stack.
		int hitDps = Mathf.FloorToInt((float)LittleShinghamCell.lsCurrentDPS);
		tempCurentDPS += hitDps;
		hitsDps.Enqueue(hitDps);
		// The record compares the value currently shown, which lags behind the hit just added.
		if (PlayerProgress.Inst.Info.LSDPS < tempDPS) {
			PlayerProgress.Inst.Info.LSDPS = tempDPS;
		}
		// Exactly one delayed dequeue is scheduled per enqueue, so the queue stays balanced and
		// amounts leave in the order they arrived.
		Invoke("DecreassDps", 1f);
		if(DPSUpdateIncres != null) StopCoroutine(DPSUpdateIncres);
		if(DPSUpdateDecres != null) StopCoroutine(DPSUpdateDecres);
		// The count-up starts from the shown value, so a hit mid-animation carries on from there.
		// Example: herosDps 100, tempCurentDPS 20 and a hit of 20 give a target of 140, then a
		// fall back to 100.
		DPSUpdateIncres = StartCoroutine(DPSIncress(tempDPS,herosDps+GetLsDPS()));
	}

	private void DecreassDps()
	{
        tempCurentDPS -= hitsDps.Dequeue();
    }

	public void DisplayHerosDPS()
	{
		herosDps = GetHeroDPS();
		txtCurrentHeroDps.text = herosDps.ToString();
		// Both labels are set to the friends' DPS, so the total counter restarts from that
		// baseline.
		txtCurrentDps.text = herosDps.ToString();
	}

	private float t;
	/// <summary>
	/// t and d are shared by both animation coroutines; only one runs at a time, because
	/// UpdateTotalDPS stops both and DPSDecress stops DPSIncress.
	/// </summary>
	private float d;
	private int tempDPS;

	private IEnumerator DPSIncress(int initVal, int targetVal)
	{
		t = 0;
		d = 0.3f; 
		while(t < d)
		{
			t += Time.deltaTime;
			// The int cast truncates, so the shown value lags slightly below the lerp.
			tempDPS = (int) Mathf.Lerp(initVal, targetVal, t / d);
			txtCurrentDps.text = tempDPS.ToString();
			yield return null;
		}
		yield return new WaitForSeconds(0.3f);
		DPSUpdateDecres = StartCoroutine(DPSDecress(tempDPS, herosDps));
	}

	private IEnumerator DPSDecress(int initVal, int targetVal)
	{
		if (DPSUpdateIncres != null) {
			StopCoroutine(DPSUpdateIncres);
		}
		t = 0;
		d = 0.5f;
		while (t < d) {
			t += Time.deltaTime;
			tempDPS = (int) Mathf.Lerp(initVal, targetVal, t / d);
			txtCurrentDps.text = tempDPS.ToString();
			yield return null;
		}
		// The final text is set to the exact target, whatever the last frame showed.
		txtCurrentDps.text = targetVal.ToString();

	}
}
