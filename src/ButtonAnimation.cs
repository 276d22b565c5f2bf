/*
 * Runs four independent idle animations on menu icons with iTween, all started in Start. The shop,
 * friend and skill loops repeat by starting a fresh copy of themselves at the end of each pass.
 * The power icon instead loops inside one coroutine. Each animation waits two seconds before its
 * first move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour
{
    #region Membar Variable
    [SerializeField]
    GameObject skillIcon, friendIcon, shopIcon, powerIcon;

    [SerializeField]
    Vector3 rot, pos;

    private Vector3 init;
    #endregion
    // Use this for initialization
    void Start()
    {
        StartCoroutine(ShopIconAnimate());
        StartCoroutine(FriendIconAnimate());
        StartCoroutine(SkillIconAnimate());
        StartCoroutine(PowerIconAnimate());
    }

    /// <summary>
    /// One shop pass spends 2 + 3.5 + 1.5 + 1.5 + 2 = 10.5 s in waits: it nudges sideways, grows to
    /// 1.2, shakes about z, then shrinks back to 1.
    /// </summary>
    IEnumerator ShopIconAnimate()
    {
        yield return new WaitForSeconds(2f);
        iTween.PunchPosition(shopIcon, new Vector3(.2f, 0, 0), 3f);
        yield return new WaitForSeconds(3.5f);
        iTween.ScaleTo(shopIcon, new Vector3(1.2f, 1.2f, 1f), 1.5f);
        yield return new WaitForSeconds(1.5f);
        iTween.ShakeRotation(shopIcon, new Vector3(0f, 0f, 5f), 1.5f);
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(shopIcon, new Vector3(1f, 1f, 1f), 1.5f);
        yield return new WaitForSeconds(2f);
        StartCoroutine(ShopIconAnimate());
    }

    IEnumerator FriendIconAnimate()
    {
        yield return new WaitForSeconds(2f);
        iTween.ScaleTo(friendIcon, new Vector3(.1f, .1f, .1f), 2f);
        iTween.RotateBy(friendIcon, new Vector3(0f, 0f, 1f), 2f);
        // The scale back to full size starts 0.5 s after the shrink begins, and the local rotation
        // is reset to identity as soon as the second pair of tweens is started.
        yield return new WaitForSeconds(.5f);
        iTween.ScaleTo(friendIcon, new Vector3(1f, 1f, 1f), 2f);
        iTween.RotateBy(friendIcon, new Vector3(0f, 0f, 1f), 2f);
        friendIcon.transform.localRotation = Quaternion.identity;
        yield return new WaitForSeconds(2f);
        StartCoroutine(FriendIconAnimate());
    }
    IEnumerator SkillIconAnimate()
    {
        yield return new WaitForSeconds(2f);
        // Grows to 1.2 over 2 s, shrinks back after 2.5 s, then rests 4 s, so one pass takes 8.5 s
        // of waits.
        iTween.ScaleTo(skillIcon, new Vector3(1.2f, 1.2f, 1f), 2f);
        yield return new WaitForSeconds(2.5f);
        iTween.ScaleTo(skillIcon, new Vector3(1f, 1f, 1f), 1.5f);
        yield return new WaitForSeconds(4f);
        StartCoroutine(SkillIconAnimate());
    }
    IEnumerator PowerIconAnimate()
    {
        // The start position is captured once, so every pass can snap the icon back and undo any
        // drift left by the paired MoveAdd calls.
        init = powerIcon.transform.localPosition;
        while (true)
        {
            // The inspector offsets rot and pos are each applied and then reversed within the same
            // pass.
            yield return new WaitForSeconds(2f);
            iTween.RotateBy(powerIcon, rot, 2f);
            yield return new WaitForSeconds(1.5f);
            iTween.MoveAdd(powerIcon, pos, 1.5f);
            yield return new WaitForSeconds(2f);
            iTween.MoveAdd(powerIcon, -pos, 1.5f);
            yield return new WaitForSeconds(0.5f);
            iTween.RotateBy(powerIcon, -rot, 2f);
            yield return new WaitForSeconds(2f);
            powerIcon.transform.localPosition = init;

        }

    }
}
