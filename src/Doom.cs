/*
 * Runs a character who walks onto the screen on a timer and offers a rewarded video to double
 * income, then shows a countdown while the boost lasts. Start arms the first appearance 180
 * seconds later. DoomActiveAfterTime walks the character in, ScaleUp pops up the info panel and
 * arms a 60-second exit, and DoomIsGoToBack walks it out and re-arms the 180-second appearance. A
 * tap cancels that exit, walks the character away and makes this object the ad responder.
 * OnUpdateConfirmed hands the ad result to the earnings handler, whose OnDoomActivate event calls
 * DoomAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Doom : MonoBehaviour, IUpdateResponder
{
    [SerializeField]
    private GameObject missTara;
    [SerializeField]
    private SpriteRenderer sprite;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private BoxCollider colider;
    [SerializeField]
    private TextMeshProUGUI txtTimer;
    [SerializeField]
    private DoomTimerAnimate doomTimerAnimate;

    /// <summary>
    /// Holds the walk started through DoomDisplay, so a later call can stop it before starting a
    /// new one.
    /// </summary>
    IEnumerator walkCoroutine;

    [SerializeField]
    private float time;
    [SerializeField]
    private float dur;
    [SerializeField]
    private Vector2 initPos;
    [SerializeField]
    private Vector2 targetPos;

    [SerializeField]
    private Transform info;
    [SerializeField]
    private AnimationCurve curve;

    float t;
    float d;

    int min;

    private void OnEnable()
    {
        DiamondsEarningHandler.OnDoomActivate += DoomAction;
    }

    private void OnDisable()
    {
        DiamondsEarningHandler.OnDoomActivate -= DoomAction;
    }

    // Use this for initialization
    void Start()
    {
        DoomAction(false);
        initPos = missTara.transform.localPosition;
    }

    public void OnPointerDown()
    {
        // The pending auto-exit is cancelled so it cannot walk the character out a second time and
        // arm another appearance.
        DoomDisplay(false);
        CancelInvoke("DoomIsGoToBack");

        AdManager.inst.updateResponder = this;
        var rData = PlayerProgress.Inst.remoteData;
        // The remote value is in minutes and is multiplied by 60 before formatting, so 30 becomes
        // 1800.
        LSEventManager.OpenRewardScreen("Double your income for " + LS.TimerFormater.GetTimeFormate(rData.DoomActivatedTime*60), RewardedVideoID.Game_Income_Double);  
    }

    public void OnUpdateConfirmed(bool isSuccess)
    {
        DiamondsEarningHandler.inst.OnDoomActivated(isSuccess);
        
        if(isSuccess )
        {
            print("<color=green>Doom Activated.</color>");
        }
        
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// False arms the next appearance 180 seconds later; true starts the on-screen countdown.
    /// </summary>
    void DoomAction(bool isActive)
    {
        if (!isActive)
        {
            Invoke("DoomActiveAfterTime", 180f);
            print("<color=green>Doom is Stop...</color>");
        }
        else
        {
            print("<color=yellow>Active Call</color>");
            StartCoroutine("DoomTimerDisplay");
        }
    }

    void DoomActiveAfterTime()
    {
        missTara.gameObject.SetActive(true);
        DoomDisplay(true);
    }

    public void DoomDisplay(bool isEntery)
    {
        // Stopping the old walk first keeps two lerps from fighting over the character's position.
        if (walkCoroutine != null)
        {
            StopCoroutine(walkCoroutine);
        }

        StartCoroutine(walkCoroutine = DoomDisplayOnScreen(isEntery));
    }

    IEnumerator DoomDisplayOnScreen(bool isEnter)
    {
        time = 0;
        info.gameObject.SetActive(false);
        if (isEnter)
        {
            missTara.SetActive(true);
            SoundManager.inst.PlayMissTaraSound();
        }
        else
        {
            // The collider is off while leaving so the character can't be tapped; ScaleUp turns it
            // back on after entering.
            colider.enabled = false;
        }       
        animator.SetTrigger("Walk");

        // Position moves linearly with elapsed time: with dur 2, after 1 second it is halfway. The
        // last frame can push time/dur past 1, which Vector2.Lerp clamps.
        while (time < dur)
        {
            time += Time.deltaTime;

            if (isEnter)
            {
                sprite.flipX = false;
                missTara.transform.localPosition = Vector2.Lerp(initPos, targetPos, time / dur);
            }
            else
            {
                sprite.flipX = true;
                missTara.transform.localPosition = Vector2.Lerp(targetPos, initPos, time / dur);
            }

            yield return null;
        }

        animator.SetTrigger("Idle");

        if (isEnter)
        {
            StartCoroutine("ScaleUp");
        }

        if(!isEnter)
        {
            missTara.SetActive(false);
        }
    }

    IEnumerator ScaleUp()
    {
        // Arms the automatic exit 60 seconds after arrival, unless a tap cancels it first.
        Invoke("DoomIsGoToBack", 60f);

        yield return new WaitForSeconds(2f);

        colider.enabled = true;
        info.gameObject.SetActive(true);
        info.localScale = Vector2.zero;
        


        t = 0;
        d = 0.5f;
        while (t < d)
        {
            t += Time.deltaTime;

            // Grows the info panel from zero to 2.5 over half a second, shaped by the curve.
            info.localScale = Vector2.Lerp(Vector2.zero, new Vector2(2.5f, 2.5f), curve.Evaluate(GameManager.Map(0, d, 0, 1, t / d)));

            yield return null;
        }
    }

    void DoomIsGoToBack()
    {
        StartCoroutine(DoomDisplayOnScreen(false));
        Invoke("DoomActiveAfterTime", 180f);
    }

    private string GetTimeFormate()
    {
        min = PlayerProgress.Inst.remoteData.DoomActivatedTime;

        // For example, 45 gives "45 Minutes" and 90 gives "1.5 Hours".
        if (min < 60)
        {
            return min + " Minutes";
        }
        else
        {
            return (min/60f) + " Hours";
        }
        
    }

    IEnumerator DoomTimerDisplay()
    {
        print("timer active");
        txtTimer.gameObject.SetActive(true);

        // The end time is fixed once, as the current time plus the remote minutes, and each pass
        // shows what remains.
        DateTime endTime = DateTime.Now;
        print(endTime);
        endTime = endTime.AddMinutes(PlayerProgress.Inst.remoteData.DoomActivatedTime);
        print(endTime);

        doomTimerAnimate.ShowTimer();

        while (true)
        {
            TimeSpan timeLeft = endTime.Subtract(DateTime.Now);

            txtTimer.text = timeLeft.Hours.ToString("00") + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00");

            // Once the hour, minute and second parts are all zero or below, the timer is hidden
            // and this coroutine stops.
            if (timeLeft.Hours <= 0 && timeLeft.Minutes <= 0 && timeLeft.Seconds <= 0)
            {
                doomTimerAnimate.HideTimer();
                StopCoroutine("DoomTimerDisplay");
            }

            yield return new WaitForSeconds(1);
        }
    }
}
