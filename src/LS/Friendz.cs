/*
 * Gives the helpers shared pricing and damage. A level costs PurchaseCost + 10 × (1 + offset +
 * level), and DPS is (1 + RemoteDpsMul × (level − 1)) times the subclass skill factor. Upgrade
 * records GetUpgradeCost(newLvl) at the old level before adding newLvl. GetAvailableUpgradeCost
 * sums the next howToLvlBuy prices, or returns one level's price when that count is 0 or less.
 */
using UnityEngine;

namespace LS
{
    abstract class Friendz : Charactor
    {
        protected double PurchaseCost;
        public int UnlockOrder;
        public double RemoteDpsMul;

        public double Purchase_Cost
        {
            get { return PurchaseCost; }
        }

        public virtual double skillDPS => 1;
        public virtual double DPS => (1 + RemoteDpsMul * (_level - 1)) * skillDPS;

        public override double GetUpgradeCost(int howManyLevelsToBuy) => PurchaseCost + 10 * (1 + howManyLevelsToBuy + _level);

        public double GetAvailableUpgradeCost(int howToLvlBuy)
        {
            int lvl_counter = Level;
            double cost = 0;
            double prevCost = 0;

            while (true)
            {
                cost += GetUpgradeCost(lvl_counter - Level);

                if (howToLvlBuy + Level <= lvl_counter) break;
                prevCost = cost;
                lvl_counter++;
            }

            if (prevCost == 0) return GetUpgradeCost(lvl_counter - Level);

            return prevCost;
        }

        public override void Upgrade(int newLvl)
        {
            _cost = GetUpgradeCost(newLvl);
            _level += newLvl;
        }
        public override double GetDPS(int hmltb) => (1 + RemoteDpsMul * (_level + (hmltb) - 1)) * skillDPS;

    }
}
