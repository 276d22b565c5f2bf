/*
 * A power-up with no active session whose damage rises with level and with a configured bonus on
 * the base multiplier; its reward is that damage cut to a whole number.
 */
using UnityEngine;

namespace LS
{
    internal class SuperLoot : PowerUp
    {
        public SuperLoot(int purchaseCost, int lvl,int unlockOrder, float remoteVal, float costMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            _level = lvl;
            RemoteVal = remoteVal;
            CostMul = costMul;
        }
        public override int GetActiveSession()
        {
            return 0;
        }

        public override double skillDPS => base.skillDPS + RemoteVal;

        public override double GetDPS(int hmltb)
        {
            // Level 1, hmltb 0 and RemoteVal 1 give a skillDPS of 2 and 1 + 2 * 1 * 2 = 5.
            return  1 + 2 *(_level+ hmltb) * skillDPS;
        }

        public int GetReward(int hmltb)
        {
            return Mathf.RoundToInt((int) GetDPS(hmltb));
        }


    }
}
