/*
 * Saves a numbered JPEG screenshot under the data path on each frame that C is held.
 */
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour
{
    int i;
    void Update()
    {
        if (Input.GetKey(KeyCode.C))
        {
            ScreenCapture.CaptureScreenshot(Application.dataPath + "/Screen/Demo" + i + ".jpeg");
            i++;
        }
    }
}
