/*
 * Turns pointer presses on the play area into pickups and attacks. A press counts only when
 * tapInterval has passed since the last tap and no skill is running. Colliders within
 * coinHitRadius of the touched world point are then handled by tag. If a sphere cast finds nothing
 * on layer, the press also counts as an attack, with sound, a particle burst and damage. A
 * coroutine started in Start fakes taps at random points while autoTap is on, sharing the same
 * interval timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TapController : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] DpsHandller dpsHandller;
    /// <summary>
    /// Static, so SkillActionController sets it for every instance; Start resets it.
    /// </summary>
    public static bool isSkillActive;
    [Range(0f, 1f)]
    public float tapInterval = 0f;
    [SerializeField] ParticleSystem tapParticleSystem;
    [SerializeField] LSAnimationController lsAnimControler;
    /// <summary>
    /// The two particle copies are used in turn, so a new burst can start while the previous one
    /// still plays.
    /// </summary>
    ParticleSystem _tap1;
    ParticleSystem _tap2;
    public bool taping = true;
    public LayerMask layer;
    [Range(0.05f, 0.35f)]
    public float coinHitRadius;
    private float lastTapTime = 0f;
    [Range(0.02f, 0.5f)] [SerializeField] float tapTime = 0.5f;
    int totalTapCount;
    int i;
    Vector2 pos;
    RaycastHit hit;
    Collider[] hits;
    int tapCount;
    private void Start()
    {
        isSkillActive = false;
        _tap1 = Instantiate(tapParticleSystem, new Vector2(20, 0), Quaternion.identity);
        _tap2 = Instantiate(tapParticleSystem, new Vector2(20, 0), Quaternion.identity);
        StartCoroutine("AutoTap");
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // The interval test is strict. Example: tapInterval 0.2 and a last tap at 5.0 reject a
        // press at 5.15 and accept one at 5.25. Input.GetMouseButtonDown(0) must also be true in
        // this frame.
        if (Time.time - lastTapTime > tapInterval && Input.GetMouseButtonDown(0) && !isSkillActive)
        {
            totalTapCount++;
            lastTapTime = Time.time;

            pos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            // The converted point is flattened to z 0 before the overlap test.
            hits = Physics.OverlapSphere(new Vector3(pos.x, pos.y, 0), coinHitRadius);

            i = 0;
            if (hits.Length != 0)
            {
                while (i < hits.Length)
                {
                    if (hits[i].tag == "coin")
                    {
                        hits[i].GetComponent<CoinCollectionAnimation>().Play();


                        SoundManager.inst.Play_CoinCollect();
                    }
                    else if (hits[i].tag == "CoinSnow")
                    {
                        hits[i].GetComponent<CoinSnowPowerUpCoin>().Play();
                        SoundManager.inst.Play_CoinCollect();
                    }
                    else if (hits[i].tag == "CoinBox")
                    {
                        print("BOx Hit");
                        hits[i].GetComponent<FairryCoinBox>().OnHitCoinBox();
                    }
                    else if (hits[i].tag == "Diamond")
                    {
                        hits[i].GetComponent<DiamondCollectionAnimation>().Play();
                        SoundManager.inst.Play_DiamondCollect();

                    }
                    else if (hits[i].tag == "Doom")
                    {
                        print("Doom....");
                        DiamondsEarningHandler.inst.DoomOnTap();
                    }
                    else if (hits[i].tag == "GiftBag")
                    {
                        print("tap On GiftBag....");
                        GiftBoxHandler.Inst.OnTapGiftBag();
                        // A gift bag hit ends the press at once, skipping later colliders, the
                        // tutorial count and the attack.
                        return;
                    }

                    i++;
                }
            }

            // Any collider on layer along the cast blocks the attack; pickups gathered above still
            // count.
            if (!Physics.SphereCast(new Vector3(pos.x, pos.y, -1), 0.2f, Vector3.forward, out hit, 10, layer))
            {
                #region Tutorial
                TutorialTapTap();

                #endregion


                SoundManager.inst.Play_TapSound();
                if (taping)
                {
                    _tap1.transform.position = pos;
                    _tap1.Play();
                }
                else
                {
                    _tap2.transform.position = pos;
                    _tap2.Play();
                }
                // Flips which of the two particle copies the next tap uses.
                taping = !taping;

                GameManager.Inst.ls.MakeDamage();
                lsAnimControler.OnAttack();

                
            }

        }
    }

    /// <summary>
    /// Counts attack taps only while the tutorial runs and the tap step is unfinished; the fourth
    /// such tap completes the step.
    /// </summary>
    void TutorialTapTap()
    {
        if (!TutorialManager.inst.IsTutorial)
        {
            return;
        }
        if (TutorialManager.inst.IsTapTapClicked())
        {
            return;
        }
        tapCount++;
        if (tapCount == 4)
        {
            TutorialManager.inst.SetTapTapClicked();
            TutorialManager.inst.HideLesson();
        }
    }

    [SerializeField] bool autoTap;

    public void AutoTapPowerActive(bool isOn)
    {
        autoTap = isOn;
        if (isOn)
        {
            // The running loop is stopped first, so only one loop taps.
            StopCoroutine("AutoTap");
            StartCoroutine("AutoTap");
        }
        else
        {
            StopCoroutine("AutoTap");
        }
    }
    /// <summary>
    /// Each cycle waits tapTime plus one frame, so taps come slightly slower than tapTime. The loop
    /// keeps running while autoTap is off and just skips the tap.
    /// </summary>
    IEnumerator AutoTap()
    {
        while (true)
        {

            yield return new WaitForSeconds(tapTime);
            if (autoTap)
            {
                testTap();
            }
            yield return null;

        }
    }
    void Update()
    {
        // Flips autoTap without restarting the loop, which picks up the new value on its next
        // cycle.
        if (Input.GetKeyDown(KeyCode.A))
            autoTap = !autoTap;
    }
    /// <summary>
    /// Picks a random point with x between -2 and 2.5 and y between 0 and 3, applies damage and
    /// plays a burst. It skips the pickup scan, the blocking cast, sound, animation and the
    /// isSkillActive check.
    /// </summary>
    void testTap()
    {
        if (Time.time - lastTapTime > tapInterval)
        {
            totalTapCount++;
            lastTapTime = Time.time;

            pos = new Vector2(Random.Range(-2f, 2.5f), Random.Range(0.0f, 3f));

            GameManager.Inst.ls.MakeDamage();
            if (taping)
            {

                _tap1.transform.position = pos;
                _tap1.Play();
            }
            else
            {

                _tap2.transform.position = pos;
                _tap2.Play();
            }
            taping = !taping;
        }
    }

}
