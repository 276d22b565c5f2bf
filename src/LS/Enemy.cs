/*
 * Computes enemy hit points and gold from the global LEVEL and PRESTIGE_MUL. Titan raises base HP
 * by 1.39 to the power 0.2 × LEVEL × PRESTIGE_MUL, and Boss further multiplies it by a MULTI_X
 * entry, a growth factor capped at 2.5, and PRESTIGE_MUL again.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace LS
{
    abstract class Enemy
    {
        protected float _baseHP;
        protected int _goldBonus;
        protected int _unlockOrder;

        public abstract double GetHP();

        private double BaseGold => GetHP() * 0.12f + 0.27f * LSConfig.LEVEL;
        public virtual double Gold => BaseGold;
    }

    abstract class Titan : Enemy
    {
        public override double GetHP()
        {
            return _baseHP * Math.Pow(1.39f, (LSConfig.LEVEL * (0.2f) * LSConfig.PRESTIGE_MUL));
        }

        public override double Gold => base.Gold * _goldBonus;
    }

    abstract class Boss : Titan
    {
        public override double GetHP()
        {
            return (Constant * base.GetHP()) * Math.Min(2.5, Math.Pow(1.1f, ((LSConfig.LEVEL) / 200.0f))) * LSConfig.PRESTIGE_MUL;
        }

        public override double Gold => base.Gold;

        /// <summary>
        /// The entry is chosen by LEVEL mod 5: LEVEL 10 picks index 0, giving 8, and LEVEL 12 picks
        /// index 2, giving 3.
        /// </summary>
        private int Constant => LSConfig.MULTI_X[(LSConfig.LEVEL % 5)];
    }

    class Teddy : Titan
    {
        public Teddy(float baseHP = 1, int remoteBaseGold = 2)
        {
            _baseHP = baseHP;
            _goldBonus = remoteBaseGold;
        }
    }
}
