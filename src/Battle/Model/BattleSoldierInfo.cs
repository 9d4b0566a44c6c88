/*
 * Builds a battle-time snapshot of one combatant from either a HeroInfo or a MonsterData record.
 * Each constructor copies identity, model, sound and skill-id fields from its source, fills
 * _skillLvDic with per-skill levels, and finally derives propertyData through
 * BattleUtil.BCalPropertyData. propertyData must exist before Hp is written, because the Hp setter
 * clamps against propertyData.hpMax; both constructors assign it last, so Hp and Anger can be set
 * once construction is done. DynamicHpMax writes through to propertyData.hpMax, so changing it
 * also changes the cap that later Hp writes are clamped to.
 */
using System.Collections.Generic;
using GameBase.Core;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;

namespace Zenlavio.Battle.Model
{
	/// <summary>
	/// 战斗士兵数据模型
	/// </summary>
	public class BattleSoldierInfo
	{
        /// <summary>
        /// Level is stored in the _level wrapper; every read and write goes through its Value.
        /// </summary>
        public uint level
        {
			get { return _level.Value; }
            set { _level.Value = value; }
        }
        private EncryptValue<uint> _level;

        public uint strengthenLevel
        {
			get { return _strengthenLevel.Value; }
            set { _strengthenLevel.Value = value; }
        }

		// 强化等级
		private EncryptValue<uint> _strengthenLevel;

        public byte starLevel
        {
            get { return _starLevel.Value; }
            set { _starLevel.Value = value; }
        }

        /// <summary>
        /// 星级
        /// </summary>
        private EncryptValue<byte> _starLevel;

		public ulong playerCharId;
		public ESoldierType eSoldierType;

        public HeroInfo heroInfo;
        public MonsterData monsterData;
        public uint xmlId;
		public string soldierAvatarAtlas;
		public string soldierAvatarSprite;
		public ECountry eCountry;
		public EGender gender;
		public EHeroType eHeroType;
        public string soldierModel;
        public string weaponModel;
		public string soldierName;
		public uint[] startSkillIdArr;
        public uint[] normalSkillIdArr;
        public uint[] specialSkillIdArr;
        public uint normalSkillId;
        public uint daZhaoId;
        public float moveSpeed;

        /// <summary>
        /// 伤害和减伤公式取值索引
        /// </summary>
        public int formulaIndex;
        /// <summary>
        /// 是不是敌人，true:敌人 false:我方
        /// </summary>
        public bool isEnemy;

		// 通用音频组件
		public string soundEx;
        public string soundBattleReady;
        public string soundBattleWin;
        public string soundAtk;
        public string soundHurt;
        public string soundDeath;

        public bool outLine;
        public float modelSize;
        public float footHalo;

        public float baseAtkInterval;

		/// <summary>
		/// PVE攻防系数 NaN说明前端没有配置系数，后面需要根据ServerAtkParamArg进行反推计算系数
		/// </summary>
		public float pveAtkParam = float.NaN;
		public float pveDefParam = float.NaN;

		/// <summary>
		/// PVP攻防系数 NaN说明前端没有配置系数，后面需要根据ServerAtkParamArg进行反推计算系数
		/// </summary>
		public float pvpAtkParam = float.NaN;
		public float pvpDefParam = float.NaN;
        
        /// <summary>
        /// 命星等属性数值
        /// </summary>
        public PropertyData fatePDValue;

        /// <summary>
        /// 命星等属性百分比
        /// </summary>
        public PropertyData fatePDPercent;

		/// <summary>
		/// 其他属性数值,包括官职、公会技能、神器、奇兵等
		/// </summary>
		public PropertyData elsePDValue;

		/// <summary>
		/// 其他属性百分比，包括官职、公会技能、神器、奇兵等
		/// </summary>
		public PropertyData elsePDPercent;

		/// <summary>
		/// 战斗中的属性
		/// </summary>
		public PropertyData propertyData;

		/// <summary>
		/// 技能等级字典 Key:技能ID Value:技能Level
		/// </summary>
		private Dictionary<uint, EncryptValue<ushort>> _skillLvDic = new Dictionary<uint, EncryptValue<ushort>>();

