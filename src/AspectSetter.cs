/*
 * Enlarges the camera's orthographic size once at start when the screen is narrower than
 * targetAspect.
 */
using UnityEngine;

public class AspectSetter : MonoBehaviour
{
    public float targetAspect;

    void Start()
    {
        float pAspect = (float)Screen.width / Screen.height;
        float ratioPart = pAspect / targetAspect;
        Camera cam = this.GetComponent<Camera>();
        if (ratioPart < 1f)
        {
            // Example: aspect 0.5 against target 0.75 gives 0.667, so size 5 becomes 7.5.
            cam.orthographicSize = cam.orthographicSize / ratioPart;
        }
    }
}
