/*
 * Defines skills whose damage and upgrade price grow linearly with level; the level, cost and
 * flags they use are inherited from BaseInfo. DPS and GetDPS give damage now or after extra
 * levels, and GetUpgradeCost prices one step. GetAvailableSkillUpgradeCost and
 * AvailableUpgradeCount add up step prices, either to price a purchase or to count how many steps
 * the coins cover. Upgrade records a price and raises the level. The five subclasses share one
 * constructor shape.
 */
using ZalreLia;

namespace LS
{
    #region Skill
    abstract class Skill : BaseInfo
    {
        protected double PurchaseCost;
        public int UnlockOrder;
        public int Level
        {
            get
            {
                return _level;
            }
        }
        public string Info
        {
            get
            {
                return _info;
            }
        }
        public double Cost
        {
            get
            {
                return _cost;
            }
        }
        public double Purchase_Cost { get { return PurchaseCost; } }
        public double RemoteDpsMul;
        public virtual double DPS
        {
            get
            {

                // Damage is 1 at level 1 and rises by RemoteDpsMul per level, floored at 0. With a
                // multiplier of 0.5 at level 3: 1 + 0.5 × 2 = 2. With -0.5 at level 5: 1 - 2 = -1,
                // which returns 0.
                if (1.0d + RemoteDpsMul * (_level - 1) >= 0)
                    return 1.0d + RemoteDpsMul * (_level - 1);
                else
                    return 0;
            }
        }

        public override double GetDPS(int hmltb)
        {
            // Same formula taken hmltb levels ahead, without the floor. With a multiplier of 0.5,
            // level 3 and hmltb 2: 1 + 0.5 × 4 = 3.
            return 1.0d + RemoteDpsMul * (_level + hmltb - 1);
        }
        public override double GetUpgradeCost(int howManyLevelsToBuy)
        {
            // PurchaseCost 100 at level 2, buying 1: 100 + 10 × (1 + 1 + 2) = 140.
            return PurchaseCost + (10d * (1 + howManyLevelsToBuy + _level));
        }
        public double GetAvailableSkillUpgradeCost(int howToLvlBuy)
        {
            int availLevel = Level;
            double totalCost = 0;
            double tempCost = 0;

            // Each pass passes availLevel into GetUpgradeCost, and tempCost keeps the total before
            // the last addition. With PurchaseCost 100, level 2 and howToLvlBuy 1: the first pass
            // adds 150 and stores tempCost 150; the second adds 160 and breaks; the result is 150.
            while (true)
            {
                totalCost += GetUpgradeCost(availLevel);
                if (howToLvlBuy + Level <= availLevel) break;
                tempCost = totalCost;
                availLevel++;
            }

            // When howToLvlBuy is 0 or less, the first pass breaks with tempCost still 0, so the
            // price of a single step is returned.
            if (tempCost== 0)
                return GetUpgradeCost(availLevel);
            else
                return tempCost;
        }
        public override void Upgrade(int newLvl)
        {

            // The price is computed at the old level, before the level is raised. At level 2,
            // newLvl 1 and PurchaseCost 100, _cost becomes 140 and the level becomes 3.
            _cost = GetUpgradeCost(newLvl);
            _level += newLvl;
        }

        public int AvailableUpgradeCount
        {
            get
            {
                int availLevel = Level;
                double totalCost = 0;


                // The loop ends only once the running total reaches TOTAL_COINS. With 300 coins,
                // level 2 and PurchaseCost 100: totals of 150 and then 310 give a count of 1. When
                // the coins do not exceed the first step, the count is 0.
                while (true)
                {
                    totalCost += GetUpgradeCost(availLevel);
                    if (LSConfig.TOTAL_COINS <= totalCost)
                        break;
                    availLevel++;
                }

                return availLevel - Level;
            }
        }
    }

    /// <summary>
    /// Each subclass constructor sets level, purchase cost, unlock order, unlock and active flags,
    /// and the DPS multiplier. The DPS override simply returns the base value.
    /// </summary>
    class PunjaAttack : Skill
    {
        public PunjaAttack(double purchaseCost, int lvl,int unlockOrder,bool isunlk,bool isactive,double remoteDps)
        {
            _level = lvl;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            isUnlocked = isunlk;
            isActive = isactive;
            RemoteDpsMul = remoteDps;
        }
        public override double DPS
        {
            get
            {
                return base.DPS;
            }
        }
    }

    class SuperStrength : Skill
    {
        public SuperStrength(double purchaseCost, int lvl, int unlockOrder, bool isunlk, bool isactive, double remoteDps)
        {
            _level = lvl;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            isUnlocked = isunlk;
            isActive = isactive;
            RemoteDpsMul = remoteDps;
        }
        public override double DPS
        {
            get
            {
                return base.DPS;
            }
        }
    }

    class RoarWithJump : Skill
    {
        public RoarWithJump(double purchaseCost, int lvl, int unlockOrder, bool isunlk, bool isactive, double remoteDps)
        {
            _level = lvl;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            isUnlocked = isunlk;
            isActive = isactive;
            RemoteDpsMul = remoteDps;

        }
        public override double DPS
        {
            get
            {
                return base.DPS;
            }
        }
    }

    class SuperTackle : Skill
    {
        public SuperTackle(double purchaseCost, int lvl, int unlockOrder, bool isunlk, bool isactive, double remoteDps)
        {
            _level = lvl;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            isUnlocked = isunlk;
            isActive = isactive;
            RemoteDpsMul = remoteDps;
        }
        public override double DPS
        {
            get
            {
                return base.DPS;
            }
        }
    }

    class ScarfStrike : Skill
    {
        public ScarfStrike(double purchaseCost, int lvl, int unlockOrder, bool isunlk, bool isactive, double remoteDps)
        {
            _level = lvl;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            isUnlocked = isunlk;
            isActive = isactive;
            RemoteDpsMul = remoteDps;
        }
        public override double DPS
        {
            get
            {
                return base.DPS;
            }
        }
    }
    #endregion
}
