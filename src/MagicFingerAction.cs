using UnityEngine;

/// <summary>
/// Magic Finger power-up for id 1: multiplies tap damage by the value passed for
/// GameManager.Inst.powerupTime[1] seconds, then sets it back to 1.
/// </summary>
public class MagicFingerAction : MonoBehaviour
{
    private int id;

    private void OnEnable()
    {
        GameManager.OnPlayPowerUp += OnActionStart;
    }

    private void OnDisable()
    {
        GameManager.OnPlayPowerUp -= OnActionStart;
    }

    private void Awake()
    {
        id = 1;
    }

    private void OnActionStart(int power, double mul)
    {
        if (id != power)
        {
            return;
        }
        LS.LittleShingham.tapDamageMul = (float)mul;
        print("Magic Finger Activated: tap damage x" + mul);
        Invoke("StopPowerAction", GameManager.Inst.powerupTime[id]);
    }

    private void StopPowerAction()
    {
        LS.LittleShingham.tapDamageMul = 1;
    }
}
