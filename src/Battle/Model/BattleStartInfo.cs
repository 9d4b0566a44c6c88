/*
 * Carries everything a battle needs before it starts: the map, both sides' soldier lists, player
 * name, server and photo, and per-source property bonuses (official rank, guild skill, god weapon,
 * and uncharted for the player side only). It also holds the random seed, rewards, both fighting
 * capacities and god-challenge settings. The class has no logic beyond encrypted-wrapper
 * accessors; callers fill the public fields directly.
 */
using System.Collections.Generic;
using GameBase.Core;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;

namespace Zenlavio.Battle.Model
{
    /// <summary>
    /// 战斗开始前的数据模型
    /// </summary>
    public class BattleStartInfo
    {
        public MapData mapData;

        public BattleMapData battleMapData;
		public List<BattleSoldierInfo> mySoldierInfoList;
		public List<BattleSoldierInfo> enemySoldierInfoList;

		public string myPlayerName;
		public string myServerName;
		public uint myPhotoId;
		public PropertyData myOfficialRankPDValue;
		public PropertyData myOfficialRankPDPercent;
		public PropertyData myGuildSkillPDValue;
		public PropertyData myGuildSkillPDPercent;
		//神器附加属性
		public PropertyData myGodWeaponPDValue;
		public PropertyData myGodWeaponPDPercent;
		//奇兵附加属性
		public PropertyData myUnchartedPDValue;
		public PropertyData myUnchartedPDPercent;

		public string enemyPlayerName;
		public string enemyServerName;
		public uint enemyPhotoId;
		public PropertyData enemyOfficialRankPDValue;
		public PropertyData enemyOfficialRankPDPercent;
		public PropertyData enemyGuildSkillPDValue;
		public PropertyData enemyGuildSkillPDPercent;
		//神器附加属性
		public PropertyData enemyGodWeaponPDValue;
		public PropertyData enemyGodWeaponPDPercent;

		public int randomSeed;

		public uint rewardHeroExp;
		public List<GameResData> rewardGameResDataList;
		/// <summary>
		/// Both fighting capacities read and write through wrappers that are initialised to 0 in
		/// their field initialisers, so they can be read before anyone sets them.
		/// </summary>
		public uint myFightingCapacity
		{
			get { return _myFightingCapacity.Value; }
			set { _myFightingCapacity.Value = value; }
		}
		public uint enemyFightingCapacity
		{
			get { return _enemyFightingCapacity.Value; }
			set { _enemyFightingCapacity.Value = value; }
		}

		/// <summary>
		/// Skipping is allowed by default unless the value is set to false.
		/// </summary>
		public bool canSkipControlledByServer = true;
		public EMapSubType eMapSubType;

        public uint godChallengeSpecificHeroId;
        public List<uint> godChallengeSpecificSkillIds;
        public float godChallengeIncreasingDmg;
        public float godChallengeDecreasingDmg;

        /// <summary>
        /// The constructor does nothing; every field except the defaults above starts null or zero
        /// until the caller assigns it.
        /// </summary>
        public BattleStartInfo()
        {
        }

        /// <summary>
        /// 我各种战力
        /// </summary>
        private EncryptValue<uint> _myFightingCapacity = new EncryptValue<uint>(0);

        /// <summary>
        /// 对手各种战力
        /// </summary>
        private EncryptValue<uint> _enemyFightingCapacity = new EncryptValue<uint>(0);
	}

}
