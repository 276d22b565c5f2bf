/*
 * Spawns coin objects at a spawn point and sends each toward a target through its
 * CoinCollectionAnimation. CreateCoin launches all coins with a physics impulse, then animates
 * them together after a delay. CoinCollecteAnimation instead spawns and animates them one at a
 * time while a sound plays. Both paths gather coins in coinList and clear it afterward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinCreater : MonoBehaviour
{

    [SerializeField]
    private GameObject coin;
    [SerializeField]
    private Transform genratePoint;
    [SerializeField]
    private Transform targetPos;
    [SerializeField]
    private List<CoinCollectionAnimation> coinList;
    private GameObject _temp;
    [SerializeField]
    private int coinNumber;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CreateCoin()
    {
        for (int i = 0; i < coinNumber ; i ++)
        {
            _temp = null;
                _temp = Instantiate(coin, genratePoint.position, Quaternion.identity);
                coinList.Add(_temp.transform.GetComponent<CoinCollectionAnimation>());
                // Integer Random.Range excludes its upper bound, so the impulse is -3 to 2
                // sideways and 8 to 11 upward, giving each coin a random arc.
                _temp.transform.GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-3,3),UnityEngine.Random.Range(8,12),0), ForceMode.Impulse);

           
            
           
        }

        // back runs after wait seconds, so the coins fly under physics first.
        Invoke("back", wait);
    }
    [SerializeField]
    private float wait = 0.5f;
    [SerializeField]
    private float time = 0.1f;

    void back()
    {
        
            for (int i = 0; i < coinList.Count; i++)
            {
                // The start is the coin's own transform, wherever physics carried it.
                coinList[i].coinStartPos = coinList[i].transform;
                coinList[i].targetPos = targetPos.position;
                coinList[i].Play();
              
            }

        coinList.Clear();
    }

    public void CoinCollecteAnimation()
    {
        StartCoroutine(StartCreate());
    }

    IEnumerator StartCreate()
    {
        SoundManager.inst.PlayIdleIncomeCoinReleseSound();
        for (int i = 0; i < coinNumber; i++)
        {
            _temp = null;
            _temp = Instantiate(coin, genratePoint.position, Quaternion.identity);
            coinList.Add(_temp.transform.GetComponent<CoinCollectionAnimation>());
            coinList[coinList.Count - 1].coinStartPos = coinList[coinList.Count-1].transform;
            coinList[coinList.Count - 1].targetPos = targetPos.position;
            coinList[coinList.Count - 1].Play(); 
            // With 5 coins and a time of 0.1, spawning takes about 0.5 seconds, plus a fixed 0.5
            // second wait before the sound stops.
            yield return new WaitForSeconds(time);
        }
        yield return new WaitForSeconds(.5f);
        coinList.Clear();
        SoundManager.inst.StopIdleIncomeCoinReleseSound();
        yield return null;
    }
}
