/*
 * A power-up whose damage grows with level and with a configured bonus added to the base skill
 * multiplier; its reward is that damage truncated to a whole number.
 */
using UnityEngine;

namespace LS
{
    internal class CoinSnow : PowerUp
    {
        public override double skillDPS => base.skillDPS + RemoteVal;

        public CoinSnow(int purchaseCost, int lvl,int unlockOrder, float remoteVal, float costMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            _level = lvl;
            RemoteVal = remoteVal;
            CostMul = costMul;
        }

        public override int GetActiveSession()
        {
            return 5 * Level;
        }


        public override double GetDPS(int hmltb)
        {
            // With level 2, hmltb 1 and RemoteVal 0.5, skillDPS is 1.5, giving 1 + 2 * 3 * 1.5 =
            // 10.
            return  1 + 2 *(_level+ hmltb) * skillDPS;
        }

        public int GetReward(int hmltb)
        {
            return Mathf.RoundToInt((int) GetDPS(hmltb));
        }



    }
}
