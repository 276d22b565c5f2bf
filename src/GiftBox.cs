/*
 * Shows a gift bag that drops under physics from a fixed start point, and swaps it for an opening
 * animation when tapped. The animation is hidden again once a gift win is announced on
 * LSEventManager.OnGiftWin. IsGiftBagAvailable is true from ShowGiftBag until OnTapGiftBag.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour {
    [SerializeField]
    private Transform giftBag;

    [SerializeField]
    private SpriteRenderer giftBoxSprite;

    [SerializeField]
    private Rigidbody rbGiftBox;

    [SerializeField]
    private Transform BagAnimate;

    public bool IsGiftBagAvailable;

    private void OnEnable() {
        LSEventManager.OnGiftWin += HideGiftBox;
    }

    private void OnDisable() {
        LSEventManager.OnGiftWin -= HideGiftBox;
    }

    void Start() {
    }

    public void ShowGiftBag() {
        IsGiftBagAvailable = true;
        giftBag.gameObject.SetActive(true);
        giftBag.localPosition = new Vector2(-0.8f, 9.0f);
        // Turning kinematic off lets gravity and collisions move the box away from that start
        // point.
        rbGiftBox.isKinematic = false;
    }

    public void OnTapGiftBag() {
        IsGiftBagAvailable = false;
        giftBag.gameObject.SetActive(false);
        BagAnimate.gameObject.SetActive(true);
    }

    private void HideGiftBox(SpinPackName nm, int val) {
        BagAnimate.gameObject.SetActive(false);
    }
}
