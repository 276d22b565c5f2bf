/*
 * While enabled, the component listens to GameManager.OnPlayPowerUp and ignores every id except 2.
 * On id 2 it switches the friends' power-up effect and sound on, then after powerupTime[2] seconds
 * it switches both off.
 */
using UnityEngine;

/// <summary>
/// Super Friends power-up for id 2: every friend on screen shows its power-up effect for
/// GameManager.Inst.powerupTime[2] seconds.
/// </summary>
public class SuperFriendsAction : MonoBehaviour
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
        id = 2;
    }

    private void OnActionStart(int power, double val)
    {
        if (id != power)
        {
            return;
        }
        SetFriends(true);
        SoundManager.inst.SetPowerUpSound(id, true);
        print("Super Friends Activated.");
        Invoke("StopPowerAction", GameManager.Inst.powerupTime[id]);
    }

    private void StopPowerAction()
    {
        SoundManager.inst.SetPowerUpSound(id, false);
        SetFriends(false);
    }

    void SetFriends(bool isActive)
    {
        // The scene is searched on every call, so the stop reaches the friends active at that
        // moment, not the ones found when the power-up started.
        foreach (FriendsAnimationController f in FindObjectsOfType<FriendsAnimationController>())
        {
            f.SuperFriendsPowerUpActivated(isActive);
        }
    }
}
