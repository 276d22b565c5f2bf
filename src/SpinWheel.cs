/*
 * Spins the prize wheel. Spin announces the start, draws a weighted reward from the remote spin
 * wheel data, and eases the wheel over randomTime seconds to that reward's slot before handing the
 * reward to SpinRewardAnimation. Separately, LightAnimationStart and LightAnimationStop run or end
 * an endless sequence of rim light patterns, and stopping leaves every light on.
 */
using System.Collections;
using UnityEngine;

public class SpinWheel : MonoBehaviour {
    public AnimationCurve animationCurves;
    private bool spinning;
    private float anglePerItem;
    /// <summary>
    /// Serves as both the spin length in seconds and the count of full turns.
    /// </summary>
    public int randomTime;
    [SerializeField]
    private int itemNumber;
    [SerializeField]
    private SpinRewardAnimation spinRewardAnimation;
    [SerializeField]
    private GameObject[] lights;

    // Use this for initialization
    void Start() {
        spinning = false;
        anglePerItem = 45;
    }

    private int ProbablityCalculate() {
        int totalOdds = 0;
        foreach (SpinWheelData data in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) {
            totalOdds += data.Probablity;
        }
        // Same weighted pick as the gift box: draw below the total, first running sum above it wins.
        int randomNo = Random.Range(0, totalOdds);
        int counter = 0;
        foreach (SpinWheelData data in PlayerProgress.Inst.remoteData.spinInfo.SpinWheelData) {
            counter += data.Probablity;
            if (randomNo < counter) {
                return (int)data.RewardType;
            }
        }

        return 0;
    }

    public void Spin() {
        LSEventManager.SpinStart();
        itemNumber = ProbablityCalculate();
        Debug.Log("Select spin Prize: " + (SpinPackName)itemNumber);
        // The reward value is used as the slot index at 45 degrees each, plus a fixed 90-degree
        // offset. Reward 2 with randomTime 5 gives -1800 + 90 + 90 = -1620, which rests at 180
        // degrees.
        float maxAngle = -360 * randomTime + (itemNumber * anglePerItem) + 90f;
        StartCoroutine(SpinTheWheel(randomTime, maxAngle));
    }

    private IEnumerator SpinTheWheel(float time, float maxAngle) {
        spinning = true;
        SoundManager.inst.PlaySpinStartSound();
        float timer = 0.0f;
        float startAngle = transform.eulerAngles.z;
        // Because the sweep is relative to the current angle, the wheel lands on the absolute
        // target whatever angle it started from.
        maxAngle = maxAngle - startAngle;

        while (timer < time) {
            float angle = maxAngle * animationCurves.Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        // Snaps to the exact target, since the curve value on the last frame can fall short of it.
        transform.eulerAngles = new Vector3(0, 0, maxAngle + startAngle);
        spinning = false;

        Debug.Log("Prize: " + (SpinPackName)itemNumber);
        spinRewardAnimation.ShowSpinReward((SpinPackName)itemNumber);
    }

    public void LightAnimationStart() {
        StartCoroutine("LightAnimate");
    }

    public void LightAnimationStop() {
        // Stopping by name works only because LightAnimationStart started the coroutine by name.
        // The lights are then forced on, whatever step the pattern had reached.
        StopCoroutine("LightAnimate");
        //turn on all light
        foreach (GameObject light in lights) {
            light.SetActive(true);
        }
    }

    private IEnumerator LightAnimate() {
        while (true)
        {
            // Each pass starts with all lights on, then switches them off one at a time.
            foreach (GameObject light in lights) {
                light.SetActive(true);
            }
            for (int i = 0; i < lights.Length; i++) {
                lights[i].SetActive(false);
                yield return new WaitForSeconds(.1f);
            }
            // A single running light moves forward.
            for (int i = 0; i < lights.Length; i++) {
                lights[i].SetActive(true);
                yield return new WaitForSeconds(.1f);
                lights[i].SetActive(false);
            }
            // Random mirrored pairs flash together: index x and x plus half the array length,
            // repeated half-array-length times.
            for (int i = 0; i < lights.Length / 2; i++) {
                int x = Random.Range(0, lights.Length / 2);
                lights[x].SetActive(true);
                lights[lights.Length / 2 + x].SetActive(true);
                yield return new WaitForSeconds(.2f);
                lights[x].SetActive(false);
                lights[lights.Length / 2 + x].SetActive(false);
            }

            // Fills from the last light back, then clears in the same direction.
            for (int i = lights.Length - 1; i >= 0; i--) {
                lights[i].SetActive(true);
                yield return new WaitForSeconds(.1f);
            }
            for (int i = lights.Length - 1; i >= 0; i--) {
                lights[i].SetActive(false);
                yield return new WaitForSeconds(.1f);
            }
            bool val = false;
            // Even and odd lights swap twenty times, every 0.2 seconds.
            for (int i = 0; i < 20; i++) {
                val = !val;
                for (int j = 0; j < lights.Length; j++) {
                    if (j % 2 == 0) {
                        lights[j].SetActive(val);
                    }
                    else {
                        lights[j].SetActive(!val);
                    }
                }
                yield return new WaitForSeconds(.2f);
            }
            // Blocks of two lights alternate, reaching index 15, so this step needs at least 16
            // lights.
            for (int i = 0; i < 20; i++) {
                val = !val;
                lights[0].SetActive(val);
                lights[1].SetActive(val);
                lights[4].SetActive(val);
                lights[5].SetActive(val);
                lights[8].SetActive(val);
                lights[9].SetActive(val);
                lights[12].SetActive(val);
                lights[13].SetActive(val);
                yield return new WaitForSeconds(.2f);
                lights[2].SetActive(!val);
                lights[3].SetActive(!val);
                lights[6].SetActive(!val);
                lights[7].SetActive(!val);
                lights[10].SetActive(!val);
                lights[11].SetActive(!val);
                lights[14].SetActive(!val);
                lights[15].SetActive(!val);

                yield return new WaitForSeconds(.2f);
            }
            // Clears and then refills from the end before the whole loop repeats.
            for (int i = lights.Length - 1; i >= 0; i--) {
                lights[i].SetActive(false);
                yield return new WaitForSeconds(.1f);
            }

            for (int i = lights.Length - 1; i >= 0; i--) {
                lights[i].SetActive(true);
                yield return new WaitForSeconds(.1f);
            }
        }
    }
}
