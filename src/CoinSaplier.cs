/*
 * Keeps a growing pool of coin objects for the collection animation, reached through the static
 * Inst set in Awake. CoinSelection starts the first inactive coin in the list with the given
 * position, force and amount. It adds a new coin only when every pooled coin is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinSaplier : MonoBehaviour
{
    public static CoinSaplier Inst;
    [SerializeField] List<CoinCollectionAnimation> coinList;
    [SerializeField] GameObject coinPrefab;
    GameObject tempCoin;
    bool isCreate;
    private void Awake()
    {
        Inst = this;
    }

    void Start()
    {
        
    }

    public void CoinSelection(Vector3 pos, Vector3 _force, double amount)
    {
        isCreate = true;

        for (int i = 0; i < coinList.Count; i++)
        {
            if (!coinList[i].gameObject.activeInHierarchy)
            {
                isCreate = false;
                coinList[i].gameObject.SetActive(true);
                coinList[i].SetData(pos, _force, amount);
                break;
            }
        }

        if (isCreate)
        {
            print("Extra Genrate coin : ");
            // The new coin is parented here and added to the list, so later calls can reuse it
            // once it is inactive again.
            tempCoin = Instantiate(coinPrefab, new Vector2(50, 0), Quaternion.identity);
            tempCoin.transform.SetParent(transform);
            coinList.Add(tempCoin.GetComponent<CoinCollectionAnimation>());
            coinList[coinList.Count - 1].SetData(pos, _force, amount);
        }
    }
}
