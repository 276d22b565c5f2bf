/*
 * A tappable SuperLoot icon that shakes and fades its prompt text in and out. A tap hides its
 * parent, confirms to GameManager's responder and starts the loot cooldown timer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SuperLootIconAnimation : MonoBehaviour, IPointerDownHandler {
    [SerializeField]
    private SuperLootTimer lootTimer;
    [SerializeField]
    private TextMeshProUGUI txtTap;

    void Start() {
        // Shake the icon
        iTween.ShakePosition(gameObject, new Vector3(.05f, .05f, .0f), 300);
    }

    public void OnPointerDown(PointerEventData eventData) {
        print("Loot Clicked.");
        SoundManager.inst.Play_ButtonPress();
        transform.parent.gameObject.SetActive(false);
        GameManager.Inst.updatedResponder.OnUpdatedConfirmed();
        lootTimer.StartTimer();
    }

    void Update() {
        // The alpha goes from 0 to 1 and back once per second.
        txtTap.color = new Color(txtTap.color.r, txtTap.color.g, txtTap.color.b, Mathf.PingPong(Time.time*2, 1));
    }
}
