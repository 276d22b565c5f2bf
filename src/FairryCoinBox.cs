using System.Collections;
using UnityEngine;

/// <summary>
/// The fairy monkey's loot bag. A tap sends the monkey away and drops the fairy coins, counts
/// one monkey loot toward the diamond milestone, and ends the Fairy_Tap lesson.
/// </summary>
public class FairryCoinBox : MonoBehaviour
{
    [SerializeField]
    private Fairry_Monkey fairryMonkey;

    private Transform bagParent;
    private Vector3 bagLocalPos;
    private Quaternion bagLocalRot;
    private bool isOpened;

    private void Awake()
    {
        bagParent = transform.parent;
        bagLocalPos = transform.localPosition;
        bagLocalRot = transform.localRotation;
    }

    public void OnHitCoinBox()
    {
        // One loot per visit, however often the bag is tapped while the monkey leaves.
        if (isOpened)
            return;
        isOpened = true;

        // While the Fairy_Tap lesson is pending the monkey has turned itself off and the lesson
        // shows the bag, so there is no visit to end.
        if (fairryMonkey.gameObject.activeInHierarchy)
            fairryMonkey.StopMonkey();
        SoundManager.inst.PlayFairyBoxOpen();

        double coin = VillainsCharacter.inst.GetFairyCoin(PlayerProgress.Inst.remoteData.FairyCoinMultiplier);
        CoinSaplier.Inst.CoinSelection(transform.position, new Vector2(Random.Range(-50, 50), Random.Range(150, 300)), coin);

        PlayerProgress.Inst.Info.diamondEarningData.TotalMonkeyLoot++;
        DiamondsEarningHandler.inst.FairyLoot();

        // Started before the lesson closes: hiding the lesson turns its bag off.
        StartCoroutine(ReturnToMonkey());

        if (TutorialManager.inst.IsTutorial && !TutorialManager.inst.IsFairyTap() && TutorialManager.inst.CurrState == TutorialState.Fairy_Tap)
        {
            TutorialManager.inst.SetFairyTap();
            TutorialManager.inst.HideLesson();
        }
    }

    /// <summary>
    /// StopMonkey detaches the bag; it goes back onto the monkey before the monkey flies out one
    /// second later, so the next visit brings it again.
    /// </summary>
    IEnumerator ReturnToMonkey()
    {
        yield return new WaitForSeconds(0.8f);
        transform.SetParent(bagParent);
        transform.localPosition = bagLocalPos;
        transform.localRotation = bagLocalRot;
        // The monkey is off screen 2.2 s after the tap.
        yield return new WaitForSeconds(1.6f);
        isOpened = false;
    }
}
