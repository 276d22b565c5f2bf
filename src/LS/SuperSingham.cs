/*
 * A power-up that deals no damage and adds a fixed 0.39 to the base skill multiplier; its session
 * length scales with level.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace LS
{
    internal class SuperSingham : PowerUp
    {
        public SuperSingham(int purchaseCost, int lvl,int unlockOrder, float remoteTime, float costMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            _level = lvl;
            RemoteVal = remoteTime;
            CostMul = costMul;
        }
        public override int GetActiveSession()
        {
            // The cast binds to RemoteVal before the multiply, so a time of 5.9 at level 3 gives 5
            // * 3 = 15.
            return (int) RemoteVal * Level;
        }

        public int GetNextActiveSession()
        {
            return (int)RemoteVal * (Level + 1);
        }



        public override double skillDPS => base.skillDPS + 0.39f;


        public override double GetDPS(int hmltb)
        {
            return 0;
        }

    }
}
