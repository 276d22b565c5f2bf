/*
 * Models upgradeable characters whose level sets both the price of further levels and their
 * damage. BaseInfo holds the level, the last recorded price and the flags, and declares abstract
 * pricing, upgrade and DPS hooks; Charactor adds an action callback and counts how many levels the
 * global coin total can buy. Each helper class, built on Friendz, stores its price, unlock order
 * and damage multiplier, then calls Upgrade with its starting level and lifts its skill factor
 * above 1. LittleShingham prices levels from a flat per-level rate and scales its damage by a
 * static multiplier. Damage leaves through MakeDamage to an optional listener.
 */
using UnityEngine;

namespace LS
{
    /// <summary>
    /// Shared state for anything that levels up: _level counts levels and _cost holds the price
    /// recorded by the most recent Upgrade call.
    /// </summary>
    abstract class BaseInfo
    {
        protected string _info;
        protected int _level;
        protected int _upgradeSlot;

        protected double _cost;
        public bool isUnlocked;
        public bool isActive;
        /// <summary>
        /// The implementations shown here treat newLvl as a number of levels to add, not as a
        /// target level.
        /// </summary>
        public abstract void Upgrade(int newLvl);
        /// <summary>
        /// The argument is an offset above the current level, so 0 means the price of the first
        /// level bought.
        /// </summary>
        public abstract double GetUpgradeCost(int howManyLevelsToBuy);
        public abstract double GetDPS(int lvl);
    }

    abstract class Charactor : BaseInfo
    {
        /// <summary>
        /// Optional listener. LittleShingham.MakeDamage does nothing while it is null, and the
        /// helper classes use their own typed actions field instead.
        /// </summary>
        public ICharactorAction action;

        public int Level { get { return _level; } }
        public string Info { get { return _info; } }
        public double Cost { get { return _cost; } }

        /// <summary>
        /// Counts the further levels the coins cover. Prices are summed from GetUpgradeCost(0), the
        /// next level's, upward until the total passes TOTAL_COINS, so the loop ends only while
        /// prices stay positive.
        /// </summary>
        public int AvailableUpgradeCount
        {
            get
            {
                int level = Level;
                double cost = 0;

                // A helper at level 0 with PurchaseCost 0 costs 10, then 20, then 30. So 35 coins
                // give 2 and exactly 30 give 2 as well, since a total equal to the coins is paid.
                while (true)
                {
                    cost += GetUpgradeCost(level - Level);
                    if (LSConfig.TOTAL_COINS < cost) break;
                    level++;
                }

                return level - Level;
            }
        }
    }

    /// <summary>
    /// Every helper stores price, unlock order and multiplier before calling Upgrade, because
    /// Upgrade prices from PurchaseCost. The lvl levels are then added to the starting level of 0.
    /// </summary>
    class Kavya : Friendz
    {
        public IKavyaActions actions;

        public Kavya(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            // With PurchaseCost 50 and lvl 1, _cost becomes 50 + 10 × (1 + 1 + 0) = 70 and Level
            // becomes 1.
            Upgrade(lvl);
        }
        public override double DPS => base.DPS;
        /// <summary>
        /// Raises the base factor of 1 to about 1.2. The literal is widened from float, so the
        /// value is not exactly 1.2.
        /// </summary>
        public override double skillDPS => base.skillDPS + 0.2f;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }
        /// <summary>
        /// Scales damage by elapsed time: DPS 3 with interval 0.5 sends 1.5 to the listener.
        /// </summary>
        internal void MakeDamage(float interval)
        {
            if (actions != null)
                actions.OnDamage(DPS * interval);
        }

