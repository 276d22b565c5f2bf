/*
 * Holds game-wide state and tuning values as public statics that other classes read directly, such
 * as the coin and diamond totals, the current LEVEL, DPS totals and tap settings. MULTI_X supplies
 * the boss HP multiplier picked by LEVEL mod 5, and TOTAL_COINS bounds AvailableUpgradeCount.
 */
using UnityEngine;
namespace LS
{
    static class LSConfig
    {
        public static CRType cRType = CRType.Number;
        public static UpgradeType UPGRADE_TYPE;
        public static UpgradeType SUBHERO_UPGRADE_TYPE;
        public static int FARRY_INTERVAL;
        public static int TAP_COUNT;
        public static double TOTAL_DPS = 1;
        public static double HEROS_DPS = 1;
        public static double TOTAL_COINS = 0;
        public static double TOTAL_DIAMONDS = 0;
        public static long LEVEL = 1;

        public static int ALL_DAMAGE_BONUS = 6;
        public static int ALL_SUB_HEROS_DAMAGE_BONUS = 4;
        public static int TAP_DAMAGE_FROM_HEROS = 4;
        public static int TAP_DAMAGE_BONUS = 4;
        /// <summary>
        /// TAP settings
        /// </summary>
        public static float TAP_INTERVAL = 0.1f;
        public static int[] MULTI_X = { 8, 2, 3, 4, 5 };
        public static int[] SKILL_SLOTS = { 25, 50, 100, 500, 1000 };
        public static float PRESTIGE_MUL = 1f;
        public static int VILLAIN_COUNTER = 0;
    }
}