		/// <summary>
		/// 只有战斗相关模块才能用的构造函数
		/// </summary>
		/// <param name="heroInfo"></param>
		public BattleSoldierInfo(HeroInfo heroInfo, PropertyData fatePDValue, PropertyData fatePDPercent,
			PropertyData elsePDValue, PropertyData elsePDPercent, int formulaIndex, bool isEnemy)
		{
			// Move speed comes from global game data, so every soldier starts with the same value
			// whatever its source record.
			moveSpeed = GameData.GetGameData().battleSoldierMoveSpeed;
			List<SkillInfo> skillInfoList = heroInfo.GetSkillInfoList();
			// Each of the hero's skills is keyed by skill id with its current level;
			// Dictionary.Add throws if the list holds the same id twice.
			for (int i = 0, cnt = skillInfoList.Count; i < cnt; i++)
			{
				SkillInfo skillInfo = skillInfoList[i];
				_skillLvDic.Add(skillInfo.data.id, new EncryptValue<ushort>(skillInfo.level));
			}

			eSoldierType = ESoldierType.Hero;
			this.heroInfo = heroInfo;
			xmlId = heroInfo.data.id;
			level = heroInfo.level;
			// These overwrite the NaN defaults with the hero's configured coefficients; whether
			// NaN survives depends on the hero data.
			pveAtkParam = heroInfo.data.pveAtkParam;
			pveDefParam = heroInfo.data.pveDefParam;
			pvpAtkParam = heroInfo.data.pvpAtkParam;
			pvpDefParam = heroInfo.data.pvpDefParam;
			strengthenLevel = heroInfo.StrengthenLevel;
			starLevel = heroInfo.StarLevel;
            // The model is resolved through HeroUtil with the fashion flag, so an activated
            // fashion can change the model and weapon used in battle.
            soldierModel = HeroUtil.GetHeroModel(heroInfo.data.model, heroInfo.isActivateFashion);
            weaponModel = heroInfo.GetWeaponModel(heroInfo.isActivateFashion);
			soldierName = heroInfo.FullName;
			soldierAvatarAtlas = heroInfo.data.iconAtlas100;
			soldierAvatarSprite = heroInfo.spriteName;
			eCountry = heroInfo.data.eCountry;
			gender = heroInfo.data.gender;
			eHeroType = heroInfo.data.heroType;

            startSkillIdArr = heroInfo.data.startSkillIdArr;
            normalSkillIdArr = heroInfo.data.normalSkillIdArr;
            specialSkillIdArr = heroInfo.data.specialSkillIdArr;
            normalSkillId = heroInfo.data.normalSkillId;
            daZhaoId = heroInfo.data.daZhaoId;

            soundEx = heroInfo.data.soundEx;
            soundBattleReady = heroInfo.data.soundBattleReady;
            soundBattleWin = heroInfo.data.soundBattleWin;
            soundAtk = heroInfo.data.soundAtk;
            soundHurt = heroInfo.data.soundHurt;
            soundDeath = heroInfo.data.soundDeath;
            // Heroes always get no outline, unit model size and no foot halo; only the monster
            // constructor reads these from data.
            outLine = false;
            modelSize = 1f;
            footHalo = 0;
            this.formulaIndex = formulaIndex;
			this.isEnemy = isEnemy;
			baseAtkInterval = heroInfo.data.baseAtkInterval;
            
			this.fatePDValue = fatePDValue;
			this.fatePDPercent = fatePDPercent;
			this.elsePDValue = elsePDValue;
			this.elsePDPercent = elsePDPercent;
			// Fate and other bonuses are merged with PropertyData's + operator, keeping flat
			// values and percentages in separate totals before the hero's final battle properties
			// are computed.
			PropertyData addValue = this.fatePDValue + this.elsePDValue;
			PropertyData addPercent = this.fatePDPercent + this.elsePDPercent;

			// isEnemy is passed on, so the same hero can get different battle properties depending
			// on its side.
			propertyData = BattleUtil.BCalPropertyData(heroInfo, addValue, addPercent, isEnemy);
		}

		/// <summary>
		/// 只有战斗相关模块才能用的构造函数
		/// </summary>
		/// <param name="monsterData"></param>
		public BattleSoldierInfo(MonsterData monsterData, PropertyData elsePDValue, PropertyData elsePDPercent,
			int formulaIndex, bool isEnemy)
		{
			moveSpeed = GameData.GetGameData().battleSoldierMoveSpeed;
			// skillIdArr and skillLevelArr are read as parallel arrays by the same index, and id 0
			// marks an empty slot. For example, ids {101, 0, 205} with levels {3, 0, 1} give
			// {101:3, 205:1}.
			for (int i = 0, cnt = monsterData.skillIdArr.Length; i < cnt; i++)
			{
				uint skillId = monsterData.skillIdArr[i];
				if (skillId == 0)
				{
					continue;
				}
				_skillLvDic.Add(monsterData.skillIdArr[i], new EncryptValue<ushort>(monsterData.skillLevelArr[i]));
			}

			eSoldierType = ESoldierType.Monster;
			this.monsterData = monsterData;
			xmlId = monsterData.id;
			level = monsterData.monsterLv;
			// Monsters get strengthen level 0 and a fixed star level of 4 rather than values from
			// their data.
			strengthenLevel = 0;
			starLevel = 4;
			soldierModel = monsterData.model;
            weaponModel = monsterData.weaponModel;
			soldierName = monsterData.monsterNameWithColor;
			soldierAvatarAtlas = string.Empty;
			soldierAvatarSprite = string.Empty;
			eCountry = monsterData.eCountry;
			gender = monsterData.gender;
			eHeroType = monsterData.heroType;
            // Only soundEx is copied for monsters; the ready, win, attack, hurt and death sounds
            // stay null.
            soundEx = monsterData.soundEx;
            outLine = monsterData.outLine;
            modelSize = monsterData.modelSize;
            footHalo = monsterData.footHalo;
			startSkillIdArr = monsterData.startSkillIdArr;
            normalSkillIdArr = monsterData.normalSkillIdArr;
            specialSkillIdArr = monsterData.specialSkillIdArr;
			normalSkillId = monsterData.normalSkillId;
			daZhaoId = monsterData.daZhaoId;
			// The pve/pvp coefficients are never assigned here, so monsters keep the NaN defaults;
			// the fate property fields also stay null.
			this.formulaIndex = formulaIndex;
			this.isEnemy = isEnemy;
			baseAtkInterval = monsterData.baseAtkInterval;

			this.elsePDValue = elsePDValue;
			this.elsePDPercent = elsePDPercent;

			// The monster overload takes only the other bonuses and no isEnemy flag.
			propertyData = BattleUtil.BCalPropertyData(monsterData, elsePDValue, elsePDPercent);
		}


