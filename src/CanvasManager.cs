/*
 * Shows one chosen canvas at a time: ChangeCanvas disables the previously chosen canvas and
 * enables the new one. Start turns off five of the panels. Awake publishes the instance in inst.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public static CanvasManager inst;
    public Canvas mainScrollCanvas, skillCanvas, friendsCanvas, artefectsCanvas, shopCanvas, powerUpCanvas;
    /// <summary>
    /// Null until the first ChangeCanvas call, which therefore skips the disable step.
    /// </summary>
    Canvas currentCanvas;
    void Awake()
    {
        inst = this;
    }
    // Use this for initialization
    void Start()
    {
        mainScrollCanvas.enabled = false;
        skillCanvas.enabled = false;
        friendsCanvas.enabled = false;
        artefectsCanvas.enabled = false;
        shopCanvas.enabled = false;
    }

    public void ChangeCanvas(Canvas oncanvas)
    {
        if (currentCanvas != null)
            currentCanvas.enabled = false;

        oncanvas.enabled = true;
        currentCanvas = oncanvas;
    }
}
