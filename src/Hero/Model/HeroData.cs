/*
 * Describes one hero row from "config/hero", cached in a static dictionary keyed by HeroID that is
 * built on the first lookup and dropped by Clear. Most list columns arrive as strings, and
 * properties that are write-only or return an empty string parse them into arrays as the loader
 * assigns them, so the arrays carry the data. Per-star lookups turn those arrays into growth
 * multipliers, strengthen IDs and upgrade costs, returning 1.0 or UInt32.MaxValue when a level is
 * out of range. The routine setters turn index lists into skill IDs through skillIdArr, so they
 * rely on the SkillID column being assigned first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model {
    public class HeroData {
        //key:heroID
        static Dictionary<UInt32, HeroData> _heroDataDic;

        #region base data
        [CSVElement("HeroID")]
        public UInt32 id;

        [CSVElement("NameUIWordsID")]
        public UInt32 heroNameWordsId;

        [CSVElement("DesUIWordsID")]
        public UInt32 heroDescWordsId;

        [CSVElement("DesLoadingUIWordsID")]
        public UInt32 heroDescOnLoadingView;

        [CSVElement("JokeUIWordsID")]
        public UInt32 jokeDescWordsId;

        /// <summary>
        /// 二级界面头像精灵名
        /// </summary>
        [CSVElement("HeroIcon")]
        public string iconName;

        /// <summary>
        /// 小图标100的, 对应图集名称
        /// </summary>
        [CSVElement("CollectiveDrawings")]
        public string iconAtlas100;

        /// <summary>
        /// 小图标128的, 对应图集名称
        /// </summary>
        [CSVElement("CollectiveDrawings128")]
        public string iconAtlas128;

        /// <summary>
        /// 二级界面模型资源名
        /// </summary>
        [CSVElement("HeroMod")]
        public string model;

        [CSVElement("CountryPower")]
        public ECountry eCountry;

        /// <summary>
        /// 武将性别
        /// </summary>
        [CSVElement("HeroSex")]
        public EGender gender;

        /// <summary>
        /// 武将类型
        /// </summary>
        [CSVElement("HeroType")]
        public EHeroType heroType;

        [CSVElement("HeroStance")]
        public EHeroPos heroPos;

        /// <summary>
        /// AI类型, 1近身, 2远程
        /// </summary>
        [CSVElement("HeroAIType")]
        public EHeroAIType heroAIType;

        /// <summary>
        /// 武将查询排序用：同一武将类型下使用屏幕右下角筛选功能时的排序方式，0为按武将商店对比列表中的位置从左至右、从上到下排列，1为按【武将类型】对比商店界面的武将分布图中的位置进行排序，正向后逆向为从左侧中间开始顺时针进行排布
        /// </summary>
        [CSVElement("SequencingIndex")]
        public UInt16 sequencingIndex;

        [CSVElement("BaseStar")]
        public UInt32 baseStar;

        //武将大招显示的图标的名称、原画对应的底板、过场立绘
        [CSVElement("ComSkillIcon")]
        public string comSkillIcon;

        [CSVElement("ComSkillNameRes")]
        public string comSkillNameRes;

        [CSVElement("BackPlane")]
        public string backPlane;

        [CSVElement("GaineRes")]
        public string halfBody;
        #endregion

        #region property

        /// <summary>
        /// Each growth column holds one value per star as a percentage, which the Get...GrowByStar
        /// methods divide by 100.
        /// </summary>
        [CSVElement("StrGrowVal")]
        public string strengthGrowString {
            set {
                strengthGrowArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] strengthGrowArr;

        [CSVElement("IntGrowVal")]
        public string intelligenceGrowString {
            set {
                intelligenceGrowArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] intelligenceGrowArr;

        [CSVElement("ComGrowVal")]
        public string commandGrowString {
            set {
                commandGrowArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] commandGrowArr;

        /// <summary>
        /// Stars count from 1, so star 3 reads strengthGrowArr[2], and a stored 120 gives 1.2. Star
        /// 0 (the only value the unsigned &lt;= 0 test catches) or a star past the array's end
        /// gives the neutral multiplier 1.0.
        /// </summary>
        public float GetstrengthGrowByStar(UInt32 star) {
            if (star <= 0 || star > strengthGrowArr.Length) {
                return 1.0f;
            }
            return strengthGrowArr[star - 1] / 100.0f;
        }

        /// <summary>
        /// Same mapping as strength growth: star 1 reads the first entry, and an out-of-range star
        /// gives 1.0.
        /// </summary>
        public float GetIntelligenceGrowByStar(UInt32 star) {
            if (star <= 0 || star > intelligenceGrowArr.Length) {
                return 1.0f;
            }
            return intelligenceGrowArr[star - 1] / 100.0f;
        }

        /// <summary>
        /// Same rule again; with four entries, star 5 returns 1.0.
        /// </summary>
        public float GetCommandGrowByStar(UInt32 star) {
            if (star <= 0 || star > commandGrowArr.Length) {
                return 1.0f;
            }
            return commandGrowArr[star - 1] / 100.0f;
        }

        [CSVElement("PropertyDataValue")]
        public string propertyDataString {
            set {
                this.propertyData = PropertyData.PasePropertyDataFromString(value);
            }
        }
        public PropertyData propertyData;

        [CSVElement("GetMapID")]
        public string getMapIDString {
            set {
                getMapIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] getMapIDArr;

        #endregion

        #region equip
        /// <summary>
        /// Equipment IDs are listed in slot order, and GetEquipIdByType depends on that order.
        /// </summary>
        [CSVElement("Equip")]
        public string EquipIdString {
            set {
                EquipIdArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }

        public UInt32[] EquipIdArr;

        /// <summary>
        /// Each slot maps to a fixed position: weapon 0, helmet 1, clothing 2, book 3, horse 4,
        /// jewel 5. The jewel slot needs at least six entries in the array. Any other type returns
        /// 0.
        /// </summary>
        public UInt32 GetEquipIdByType(EEquipType eequipType) {
            switch (eequipType) {
                case EEquipType.Weapon:
                    return EquipIdArr[0];
                case EEquipType.Helmet:
                    return EquipIdArr[1];
                case EEquipType.Clothing:
                    return EquipIdArr[2];
                case EEquipType.Book:
                    return EquipIdArr[3];
                case EEquipType.Horse:
                    return EquipIdArr[4];
                case EEquipType.jewel:
                    return EquipIdArr[5];
                default:
                    return 0;
            }
        }
        #endregion

        #region skills

        [CSVElement("SkillID")]
        public string skillIdString {
            // The first ID becomes normalSkillId and the second becomes daZhaoId, so the value
            // needs at least two entries. The full array stays in skillIdArr as the table that the
            // routine columns index into.
            set {
                skillIdArr = CSVUtil.GetArrayByString(value);
                normalSkillId = skillIdArr[0];
                daZhaoId = skillIdArr[1];
            }
            get { return string.Empty; }
        }
        public UInt32[] skillIdArr;

        public UInt32 normalSkillId;
        public UInt32 daZhaoId;
        #endregion

        #region strengthen
        [CSVElement("AdvancedID")]
        public string advancedIDString {
            // strengthenLevelMax is the count of strengthen IDs, so four IDs allow levels 0
            // through 3 below. A null parse leaves the maximum unchanged.
            set {
                _strengthenIDArr = CSVUtil.GetArrayByString(value);
                if (_strengthenIDArr != null) {
                    strengthenLevelMax = (UInt16)_strengthenIDArr.Length;
                }
            }
            get { return string.Empty; }
        }

        UInt32[] _strengthenIDArr;

        public UInt16 strengthenLevelMax;

        /// <summary>
        /// Levels count from 0. With three IDs, level 2 returns the third and level 3 returns
        /// UInt32.MaxValue. With an empty array, Length - 1 is -1, so every level returns MaxValue.
        /// </summary>
        public UInt32 GetStrengthenIdByStrengthenLevel(UInt16 strengthenLevel) {
            if (strengthenLevel > _strengthenIDArr.Length - 1) {
                return UInt32.MaxValue;
            }
            return _strengthenIDArr[strengthenLevel];
        }

        [CSVElement("HeroSoulID")]
        public uint heroSoulID;

        [CSVElement("SoulMaterial")]
        public string soulMaterialString {
            set {

                // SYMBOL_FIRST separates one entry per star step. Within each entry, SYMBOL_SECOND
                // separates a soul count from a gold count, and both numbers go to the same index
                // of the two arrays.
                string[] starStrArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                int starArrLength = starStrArr.Length;
                _upgradeStarSoulNumArr = new UInt32[starArrLength];
                _upgradeStarGoldNumArr = new UInt32[starArrLength];
                for (int i = 0; i < starArrLength; i++) {
                    string[] soulArr = starStrArr[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                    _upgradeStarSoulNumArr[i] = UInt32.Parse(soulArr[0]);
                    _upgradeStarGoldNumArr[i] = UInt32.Parse(soulArr[1]);
                }
                // starMax is one more than the number of steps, so two entries allow stars up to
                // 3.
                starMax = (byte)(_upgradeStarGoldNumArr.Length + 1);
            }
            get { return string.Empty; }
        }

        UInt32[] _upgradeStarSoulNumArr;
        public byte starMax;
        UInt32[] _upgradeStarGoldNumArr;
        /// <summary>
        /// Star indexes the array from 0. An index equal to or past Length returns MaxValue.
        /// </summary>
        public UInt32 GetUpgradeStarSoulNumByStar(byte star) {
            if (star >= _upgradeStarSoulNumArr.Length) {
                return UInt32.MaxValue;
            }
            return _upgradeStarSoulNumArr[star];
        }

        /// <summary>
        /// Uses the same 0-based index as the soul cost; a star at or past Length returns MaxValue.
        /// </summary>
        public UInt32 GetUpgradeStarGoldNumByStar(byte star) {
            if (star >= _upgradeStarGoldNumArr.Length) {
                return UInt32.MaxValue;
            }
            return _upgradeStarGoldNumArr[star];
        }

        #endregion

        #region skill buff
        [CSVElement("FateID")]
        public string fateIDString {
            set {
                fateIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] fateIDArr;

        [CSVElement("CombosSkillID")]
        public string combosSkillIDString {
            set {
                combosSkillIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] combosSkillIDArr;

        #endregion

        #region battle
        [CSVElement("AttackCD")]
        public float baseAtkInterval;

        /// <summary>
        /// AdmissionRoutineID lists positions in skillIdArr, not skill IDs. With skillIdArr {1001,
        /// 1002, 1003} and indexes 0 and 2, startSkillIdArr becomes {1001, 1003}. A null parse
        /// returns early and keeps the previous array.
        /// </summary>
        [CSVElement("AdmissionRoutineID")]
        public string startSkillIndexArrString {
            set {
                UInt32[] indexArr = CSVUtil.GetArrayByString(value);
                if (indexArr == null) {
                    return;
                }
                int indexNum = indexArr.Length;

                startSkillIdArr = new UInt32[indexNum];
                for (int i = 0; i < indexNum; i++) {
                    startSkillIdArr[i] = skillIdArr[indexArr[i]];
                }

            }
            get { return string.Empty; }
        }
        public UInt32[] startSkillIdArr;

        /// <summary>
        /// An empty value leaves normalSkillIdArr as it was; the start and special setters do the
        /// same.
        /// </summary>
        [CSVElement("NormalRoutineID")]
        public string normalSkillIndexArrString {
            set {
                UInt32[] indexArr = CSVUtil.GetArrayByString(value);
                if (indexArr == null) {
                    return;
                }
                int indexNum = indexArr.Length;

                normalSkillIdArr = new UInt32[indexNum];
                // Every index must be below skillIdArr.Length.
                for (int i = 0; i < indexNum; i++) {
                    normalSkillIdArr[i] = skillIdArr[indexArr[i]];
                }

            }
            get { return string.Empty; }
        }
        public UInt32[] normalSkillIdArr;

        /// <summary>
        /// The special routine uses the same index-to-ID mapping as the start and normal routines.
        /// </summary>
        [CSVElement("SpecialRoutineID")]
        public string specialSkillIndexArrString {
            set {
                UInt32[] indexArr = CSVUtil.GetArrayByString(value);
                if (indexArr == null) {
                    return;
                }
                int indexNum = indexArr.Length;

                specialSkillIdArr = new UInt32[indexNum];
                for (int i = 0; i < indexNum; i++) {
                    specialSkillIdArr[i] = skillIdArr[indexArr[i]];
                }
            }
            get { return string.Empty; }
        }
        public UInt32[] specialSkillIdArr;

        [CSVElement("TriggerType")]
        public UInt32 triggerType;

        [CSVElement("TriggerValue")]
        public UInt32 triggerValue;

        /// <summary>
        /// The value is split on SYMBOL_FIRST, and the first two entries become weaponModel_A and
        /// weaponModel_B, so at least two are required.
        /// </summary>
        [CSVElement("EquipModel")]
        public string weaponModelString {
            set {
                string[] weaponModelArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                weaponModel_A = weaponModelArr[0];
                weaponModel_B = weaponModelArr[1];
            }
        }
        public string weaponModel_A;
        public string weaponModel_B;
        #endregion

        #region sound
        [CSVElement("show")]
        public string soundShow;

        [CSVElement("ex")]
        public string soundEx;

        [CSVElement("fight")]
        public string soundBattleReady;

        [CSVElement("win")]
        public string soundBattleWin;

        [CSVElement("attack")]
        public string soundAtk;

        [CSVElement("hurt")]
        public string soundHurt;

        [CSVElement("death")]
        public string soundDeath;

        #endregion

        [CSVElement("IsShowInTeam")]
        public bool isShowInTeam;
        [CSVElement("JobIcon")]
        public string jobIcon;

        [CSVElement("FashionID")]
        public uint fashionID;

        [CSVElement("JianglingID")]
        public UInt32 heroOrters;

        /// <summary>
        /// Parsed into fenjieRes by ParseGameResData, the same parser that AdvancedData uses for
        /// its cost.
        /// </summary>
        [CSVElement("FenjiResult")]
        public string fenjiResult {
            set {
                fenjieRes = CSVUtil.ParseGameResData(value);
            }
        }

        public GameResData[] fenjieRes;

        #region Param
        [CSVElement("PveDamageAdd")]
        public float pveAtkParam;

        [CSVElement("PveDamageReduce")]
        public float pveDefParam;

        [CSVElement("PvPDamageAdd")]
        public float pvpAtkParam;

        [CSVElement("PvPDamageReduce")]
        public float pvpDefParam;
        #endregion

        #region wing
        /// <summary>
        /// The parsed array is copied into a new List, so wingsID can be searched or changed as a
        /// list.
        /// </summary>
        [CSVElement("WingsID")]
        public string wingsIDString {
            set {
                wingsID = new List<uint>(CSVUtil.GetArrayByString(value));
            }
        }
        public List<UInt32> wingsID;
        #endregion

        //key:heroID
        public static Dictionary<UInt32, HeroData> GetHeroDataDic() {
            if (_heroDataDic == null) {
                _heroDataDic = CSVUtil.Parse<uint, HeroData>("config/hero", "HeroID");
            }
            return _heroDataDic;
        }

        public static HeroData GetHeroData(UInt32 heroId) {
            GetHeroDataDic();
            if (_heroDataDic.ContainsKey(heroId)) {
                return _heroDataDic[heroId];
            }
            return null;
        }

        /// <summary>
        /// Each call builds a fresh list from the cached values and sorts it with comp, so a caller
        /// may reorder or shrink the list without changing the dictionary.
        /// </summary>
        public static List<HeroData> GetHeroDataList(Comparison<HeroData> comp) {
            List<HeroData> heroListTmp = new List<HeroData>(GetHeroDataDic().Values);
            heroListTmp.Sort(comp);
            return heroListTmp;
        }

        /// <summary>
        /// Returns the soul cost of the first hero whose heroSoulID equals uiItemID, or 0 when none
        /// matches. Unlike GetUpgradeStarSoulNumByStar, iStarLv counts from 1 here, so iStarLv 1
        /// reads entry 0.
        /// </summary>
        public static UInt32 GetHeroSoulNeedCnt(UInt32 uiItemID, int iStarLv) {
            uint num = 0;
            GetHeroDataDic();
            foreach (var hero in _heroDataDic.Values) {
                if (hero.heroSoulID == uiItemID) {
                    num = hero._upgradeStarSoulNumArr[iStarLv - 1];
                    break;
                }
            }
            return num;
        }

        /// <summary>
        /// The colour comes from GameUtil.GetColorByHeroStar for baseStar and the text from the
        /// language table by heroNameWordsId; UIUtil.FormatBBCodeString joins the two.
        /// </summary>
        public string NameWithColor
        {
            get {
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar((UInt16)baseStar), GameBase.Language.Language.GetLanguageById(heroNameWordsId));
            }
        }

        public static void Clear() {
            _heroDataDic = null;
        }

        /// <summary>
        /// Prints only id and heroNameWordsId, with dots standing in for the remaining fields.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("HeroData[");
            sb.Append("id:");
            sb.Append(id);
            sb.Append(",heroNameWordsId:");
            sb.Append(heroNameWordsId);
            sb.Append("      ...]");
            return sb.ToString();
        }
    }
}
