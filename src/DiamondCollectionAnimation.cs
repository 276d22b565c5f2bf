using System.Collections;
using UnityEngine;

/// <summary>
/// A diamond pickup: a tap sends it to the diamond counter, where it pays diamondAmount and turns
/// itself off.
/// </summary>
public class DiamondCollectionAnimation : MonoBehaviour
{
    public int diamondAmount = 1;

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
        yield return CoinCollectionAnimation.Fly(transform, transform.position, LSUIManager.inst.diamondTargetPos.position, flyTime);

        LSUIManager.inst.AddDiamonds(diamondAmount);
        LSUIManager.inst.diamondCollectCompleteAnimation();
        gameObject.SetActive(false);
    }
}
