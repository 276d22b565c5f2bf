using System.Collections;
using UnityEngine;

/// <summary>
/// A pickup that only a tap collects: it flies to its counter, pays once and turns itself off.
/// </summary>
public abstract class FlyingPickup : MonoBehaviour
{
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
        yield return CoinCollectionAnimation.Fly(transform, transform.position, Counter().position, flyTime);
        Pay();
        gameObject.SetActive(false);
    }

    protected abstract Transform Counter();

    protected abstract void Pay();
}
