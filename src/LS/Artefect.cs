/*
 * Defines twenty artefact types that share one base, in which the level drives both price and
 * damage: Cost is PurchaseCost times the level, and DPS is 0.1 per level. Every subclass only
 * stores its constructor arguments and passes DPS through to the base, so the types differ in name
 * only. Each artefact holds a reference to one AE_16 instance, and that instance points at itself.
 * ArtefectContainer builds the AE_16 first and hands it to the other nineteen, all starting at
 * price 0, level 0 and unlock order 0. After construction, the shown code changes the level only
 * through Upgrade, one step at a time, or through SetDefaultValue, which sets it outright.
 */
using UnityEngine;

namespace LS
{
    /// <summary>
    /// Base of every AE_n type. The level is the single input to both Cost and DPS, and
    /// PurchaseCost is the price per level.
    /// </summary>
    abstract class Artafect
    {
        /// <summary>
        /// Holds the shared AE_16 instance; on AE_16 itself it holds the object's own reference.
        /// The field is public, so callers can repoint it after construction.
        /// </summary>
        public AE_16 artefect_16;
        protected string _info;
        protected int _level;

        protected double _cost;
        /// <summary>
        /// The per-level price that Cost multiplies. It is set by the subclass constructors and by
        /// SetDefaultValue.
        /// </summary>
        protected double PurchaseCost;
        /// <summary>
        /// No constructor here sets isUnlocked or isActive, so both stay false on a new artefact
        /// until a caller changes them.
        /// </summary>
        public bool isUnlocked;
        public bool isActive;
        /// <summary>
        /// Stored from the constructor argument. ArtefectContainer passes 0 for every artefact, so
        /// all of them start with the same value.
        /// </summary>
        public int UnlockOrder;

        public int Level { get { return _level; } }
        public string Info { get { return _info; } }
        /// <summary>
        /// PurchaseCost times level: at level 0 this is always 0 whatever the price; at level 4 with
        /// PurchaseCost 25 it is 100.
        /// </summary>
        public double Cost { get { return PurchaseCost * _level; } }
        /// <summary>
        /// 0.1f is a float literal, so the product is formed in single precision and then widened
        /// to double. Level 3 gives about 0.3 rather than exactly 0.3, and level 0 gives 0.
        /// </summary>
        public virtual double DPS { get { return (0.1f * _level); } }

        /// <summary>
        /// Sets only the purchase price and level; unlock order and flags keep their values.
        /// </summary>
        public void SetDefaultValue(double price, int level)
        {
            PurchaseCost = price;
            _level = level;
        }
        /// <summary>
        /// Adds one level with no upper limit. Cost and DPS read _level on each access, so both
        /// rise at once and there is no stored value to refresh.
        /// </summary>
        public void Upgrade()
        {
            _level++;
        }
    }

    /// <summary>
    /// Each AE_n constructor writes the same four fields directly rather than calling
    /// SetDefaultValue, and leaves the flags untouched. The distinct types let ArtefectContainer
    /// hold each artefact in its own typed field.
    /// </summary>
    class AE_1 : Artafect
    {
        public AE_1(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }

        /// <summary>
        /// Returns the base 0.1-per-level value unchanged, so changing this override affects this
        /// type alone.
        /// </summary>
        public override double DPS => base.DPS;
    }

    class AE_2 : Artafect
    {
        public AE_2(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_3 : Artafect
    {
        public AE_3(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_4 : Artafect
    {
        public AE_4(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_5 : Artafect
    {
        public AE_5(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_6 : Artafect
    {
        public AE_6(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_7 : Artafect
    {
        public AE_7(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_8 : Artafect
    {

        public AE_8(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_9 : Artafect
    {
        public AE_9(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_10 : Artafect
    {
        public AE_10(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_11 : Artafect
    {
        public AE_11(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_12 : Artafect
    {
        public AE_12(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_13 : Artafect
    {
        public AE_13(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_14 : Artafect
    {

        public AE_14(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_15 : Artafect
    {
        public AE_15(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    /// <summary>
    /// Unlike the others, this constructor takes no AE_16 argument, because the object is the
    /// shared instance itself.
    /// </summary>
    class AE_16 : Artafect
    {
        public AE_16(double purchaseCost, int lvl, int unlockOrder)
        {
            _level = lvl;
            // The self-reference keeps artefect_16 non-null on every artefact that
            // ArtefectContainer builds, this one included.
            artefect_16 = this;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_17 : Artafect
    {
        public AE_17(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_18 : Artafect
    {
        public AE_18(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_19 : Artafect
    {
        public AE_19(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    class AE_20 : Artafect
    {
        public AE_20(double purchaseCost, int lvl, int unlockOrder, AE_16 artefect_16)
        {
            _level = lvl;
            this.artefect_16 = artefect_16;
            PurchaseCost = purchaseCost;
            UnlockOrder = unlockOrder;
        }
        public override double DPS => base.DPS;
    }

    /// <summary>
    /// Owns one instance of each of the twenty artefact types, reachable only through its public
    /// typed fields; there is no collection to iterate.
    /// </summary>
    class ArtefectContainer
    {
        public AE_1 artefect_1;
        public AE_2 artefect_2;
        public AE_3 artefect_3;
        public AE_4 artefect_4;
        public AE_5 artefect_5;
        public AE_6 artefect_6;
        public AE_7 artefect_7;
        public AE_8 artefect_8;
        public AE_9 artefect_9;
        public AE_10 artefect_10;
        public AE_11 artefect_11;
        public AE_12 artefect_12;
        public AE_13 artefect_13;
        public AE_14 artefect_14;
        public AE_15 artefect_15;
        public AE_16 artefect_16;
        public AE_17 artefect_17;
        public AE_18 artefect_18;
        public AE_19 artefect_19;
        public AE_20 artefect_20;
        public ArtefectContainer()
        {
            // This line must come first. The other nineteen constructors receive artefect_16, and
            // it would still be null if any of them ran earlier.
            artefect_16 = new AE_16(0, 0, 0);
            // Every artefact starts at price 0, so Cost stays 0 until SetDefaultValue gives it a
            // price. DPS stays 0 until the level rises.
            artefect_1 = new AE_1(0, 0, 0, artefect_16);
            artefect_2 = new AE_2(0, 0, 0, artefect_16);
            artefect_3 = new AE_3(0, 0, 0, artefect_16);
            artefect_4 = new AE_4(0, 0, 0, artefect_16);
            artefect_5 = new AE_5(0, 0, 0, artefect_16);
            artefect_6 = new AE_6(0, 0, 0, artefect_16);
            artefect_7 = new AE_7(0, 0, 0, artefect_16);
            artefect_8 = new AE_8(0, 0, 0, artefect_16);
            artefect_9 = new AE_9(0, 0, 0, artefect_16);
            artefect_10 = new AE_10(0, 0, 0, artefect_16);
            artefect_11 = new AE_11(0, 0, 0, artefect_16);
            artefect_12 = new AE_12(0, 0, 0, artefect_16);
            artefect_13 = new AE_13(0, 0, 0, artefect_16);
            artefect_14 = new AE_14(0, 0, 0, artefect_16);
            artefect_15 = new AE_15(0, 0, 0, artefect_16);
            artefect_17 = new AE_17(0, 0, 0, artefect_16);
            artefect_18 = new AE_18(0, 0, 0, artefect_16);
            artefect_19 = new AE_19(0, 0, 0, artefect_16);
            artefect_20 = new AE_20(0, 0, 0, artefect_16);
        }
    }
}
