/*
 * A power-up that deals no damage and has an active session equal to its configured time times its
 * level.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace LS
{
    internal class SuperFriends : PowerUp
    {
        public override double skillDPS => base.skillDPS + 0.3f;

        public SuperFriends(int purchaseCost, int lvl,int unlockOrder, float remoteTime, float costMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            _level = lvl;
            RemoteVal = remoteTime;
            CostMul = costMul;
        }
        public override int GetActiveSession()
        {
            return (int)RemoteVal * Level;
        }

        public int GetNextActiveSession()
        {
            // The cast applies to RemoteVal alone, so a time of 10.7 at level 2 previews 10 * 3 =
            // 30 for the next level.
            return (int)RemoteVal * (Level + 1);
        }


        public override double GetDPS(int hmltb)
        {
            return 0;
        }

    }
}
