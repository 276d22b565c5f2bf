using System.Collections;
using UnityEngine;

/// <summary>
/// Coin Shower power-up; reacts only to power id 0 from GameManager.OnPlayPowerUp. For
/// GameManager.Inst.powerupTime[0] seconds a coin tagged CoinSnow drops every dropInterval seconds;
/// each is worth the value passed when tapped and is gone after fallTime.
/// </summary>
public class CoinSnowAction : MonoBehaviour
{
    private int id;

    [SerializeField]
    private GameObject coin;
    [SerializeField]
    private float dropInterval = 0.5f;
    [SerializeField]
    private float fallTime = 3f;

    private void OnEnable()
    {
        GameManager.OnPlayPowerUp += OnActionStart;
    }

    private void OnDisable()
    {
        GameManager.OnPlayPowerUp -= OnActionStart;
    }

    private void Awake()
    {
        id = 0;
    }

    private void OnActionStart(int power, double coins)
    {
        if (id != power)
        {
            return;
        }
        print("Coin Shower action start....");
        StartCoroutine(DropCoins(coins));
    }

    IEnumerator DropCoins(double coins)
    {
        float elapsed = 0f;
        while (elapsed < GameManager.Inst.powerupTime[id])
        {
            // Anywhere on the screen.
            Vector3 at = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0f, Screen.width), Random.Range(0f, Screen.height), 0f));
            GameObject c = Instantiate(coin, new Vector3(at.x, at.y, 0f), Quaternion.identity, GameManager.Inst.runtimeEnvironment.transform);
            c.GetComponent<CoinSnowPowerUpCoin>().coinAmount = coins;
            Destroy(c, fallTime);
            yield return new WaitForSeconds(dropInterval);
            elapsed += dropInterval;
        }
    }
}
