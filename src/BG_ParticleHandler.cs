/*
 * Switches the background particle object for each background number: the saved one is activated
 * at start, and a new one each time the level screen raises its change event. The subscription
 * exists only while this component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BG_ParticleHandler : MonoBehaviour {
  [SerializeField]
  private GameObject[] BgParticles;

  private int prev_bg_no;

  void OnEnable() {
    LSLevelScreenViewController.OnChangeLevel += ChangeBG;
  }

  void OnDisable() {
    LSLevelScreenViewController.OnChangeLevel -= ChangeBG;
  }

  void Start() {
    BgParticles[PlayerProgress.Inst.Info.bgLevelNo].SetActive(true);
  }

  void ChangeBG(int bg_no) {
    // The background to hide is taken to be the one just before the new one, wrapping around. With
    // four entries, a change to 0 hides 3 and a change to 2 hides 1.
    prev_bg_no = bg_no == 0 ? BgParticles.Length - 1 : bg_no - 1;
    StartCoroutine(ChangeParticles(bg_no));
  }

  IEnumerator ChangeParticles(int bg_n) {
    // Kept per change, so a second change within the wait cannot swap the background this one hides.
    int prev = prev_bg_no;
    BgParticles[bg_n].SetActive(true);
    // The old background is moved 200 units up and stays active for 10 seconds. It is then
    // disabled and moved back to the origin, so it sits in place when shown again.
    BgParticles[prev].transform.localPosition = new Vector3(0, 200, 0);
    yield return new WaitForSeconds(10);
    BgParticles[prev].SetActive(false);
    BgParticles[prev].transform.localPosition = new Vector3(0, 0, 0);
  }
}
