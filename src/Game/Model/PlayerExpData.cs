/*
 * Holds one row of the player level table, read from the config/playerexp CSV through CSVElement
 * column names and keyed by PlayerLv. The whole table is parsed once, on first use, into a static
 * dictionary that every static lookup shares. Clear drops that dictionary, so the next lookup
 * parses the file again. Lookups return null or 0 for a level with no row, while the reward
 * methods add up per-level values over a range of levels.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Game.Model
{
    public class PlayerExpData
    {
        /// <summary>
        /// Null until the first lookup, filled by GetPlayerExpDataDic and set back to null by
        /// Clear.
        /// </summary>
        static private Dictionary<uint, PlayerExpData> _playerExpDataDic;
        /// <summary>
        /// nPlayerLv
        /// </summary>
        [CSVElement("PlayerLv")]
        public uint playerLv;

        /// <summary>
        /// nPlayerExp
        /// </summary>
        [CSVElement("PlayerExp")]
        public uint playerExp;

        /// <summary>
        /// nPlayerExpSum
        /// </summary>
        [CSVElement("PlayerExpSum")]
        public uint playerExpSum;

        /// <summary>
        /// nTokenAdd
        /// </summary>
        [CSVElement("TokenAddVal")]
        public uint tiLiReward;

        /// <summary>
        /// nTokenCount
        /// </summary>
        [CSVElement("TokenLimitVal")]
        public uint tiLiMax;

        /// <summary>
        /// nJingliAdd
        /// </summary>
        [CSVElement("JingliAddVal")]
        public uint jingliReward;

        /// <summary>
        /// nMaxJingliCount
        /// </summary>
        [CSVElement("JingliLimit")]
        public uint jingliMax;

        /// <summary>
        /// heroLvMax
        /// </summary>
        [CSVElement("HeroLvLimit")]
        public uint heroLvMax;

        /// <summary>
        /// friendsLimit
        /// </summary>
        [CSVElement("FriendsLimit")]
        public uint friendsCountLimit;

        /// <summary>
        /// nFunctionIdOpened
        /// </summary>
        [CSVElement("FunctionId")]
        public uint functionIdOpened;

        /// <summary>
        /// nFunctionIdNext
        /// </summary>
        [CSVElement("NextFunction")]
        public uint functionIdNext;

        /// <summary>
        /// nNextFunctionNeedPlayerLevel
        /// </summary>
        [CSVElement("NextFunctionLv")]
        public ushort nextFunctionNeedPlayerLevel;
        /// <summary>
        /// nFunctionIdOpenedAtCurrentLevel
        /// </summary>
        [CSVElement("FunctionId1")]
        public uint functionIdCurrent;

        /// <summary>
        /// nIdeaPower
        /// </summary>
        [CSVElement("ComatEffectiveness")]
        public uint idealPower;

        /// <summary>
        /// 武将上阵等级（5个）
        /// </summary>
        public uint[] heroRequirements;
        /// <summary>
        /// Write-only column binding: CSVUtil.GetArrayByString splits the CSV string into
        /// heroRequirements, so that array is set only when the loader assigns this property.
        /// </summary>
        [CSVElement("GeneralRequire")]
        public string generalRequirements
        {
            set
            {
                heroRequirements = CSVUtil.GetArrayByString(value);
            }
        }
        /// <summary>
        /// nTrainLevel
        /// </summary>
        [CSVElement("DevelopLv")]
        public uint trainLevel;

        /// <summary>
        /// nBreakLevel
        /// </summary>
        [CSVElement("GeneralBreakthrough")]
        public uint breakLevel;

        /// <summary>
        /// 人物天赋等级
        /// nTalentLevel
        /// </summary>
        [CSVElement("GeneralTalent")]
        public uint talentLevel;

        /// <summary>
        /// nSupportNum
        /// </summary>
        [CSVElement("GeneralHelp")]
        public uint supportNum;

        /// <summary>
        /// nFateNum
        /// </summary>
        [CSVElement("GeneralFate")]
        public uint fateNum;

        /// <summary>
        /// starLevel
        /// </summary>
        [CSVElement("LeadStar")]
        public uint starLevel;
        /// <summary>
        /// 装备上阵等级（3个）
        /// </summary>
        public uint[] equipsRequirements;
        /// <summary>
        /// Same pattern as generalRequirements, here filling equipsRequirements from the
        /// EquipRequirements column.
        /// </summary>
        [CSVElement("EquipRequirements")]
        public string equipRequirements
        {
            set
            {
                equipsRequirements = CSVUtil.GetArrayByString(value);
            }
        }
        /// <summary>
        /// nEquipStrengthenLevel
        /// </summary>
        [CSVElement("EquipStrengthen")]
        public uint equipStrengthenLevel;

        /// <summary>
        /// nEquipRefineLevel
        /// </summary>
        [CSVElement("EquipRefine")]
        public uint equipRefineLevel;

        /// <summary>
        /// nEquipSuitNum
        /// </summary>
        [CSVElement("EquipSuit")]
        public uint equipSuitNum;

        /// <summary>
        /// nStrengthenLimit
        /// </summary>
        [CSVElement("StrengthenLimit")]
        public uint strengthenLimit;

        public PlayerExpData()
        {

        }

        static public Dictionary<uint, PlayerExpData> GetPlayerExpDataDic()
        {
            if (_playerExpDataDic == null)
            {
                // The second argument names the key column, so rows are indexed by their PlayerLv
                // value.
                _playerExpDataDic = CSVUtil.Parse<uint, PlayerExpData>("config/playerexp", "PlayerLv");
            }
            return _playerExpDataDic;
        }

        static public PlayerExpData GetPlayerExpData(uint playerLv)
        {   
            // Called only for its side effect of loading the table; the static field is then read
            // directly, so the return value is not needed.
            GetPlayerExpDataDic();
            if (_playerExpDataDic.ContainsKey(playerLv))
               return _playerExpDataDic[playerLv];
            return null;
        }
        static public uint GetFriendCount(uint playerLv)
        {
            GetPlayerExpDataDic();
            if (_playerExpDataDic.ContainsKey(playerLv))
                return _playerExpDataDic[playerLv].friendsCountLimit;
            // A level with no row gives a friend limit of 0 rather than an error.
            return 0;
        }

        /// <summary>
        /// Sums tiLiReward over every level gained, from oldLevel + 1 through newLevel inclusive.
        /// For example, going from 3 to 5 adds the rows for levels 4 and 5. When newLevel is not
        /// above oldLevel, the loop does not run and the result is 0.
        /// </summary>
        static public uint GetTiLiReward(uint oldLevel, uint newLevel)
        {
            uint rewardTiLi = 0;
            PlayerExpData temp = null;
            for (uint i = oldLevel + 1; i <= newLevel; i++)
            {
                temp = GetPlayerExpData(i);
                // Every level in the range needs a row, because GetPlayerExpData returns null for
                // a missing one and that result is dereferenced here.
                rewardTiLi += temp.tiLiReward;
            }
            return rewardTiLi;
        }
        /// <summary>
        /// Uses the same level range and the same rules as GetTiLiReward, but sums jingliReward.
        /// </summary>
        static public uint GetJingLiReward(uint oldLevel, uint newLevel)
        {
            uint rewardJingLi = 0;
            PlayerExpData temp = null;
            for (uint i = oldLevel + 1; i <= newLevel; i++)
            {
                temp = GetPlayerExpData(i);
                rewardJingLi += temp.jingliReward;
            }
            return rewardJingLi;
        }
        static public void Clear()
        {
            // After this, the next call to any lookup parses the CSV again.
            _playerExpDataDic = null;
        }
    }
}
