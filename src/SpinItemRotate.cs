/*
 * Holds the item at its starting rotation while a spin runs. Between the spin-start and spin-win
 * events from LSEventManager, a coroutine writes the rotation captured in Start to
 * transform.rotation every frame.
 */
using UnityEngine;
using System.Collections;

public class SpinItemRotate : MonoBehaviour
{
    Quaternion rot;
    IEnumerator rotateItem;
    private void OnEnable()
    {
        LSEventManager.OnSpinStart += SpinStart;
        LSEventManager.OnSpinWin += SpinStop;
    }

    private void OnDisable()
    {
        LSEventManager.OnSpinStart -= SpinStart;
        LSEventManager.OnSpinWin -= SpinStop;
    }

    void Start()
    {
        rot = transform.localRotation;
    }

    IEnumerator RotateItem()
    {
        while(true)
        {
            transform.transform.rotation = rot;
            yield return null;
        }
    }

    void SpinStart()
    {
        // A repeated spin start replaces the old loop instead of running a second one.
        if(rotateItem != null)
        {
            StopCoroutine(rotateItem);
        }
        StartCoroutine(rotateItem = RotateItem());
    }

    void SpinStop(SpinPackName nm,int val)
    {
        StopCoroutine(rotateItem);
    }
}