        /// <summary>
        /// Overload that takes a whole-number multiplier: DPS 3 with multiX 4 sends 12.
        /// </summary>
        internal void MakeDamage(int multiX)
        {
            if (actions != null)
                actions.OnDamage(DPS * multiX);
        }
    }

    class Karate : Friendz
    {
        public IKarateActions actions;

        public Karate(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double DPS => base.DPS;
        public override double skillDPS => base.skillDPS + 0.25f;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null)
                actions.OnDamage(DPS);
        }
    }

    class Babli : Friendz
    {
        public IBabliActions actions;

        public Babli(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double skillDPS => base.skillDPS + 0.35f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage(float interval)
        {
            if (actions != null)
                actions.OnDamage(DPS * interval);
        }
    }

    class Avishkar : Friendz
    {
        public IAvishkarActions actions;

        public Avishkar(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double skillDPS => base.skillDPS + 0.45f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }

    }

    class Mayor : Friendz
    {
        public IMayorActions actions;

        public Mayor(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;
            Upgrade(lvl);
        }

        public override double skillDPS => base.skillDPS + 0.55f;
        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }

    }

    class Montu : Friendz
    {
        public IMontuActions actions;

        public Montu(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double skillDPS => base.skillDPS + 0.65f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }
    }

    class MissTara : Friendz
    {
        public IMissTaraActions actions;

        public MissTara(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double skillDPS => base.skillDPS + 0.75f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }

    }

    class MisterMurthy : Friendz
    {
        public IMisterMurthyActions actions;

        public MisterMurthy(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        public override double skillDPS => base.skillDPS + 0.85f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }
    }

    class Lattu : Friendz
    {
        public ILattuActions actions;

        public Lattu(double purchaseCost, int lvl, int unlockOrder, double remoteMul)
        {
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
            RemoteDpsMul = remoteMul;

            Upgrade(lvl);
        }
        /// <summary>
        /// This is the largest helper factor, about 1.95. From Karate's 1.25 upward, each helper
        /// adds 0.1 more than the one before.
        /// </summary>
        public override double skillDPS => base.skillDPS + 0.95f;

        public override double DPS => base.DPS;
        public override double GetDPS(int lvl)
        {
            return base.GetDPS(lvl);
        }

        internal void MakeDamage()
        {
            if (actions != null) actions.OnDamage(DPS);
        }
    }

    /// <summary>
    /// Not a Friendz. It has no PurchaseCost, and both price and damage come from the two rates
    /// given to the constructor.
    /// </summary>
    class LittleShingham : Charactor
    {
        private float UpgradeCost;
        private float DpsMul;
        public PunjaAttack punjaAttack;
        public SuperStrength superStrength;
        public RoarWithJump roarWithJump;
        public SuperTackle superTackle;
        public ScarfStrike scarfStrike;

        /// <summary>
        /// Static, so all instances share one multiplier, and each new LittleShingham resets it to
        /// 1.
        /// </summary>
        public static float tapDamageMul;
        public LittleShingham(float upgradeCost, float dpsMul)
        {
            tapDamageMul = 1;
            UpgradeCost = upgradeCost;
            DpsMul = dpsMul;
        }

        /// <summary>
        /// Grows linearly with level: UpgradeCost 5 at level 3 gives 20 for the next level (offset
        /// 0) and 25 for the one after.
        /// </summary>
        public override double GetUpgradeCost(int howManyLevelsToBuy) => UpgradeCost * (1 + howManyLevelsToBuy + _level);

        /// <summary>
        /// Price of the next howToLvlBuy levels, summing GetUpgradeCost from 0 up to howToLvlBuy −
        /// 1. UpgradeCost 5 at level 0 for 2 levels gives 5 + 10 = 15.
        /// </summary>
        public double GetAvailableSinghamUpgradeCost(int howToLvlBuy)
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

            // Reached when howToLvlBuy is 0 or less, because the loop breaks on its first pass
            // before prevCost is set. The result is then the price of one level.
            if (prevCost == 0) return GetUpgradeCost(lvl_counter - Level);

            return prevCost;
        }

        public override void Upgrade(int newLvl)
        {
            // The price is taken before _level changes, so it uses the old level. UpgradeCost 5 at
            // level 2 with Upgrade(3) stores 5 × (1 + 3 + 2) = 30 and leaves the level at 5.
            _cost = GetUpgradeCost(newLvl);
            _level += newLvl;
        }
        /// <summary>
        /// Damage as it would be after buying hmltb more levels; GetDPS(0) equals DPS.
        /// </summary>
        public override double GetDPS(int hmltb) => 1f + (DpsMul * (_level + (hmltb) - 1));

        /// <summary>
        /// DpsMul 0.5 at level 3 gives 1 + 0.5 × 2 = 2. At level 1 the result is 1 whatever DpsMul
        /// is.
        /// </summary>
        public double DPS { get { return 1f + DpsMul * (_level - 1); } }

        internal void MakeDamage()
        {
            if (action != null)
            {
                action.OnDamage(DPS * tapDamageMul);
                // Runs only after damage is sent and only while action is set, so the total is not
                // refreshed when there is no listener.
                GameManager.Inst.dpsHandller.UpdateTotalDPS();
            }
        }
    }
}
