/*
 * The shared base for power-ups. Subclass constructors fill in the purchase cost, level, unlock
 * order and configured values, and this class prices upgrades and applies them. Subclasses supply
 * the session length and the damage.
 */
using ZalreLia_GameBalancing;
using UnityEngine;

namespace LS
{
    internal abstract class PowerUp:BaseInfo    
    {
        protected double PurchaseCost;
        public int Level => _level;

        public virtual double skillDPS => 1;

        public int UnlockOrder;
        protected float RemoteVal;
        protected float CostMul;
        public ICharactorAction action;


        public string Info=> _info;
        public double Cost=> _cost;

        public double Purchase_Cost => PurchaseCost;

        public abstract int GetActiveSession();

        public int AvailableUpgradeCount
        {
            get
            {
                int availLevel = Level;
                double totalCost = 0;
                // Each next level's cost is added before the comparison, so the level that takes
                // the sum to or past LSConfig.TOTAL_COINS is not counted.
                while ((totalCost += GetUpgradeCost(availLevel)) < LSConfig.TOTAL_COINS)
                {
                    availLevel++;
                }
                return availLevel - Level;
            }
        }

        public override double GetUpgradeCost(int howManyLevelsToBuy)
        {
            // With PurchaseCost 100, level 2 and an argument of 2, the cost is 100 + 4.73 * 5 =
            // 123.65.
            return (PurchaseCost) + (4.73f * (1 + howManyLevelsToBuy + _level));
        }

        public double GetAvailableUpgradeCost(int howToLvlBuy)
        {
            int availLevel = Level;
            double totalCost = 0;
            while (availLevel <= howToLvlBuy + Level)
            {
                totalCost += GetUpgradeCost(availLevel);
                availLevel++;
            }

            // The loop bound is inclusive, so a count of 0 still sums one level; the single-cost
            // fallback is used only when nothing was summed, as with a negative count.
            return totalCost == 0 ? GetUpgradeCost(availLevel) : totalCost;
        }



        public override void Upgrade( int newLvl)
        {

            _cost = GetUpgradeCost(newLvl);
            _level = (_level + newLvl);
        }

    }

}
