/*
 * Repeatedly slides the object from its start to the x-mirrored point, after a four-second delay
 * and with five-second pauses between passes. While enabled it sits under runTimeParent, and a
 * level change returns it to parent eight seconds later.
 */
using System.Collections;
using UnityEngine;

public class PlainMoving : MonoBehaviour
{
	private Vector3 startPos;
	private Vector3 endPos;
    [SerializeField]
    private float duration;
    private float elapsed;

    [SerializeField]
    private Transform parent;
    [SerializeField]
    private Transform runTimeParent;


    void OnEnable()
    {
        transform.SetParent(runTimeParent);
        LSLevelScreenViewController.OnChangeLevel += OnLvlChange;
        StartCoroutine("StartMoveing");
    }

    void OnDisable()
    {
        LSLevelScreenViewController.OnChangeLevel -= OnLvlChange;
        StopCoroutine("StartMoveing");
    }

    void Awake()
	{
        startPos = transform.localPosition;
        // For a start of (3, 1, 0), the end is (-3, 1, 0).
        endPos = new Vector3(-startPos.x, startPos.y, startPos.z);
    }

    IEnumerator StartMoveing()
    {
        yield return new WaitForSeconds(4);
        while (true)
        {
            elapsed = 0;

            // Each pass restarts at startPos, and Lerp clamps any overshoot to endPos. A duration
            // of zero or less skips the movement.
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                transform.localPosition = Vector3.Lerp(startPos, endPos, elapsed / duration);
                yield return null;
            }
            yield return new WaitForSeconds(5);
        }
        
    }

    void OnLvlChange(int lvl)
    {
        Invoke("SetParent", 8);
    }
    void SetParent()
    {
        transform.SetParent(parent);
    }
}
