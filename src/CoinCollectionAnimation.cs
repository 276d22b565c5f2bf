using System.Collections;
using UnityEngine;

/// <summary>
/// A dropped coin. It is collected when tapped (Play) or on its own after autoCollectTime; it
/// then flies to the coin counter, pays coinAmount and turns itself off, which is how
/// CoinSaplier knows the coin is free again.
/// </summary>
public class CoinCollectionAnimation : MonoBehaviour
{
    /// <summary>
    /// Where the flight starts; when null the coin flies from where it lies.
    /// </summary>
    public Transform coinStartPos;
    /// <summary>
    /// Used only when a spawner sets coinStartPos with it; otherwise the coin flies to
    /// LSUIManager.coinTargetPos.
    /// </summary>
    public Vector3 targetPos;
    public double coinAmount;

    [SerializeField]
    private float autoCollectTime = 2f;
    [SerializeField]
    private float flyTime = 0.5f;

    private bool isCollected;
    private IEnumerator autoCollect;

    private void OnEnable()
    {
        isCollected = false;
        StartCoroutine(autoCollect = AutoCollect());
    }

    /// <summary>
    /// Hands a pooled coin its place, push and value.
    /// </summary>
    public void SetData(Vector3 pos, Vector3 force, double amount)
    {
        transform.position = pos;
        coinAmount = amount;
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.velocity = Vector3.zero;
        rb.AddForce(force, ForceMode.Force);
    }

    public void Play()
    {
        // A coin can be hit again while it flies; it pays once.
        if (isCollected)
            return;
        isCollected = true;
        if (autoCollect != null)
            StopCoroutine(autoCollect);
        StartCoroutine(FlyToCounter());
    }

    /// <summary>
    /// The frozen tutorial coin waits for the player's tap instead of collecting itself.
    /// </summary>
    public void TutorialCoinCancle()
    {
        if (autoCollect != null)
            StopCoroutine(autoCollect);
    }

    /// <summary>
    /// Tap on the tutorial coin: marks the coin lesson done and closes it.
    /// </summary>
    public void TutorialCoinCollect()
    {
        TutorialManager.inst.SetCoinCollected();
        if (TutorialManager.inst.IsTutorialExist && TutorialManager.inst.CurrState == TutorialState.Coin_Collect)
        {
            TutorialManager.inst.HideLesson();
        }
    }

    IEnumerator AutoCollect()
    {
        yield return new WaitForSeconds(autoCollectTime);
        Play();
    }

    IEnumerator FlyToCounter()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;

        Vector3 from = coinStartPos != null ? coinStartPos.position : transform.position;
        yield return Fly(transform, from, coinStartPos != null ? targetPos : LSUIManager.inst.coinTargetPos.position, flyTime);

        LSUIManager.inst.AddCoin((int)coinAmount);
        LSUIManager.inst.coinCollectCompleteAnimation();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves a pickup from one point to another over time; the other pickups fly with it too.
    /// </summary>
    public static IEnumerator Fly(Transform item, Vector3 from, Vector3 to, float time)
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            item.position = Vector3.Lerp(from, to, t / time);
            yield return null;
        }
        item.position = to;
    }
}
