using System.Collections;
using UnityEngine;

/// <summary>
/// A Coin Shower coin: only a tap collects it. It flies to the coin counter, pays coinAmount (the
/// power-up's coins per tapped coin) and turns itself off.
/// </summary>
public class CoinSnowPowerUpCoin : MonoBehaviour
{
    public double coinAmount;

    [SerializeField]
    private float flyTime = 0.5f;

    private bool isCollected;

    private void OnEnable()
    {
        isCollected = false;
    }

    public void Play()
    {
        // Taps while it flies do not pay again.
        if (isCollected)
            return;
        isCollected = true;
        StartCoroutine(FlyToCounter());
    }

    IEnumerator FlyToCounter()
    {
        yield return CoinCollectionAnimation.Fly(transform, transform.position, LSUIManager.inst.coinTargetPos.position, flyTime);

        LSUIManager.inst.AddCoin((int)coinAmount);
        LSUIManager.inst.coinCollectCompleteAnimation();
        gameObject.SetActive(false);
    }
}
