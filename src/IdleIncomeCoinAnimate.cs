/*
 * When enabled, turns the current idle gold into physics coins spawned at pos, counting the label
 * down as each coin appears. After a 4-second delay, gold of 30 or less spawns one coin per unit.
 * Larger amounts are split into roughly equal chunks plus one remainder coin. Each coin carries
 * its value in CoinCollectionAnimation.coinAmount.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class IdleIncomeCoinAnimate : MonoBehaviour
{
    [SerializeField] private GameObject coin;
    GameObject _coin;
    Rigidbody coinRB;

    double goldVal;
    double tempGold;
    Vector2 coinPos;
    [SerializeField]  private int totalCoin;

    [SerializeField] private Transform pos;
    [SerializeField] private TextMeshProUGUI txtIdleIcome;
    private void OnEnable()
    {
        GenrateGold();

    }

    public void GenrateGold()
    {
        coinPos = pos.position;
        // Gold is rounded to a whole number. goldVal and tempGold start equal, and tempGold is
        // decreased as the label counts down.
        goldVal = tempGold = Mathf.RoundToInt((float)IdleIncome.inst.gold);
        StartCoroutine(CoinConfigure(goldVal));
    }


    IEnumerator CoinConfigure(double gVal)
    {
        yield return new WaitForSeconds(4.0f);
        SoundManager.inst.PlayIdleIncomeCoinReleseSound();
        if (gVal<=30)
        {
            for (int i = 0; i < gVal; i++)
            {
                CreateCoin(1);
                txtIdleIcome.text = GameManager.Inst.Formate(tempGold-=1);
                yield return new WaitForSeconds(.02f);
            }
        }else
        {
           // For example, 1000 gold with rand 50 gives chunks of 20. Fifty coins spawn; the 51st
           // addition reaches 1020 and stops the loop. cost then drops back to 1000, so the final
           // coin carries 0.
           int rand= GetRNumber(gVal);
            int val=Mathf.RoundToInt((float)gVal/rand);
            int cost = 0;
            while (true)
            {
            cost += val;
                if (cost > gVal)
                {
                    break;
                }
                CreateCoin(val);
                txtIdleIcome.text = GameManager.Inst.Formate(tempGold = (tempGold - val));
                yield return new WaitForSeconds(.02f);
             }

            cost -= val;
            CreateCoin(gVal - cost);
            txtIdleIcome.text = "0";
        }
        SoundManager.inst.StopIdleIncomeCoinReleseSound();

        yield return null;
    }

    void CreateCoin(double coinAmount)
    {
        _coin = Instantiate(coin, new Vector3(pos.position.x, pos.position.y, 0), Quaternion.identity);
        _coin.transform.SetParent(GameManager.Inst.runtimeEnvironment.transform);
        coinRB = _coin.GetComponent<Rigidbody>();
        coinRB.AddForce(new Vector2(Random.Range(50, 200), Random.Range(200, 400)), ForceMode.Force);
        // The amount travels on the coin, and the collection component receives it.
        _coin.GetComponent<CoinCollectionAnimation>().coinAmount = coinAmount;
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so the divisors are 20–39, 30–49 or 40–59, and
    /// larger gold values get more chunks.
    /// </summary>
    private int GetRNumber(double _gVal)
    {
        if (_gVal<=50)
        {
            return Random.Range(20, 40);
        }else if (_gVal <= 150)
        {
          return  Random.Range(30, 50);
        }else 
        {
            return Random.Range(40, 60);
        }
       
    }
}
