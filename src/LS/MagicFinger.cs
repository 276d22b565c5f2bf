/*
 * A power-up with no active session whose damage grows linearly with level, scaled by its
 * configured value.
 */
using UnityEngine;

namespace LS
{
    internal class MagicFinger : PowerUp
    {
        public override double skillDPS => base.skillDPS + 0.3f;

        public MagicFinger(int purchaseCost, int lvl,int unlockOrder, float remoteVal, float costMul)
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

        public int GetNextActiveSession()
        {
            return 0;
        }

        public override double GetDPS(int hmltb)
        {
            // Level 3, hmltb 2 and RemoteVal 0.4 give 5 * 0.4 = 2; skillDPS plays no part here.
            return  (_level + hmltb) * (RemoteVal);
        }



    }
}
