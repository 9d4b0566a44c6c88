/*
 * Static helpers for world boss display and cost rules. The quality value in boss data maps to a
 * localized prefix and a name color, which are used to build names with or without the level. Two
 * daily time windows from game data are checked against the server's time of day. One of them
 * halves the full-force attack cost, and a pair of colors marks whether such an event is active.
 */
using Zenlavio.Game.Model;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.WorldBoss.Model;
using GameBase.Language;

namespace Zenlavio.WorldBoss
{
    public class WorldBossUtil
    {
        /// <summary>
        /// GetBossNameColor returns these name colors by quality. They are public static fields, so
        /// changing one changes every later lookup.
        /// </summary>
        public static Color normalBossNameColor = new Color32(0,233,253,255);
        public static Color hardBossNameColor = new Color32(255,0,255,255);
        public static Color UnparalleledBossNameColor = new Color32(255, 228, 0, 255);

        /// <summary>
        /// GetFestivityDescriptionColor picks between these for active and inactive event text.
        /// </summary>
        public static Color festivityActiveColor            = new Color(0.74f, 0.26f, 0.15f, 1f);
        public static Color festivityInactiveColor          = new Color(0.26f, 0.2f, 0.19f, 1f);

        public static string GetWorldBossFullName(WorldBossData worldBossData)
        {
            string worldBossFullName = string.Empty;

            // bossType is a raw number cast to the quality enum, and a value that matches no case
            // falls to default.
            EWorldBossQuality worldBossType = (EWorldBossQuality)worldBossData.bossType;
            string worldBossQuality = string.Empty;

            switch (worldBossType)
            {
                case EWorldBossQuality.Normal:
                    worldBossQuality = Language.GetLanguageById(100100551);
                    break;

                case EWorldBossQuality.Hard:
                    worldBossQuality = Language.GetLanguageById(100100552);
                    break;

                case EWorldBossQuality.Unparalleled:
                    worldBossQuality = Language.GetLanguageById(100100553);
                    break;

                default:
                    // An unknown quality gives an empty prefix, so the result is just the boss
                    // name.
                    worldBossQuality = string.Empty;
                    break;
            }

            string worldBossName = Language.GetLanguageById(worldBossData.nameUIWordsID);

            // The prefix and the name are joined directly, with no separator.
            worldBossFullName = worldBossQuality + worldBossName;

            return worldBossFullName;
        }

        public static string GetWorldBossFullNameWithLevel(WorldBossInfo worldBossInfo)
        {
            string worldBossFullName = string.Empty;

            EWorldBossQuality worldBossType = (EWorldBossQuality)worldBossInfo.worldBossData.bossType;
            string worldBossQuality = string.Empty;

            switch (worldBossType)
            {
                case EWorldBossQuality.Normal:
                    worldBossQuality = Language.GetLanguageById(100100551);
                    break;

                case EWorldBossQuality.Hard:
                    worldBossQuality = Language.GetLanguageById(100100552);
                    break;

                case EWorldBossQuality.Unparalleled:
                    worldBossQuality = Language.GetLanguageById(100100553);
                    break;

                default:
                    worldBossQuality = string.Empty;
                    break;
            }

            string worldBossName = Language.GetLanguageById(worldBossInfo.worldBossData.nameUIWordsID);

            // Unlike GetWorldBossFullName, this passes the parts through a localized format string
            // with the boss level as a third argument, so their order and spacing come from that
            // text.
            worldBossFullName = Language.GetLanguageById(14100104, worldBossQuality, worldBossName, worldBossInfo.level);

            return worldBossFullName;
        }

        public static Color GetBossNameColor(uint worldBossType)
        {
            Color worldBossNameColor = Color.white;

            EWorldBossQuality worldBossTypeE = (EWorldBossQuality)worldBossType;

            switch (worldBossTypeE)
            {
                case EWorldBossQuality.Normal:
                    worldBossNameColor = normalBossNameColor;
                    break;

                case EWorldBossQuality.Hard:
                    worldBossNameColor = hardBossNameColor;
                    break;

                case EWorldBossQuality.Unparalleled:
                    worldBossNameColor = UnparalleledBossNameColor;
                    break;

                default:
                    // An unknown quality falls back to white, the same value the variable starts
                    // with.
                    worldBossNameColor = Color.white;
                    break;
            }

            return worldBossNameColor;
        }

        /// <summary>
        /// 全部消耗的节日是否激活
        /// </summary>
        public static bool IsFullForceAttackCostHalfActive()
        {                                              
            System.TimeSpan currentTsToday = GameProxy.instance.ServerTime.TimeOfDay;
            // The seconds from game data are added to the zero DateTime and only the time of day
            // is kept. For example, 36000 gives 10:00:00, and 90000 wraps to 01:00:00.
            System.TimeSpan startTsToday = new System.DateTime().AddSeconds(GameData.GetGameData().bossPlayStartTime).TimeOfDay;
            System.TimeSpan endTsToday = new System.DateTime().AddSeconds(GameData.GetGameData().bossPlayEndTime).TimeOfDay;

            // Both ends are inclusive, and only times of day are compared, so the window repeats
            // every day.
            return currentTsToday >= startTsToday && currentTsToday <= endTsToday;
        }

        /// <summary>
        /// 战功双倍的节日是否激活
        /// </summary>
        public static bool IsDoubleExploitActive()
        {                                              
            System.TimeSpan currentTsToday = GameProxy.instance.ServerTime.TimeOfDay;
            System.TimeSpan startTsToday = new System.DateTime().AddSeconds(GameData.GetGameData().bossDoubleStartTime).TimeOfDay;
            System.TimeSpan endTsToday = new System.DateTime().AddSeconds(GameData.GetGameData().bossDoubleEndTime).TimeOfDay;

            // Uses the same window rule as IsFullForceAttackCostHalfActive, but with the
            // double-exploit start and end times.
            return currentTsToday >= startTsToday && currentTsToday <= endTsToday;
        }

        public static Color GetFestivityDescriptionColor(bool isActive)
        {
            return isActive ? festivityActiveColor : festivityInactiveColor;
        }

        // 全力打击消耗
        public static uint GetFullForceAttackCost()
        {
            bool isActive = IsFullForceAttackCostHalfActive();

            uint basicCost = GameData.GetGameData().bossToBlowResource.count;

            // While the half-cost window is active, integer division rounds down, so a base cost
            // of 5 becomes 2 and a base cost of 1 becomes 0.
            return isActive ? basicCost / 2 : basicCost;
        }
    }
}