		public List<uint> SkillIdList
		{
			// Returns a fresh copy of the keys on each call, so callers may change the list
			// without touching the level dictionary.
			get { return new List<uint>(_skillLvDic.Keys); }
		}

		public List<SkillData> GetSkillDataListByESkillType(ESkillType eSkillType)
		{
			List<SkillData> skillDataList = new List<SkillData>();
			List<uint> skillIdList = SkillIdList;
			for (int i = 0, cnt = skillIdList.Count; i < cnt; i++)
			{
				// Every owned skill id is resolved to its SkillData and kept only if its type
				// matches; the result follows the dictionary's key order.
				SkillData skillData = SkillData.GetSkillData(skillIdList[i]);
				if (skillData.eSkillType == eSkillType)
				{
					skillDataList.Add(skillData);
				}
			}

			return skillDataList;
		}

		public ushort GetLevelBySkillId(uint skillId)
		{
			// An id the soldier does not own reports level 0 instead of throwing.
			if (_skillLvDic.ContainsKey(skillId))
			{
				return _skillLvDic[skillId].Value;
			}

			return 0;
		}


        /***************************
        *          战斗相关
        ***************************/


        /// <summary>
        /// 当前血量百分比（范围0-1）
        /// </summary>
        public float HpPercent
        {
            // A zero hpMax returns 0 instead of dividing; otherwise Hp 250 with hpMax 1000 gives
            // 0.25.
            get { return propertyData.hpMax == 0 ? 0 : (Hp / propertyData.hpMax); }
        }

        /// <summary>
        /// 当前血量
        /// </summary>
        public float Hp
        {
            get
            {
                return _hp.Value;
            }
            set
            {
                // Clamps into [0, hpMax]: with hpMax 1000, setting 1200 stores 1000 and setting
                // -50 stores 0.
                _hp.Value = value < 0 ? 0 : value > propertyData.hpMax ? (float)propertyData.hpMax : value;
            }
        }

        /// <summary>
        /// 当前战魂
        /// </summary>
        public float Anger
        {
            get
            {
                return _anger.Value;
            }
            set
            {
                // Anger is clamped into [0, angerMax], and the cap is read from global game data
                // on each write.
                _anger.Value = value < 0 ? 0 : value > GameData.GetGameData().angerMax ? GameData.GetGameData().angerMax : value;
            }
        }

        /// <summary>
        /// 当前血量
        /// </summary>
        private EncryptValue<float> _hp = new EncryptValue<float>(0);

        /// <summary>
        /// 当前战魂
        /// </summary>
        private EncryptValue<float> _anger = new EncryptValue<float>(0);

        /// <summary>
        /// 动态最大血量。战斗中只会改变hp，不会改变hpMax，但某些怪物最大血量会变化，因此需要动态计算。
        /// </summary>
        private EncryptValue<float> _dynamicHpMax = new EncryptValue<float>(-1);

        /// <summary>
        /// 动态最大血量。战斗中只会改变hp，不会改变hpMax，但某些怪物最大血量会变化，因此需要动态计算。
        /// </summary>
        public float DynamicHpMax
        {
            get
            {
                return _dynamicHpMax.Value;
            }
            set
            {
                _dynamicHpMax.Value = value;
                // Only a positive value is pushed into propertyData.hpMax; 0 or a negative value
                // is stored but leaves hpMax unchanged. Current Hp is not re-clamped here, so it
                // can stay above a lowered hpMax until the next Hp write.
                if (_dynamicHpMax.Value > 0)
                {
                    propertyData.hpMax = _dynamicHpMax.Value;
                }
            }
        }

    }
}
