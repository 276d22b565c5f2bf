/*
 * While the SuperSingham power-up is active, turns on automatic tapping, its effects and its
 * power-up sound. All of them are turned off after that power-up's duration from
 * GameManager.powerupTime.
 */
using UnityEngine;

public class SuperSinghamAction : MonoBehaviour {
    private int id;

    [SerializeField]
    private TapController tapController;
    [SerializeField]
    private GameObject Effects;

    private void OnEnable() {
        GameManager.OnPlayPowerUp += OnActionStart;
    }

    private void OnDisable() {
        GameManager.OnPlayPowerUp -= OnActionStart;
    }

    private void Awake() {
        id = (int)LS.LSPowerUp.SuperSingham;
    }

    void Start() {
    }

    private void OnActionStart(int power, double coin) {
        if (id != power) {
            return;
        }
        tapController.AutoTapPowerActive(true);
        Effects.SetActive(true); //Show coin tapping effect
        SoundManager.inst.SetPowerUpSound(id, true);

        print("Super Singham Activated.");
        // Invoke finds StopPowerAction by its string name, and the delay is in seconds.
        Invoke("StopPowerAction", GameManager.Inst.powerupTime[id]);
    }

    private void StopPowerAction() {
        SoundManager.inst.SetPowerUpSound(id, false);
        tapController.AutoTapPowerActive(false); //Disable Auto tapping
        Effects.SetActive(false);
    }
}
