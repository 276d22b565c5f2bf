/*
 * When the SuperLoot power-up fires through GameManager.OnPlayPowerUp, splits its coin value into
 * coins and hands them to CoinSaplier near a point just above screen centre. Values of 50 or less
 * become one-unit coins. Larger values are cut into a level-dependent number of equal batches plus
 * a remainder.
 */
using System.Collections;
using UnityEngine;

public class SuperLootAction : MonoBehaviour {
    private int id;
    private Vector2 pos;

    [SerializeField]
    private ParticleSystem coinSnowEffect;

    [SerializeField]
    private GameObject coin;

    private GameObject _coin;
    private Rigidbody coinRB;

    private int goldVal;
    private int numberOfCoin;
    private Vector2 coinPos;

    private void OnEnable() {
        GameManager.OnPlayPowerUp += OnActionStart;
    }

    private void OnDisable() {
        GameManager.OnPlayPowerUp -= OnActionStart;
    }

    private void Awake() {
        id = (int)LS.LSPowerUp.SuperLoot;
    }

    void Start() {
    }

    private void OnActionStart(int power, double coins) {
        if (id != power) {
            return;
        }
        print("Super Loot action start....");
        SoundManager.inst.SetPowerUpSound(id, false);

        // Takes the screen centre raised 20 pixels and converts it to world space. Its x also
        // bounds the random horizontal spawn spread.
        pos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2 + 20));
        GenrateGold(pos, coins);
    }

    public void GenrateGold(Vector2 pos, double val) {
        coinPos = pos;
        goldVal = (int)val;

        StartCoroutine(CoinConfigure(goldVal));
    }

    private IEnumerator CoinConfigure(int gVal) {
        if (gVal <= 50) {
            numberOfCoin = gVal;
            for (int i = 0; i < gVal; i++) {
                CreateCoin(1);
            }
        }
        else {
            int n = GetRNumber();
            // Uses integer division with a floor of 1: 130 with n = 40 makes 43 coins of 3 (129),
            // then one coin of 1. An exact split ends with a coin of 0.
            int coin = Mathf.Max(1, Mathf.RoundToInt((gVal / n)));

            int counter = 0;
            for (;;) {
                counter = counter + coin;
                if (counter > gVal) {
                    break;
                }
                CreateCoin(coin);
            }
            counter = counter - coin;

            CreateCoin(gVal - counter);
        }
        yield return null;
    }

    private void CreateCoin(int coinAmount) {
        // The second vector points to the negative side for draws 0 to 5 out of 0 to 10 (6 in 11).
        // Its size is 30 to 119 across and 150 to 299 up.
        CoinSaplier.Inst.CoinSelection(new Vector2(Random.Range(-pos.x, pos.x), pos.y), new Vector2(((Random.Range(0, 11) <= 5) ? -1 : 1) * Random.Range(30, 120), Random.Range(150, 300)), coinAmount);
    }

    private int GetRNumber() {
        // Batch counts are 30 to 49 up to level 100, 40 to 59 up to 150, and 50 to 69 above that.
        if (LS.LSConfig.LEVEL <= 100) {
            return Random.Range(30, 50);
        }
        else if (LS.LSConfig.LEVEL <= 150) {
            return Random.Range(40, 60);
        }
        else {
            return Random.Range(50, 70);
        }
    }
}
