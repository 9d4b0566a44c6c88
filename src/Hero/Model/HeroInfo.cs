/*
 * Holds one hero's client-side state: the template looked up by id, the level, star, strengthen,
 * huashen and wing values, the display names, the equipment lists, the master goal data, the suit
 * info, the skills and the property data. Each constructor fills this from a different source:
 * server hero info, battle hero, crusade hero or team-battle player. Most constructors then derive
 * master data, suit info and skills from the equipment and the template. Master levels are worked
 * out in two steps. SetMasterData stores goal data per goal type, and later ReSetMasterLevel or
 * UpdateMasterLevel copies each goal's level into the int fields.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenlavio.Equip.Model;
using GameBase;
using Zenlavio.Game;
using Zenlavio.EquipNew;

using Zenlavio.EquipNew.Model;
using Zenlavio.Game.Model;
using Zenlavio.Crusade.Model;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Protocol;
using Zenlavio.Battle;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model
{
    /// <summary>
    /// Mutable hero model. Several setters clamp against template limits, so `data` must be loaded
    /// before they run.
    /// </summary>
    public class HeroInfo
    {
        #region 属性
        //职业大师强化数据
        private EquipNewGoalData _equipMasterStrengData;
        //职业大师为锻造数据
        private EquipNewGoalData _equipMasterRefineData;
        //符文大师强化数据
        private EquipNewGoalData _gemMasterStrengData;
        //符文大师锻造数据
        private EquipNewGoalData _gemMasterRefineData;

        //职业大师强化等级
        private int _equipMasterStrengLevel;
        //职业大师为锻造等级
        private int _equipMasterRefineLevel;
        //符文大师强化等级
        private int _gemMasterStrengLevel;
        //符文大师锻造等级
        private int _gemMasterRefineLevel;

        //装备衣橱数据
        private List<EquipNewInfo> _equipNewList;

        //英雄套装信息
        private Dictionary<uint, uint> _activateSuitIdDic;

        //内在属性
        private PropertyData _heroPD = new PropertyData();

        //是否激活时装
        public bool isActivateFashion = false;

        /// <summary>
        /// Template row for the hero id. Most getters and clamped setters dereference it, so they
        /// throw NullReferenceException when the lookup failed or the crusade constructor returned
        /// early.
        /// </summary>
        public HeroData data;

        public List<GameResData> recycleResList = new List<GameResData>();
        /// <summary>
        /// Set to the template id by most constructors, to the crusade hero guid in the crusade
        /// constructor and to the photo id in the team-battle one. EquipNewProxy keys its hero
        /// equipment by this value.
        /// </summary>
        public ulong guid;

        public ushort level = 1;

        public uint exp = 0;

        private uint wingLv;

        private uint wingRate;

        [DoNotToLua]
        public uint WingLv
        {
            get
            {
                return wingLv;
            }
            set
            {
				// Clamps to the number of wing ids in the template. For example, with 3 ids a
				// value of 5 stores 3. Constructors that write `wingLv` directly skip this clamp.
				wingLv = (value <= data.wingsID.Count ? value : (uint)(data.wingsID.Count)) ;
            }
        }

        [DoNotToLua]
        public uint WingRate
        {
            get
            {
                return wingRate;
            }
            set
            {
                wingRate = value;
            }
        }

        public uint power;

        private byte starLevel = 0;

        private uint huaShenLevel = 0;

        private ushort strengthenLevel = 0;

        [DoNotToLua]
        public uint HuaShenLevel
        {
            get
            {
                return huaShenLevel;
            }
            set
            {
                // Caps at 15, so assigning 20 stores 15. The constructors write the field directly
                // and skip the cap; only Copy goes through this setter.
                huaShenLevel = (value <= 15) ? value : 15;
            }
        }

        private int sortingFateCount = 0;

        [DoNotToLua]
        public int SortingFateCount
        {
            get { return sortingFateCount; }
            set { sortingFateCount = value; }
        }

        public byte StarLevel
        {
            get { return starLevel; }
            set
            {
                // Clamps to the template's starMax, so `data` must be non-null before assignment.
                // The server-info, crusade and team-battle constructors use this setter, while the
                // battle constructor writes the field unclamped.
                starLevel = value <= this.data.starMax ? value : this.data.starMax;
            }
        }

        public ushort StrengthenLevel
        {
            get { return strengthenLevel; }
            set
            {
                // Clamps to the template's strengthenLevelMax in the same way as StarLevel.
                strengthenLevel = value <= data.strengthenLevelMax ? value : data.strengthenLevelMax;
            }
        }

        public string modifiedName;

        [DoNotToLua]
        public string RealName
        {
            get
            {
                // A non-empty custom name wins; otherwise the localized template name is looked up
                // by its words id.
                if (!string.IsNullOrEmpty(modifiedName))
                {
                    return modifiedName;
                }

                return GameBase.Language.Language.GetLanguageById(data.heroNameWordsId);
            }
        }

        [DoNotToLua]
        public string ColorName
        {
            get
            {
                // The colour comes from the star level and wraps the real name in BBCode.
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(this.starLevel), this.RealName);
            }
        }

        [DoNotToLua]
        public string FullName
        {
            get
            {
                string realName = this.RealName;
                // Only heroes other than the main hero get a strengthen-level prefix.
                if (this.data.id != GameUtil.GetMainHeroId())
                {
                    realName = realName.Insert(0, UIUtil.GetHeroPrefixByStrengthenLevel(this.StrengthenLevel));
                }
                // The suffix appears only above 0. For example, level 3 gives "<prefix>Name +3"
                // before the colour wrap, and level 0 gives the bare name.
                realName += this.StrengthenLevel <= 0 ? string.Empty : " +" + this.StrengthenLevel.ToString();
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(this.starLevel), realName);
            }
        }

        [DoNotToLua]
        public string FullNameNextStrengthenLv
        {
            get
            {
                // The next level stops at the template maximum. With a max of 10, level 4 gives 5
                // and level 10 stays 10, so the text repeats the current level.
                uint nextStrengthenLv = this.StrengthenLevel != this.data.strengthenLevelMax ? this.StrengthenLevel + 1u : this.StrengthenLevel;
                string realName = this.RealName;
                if (this.data.id != GameUtil.GetMainHeroId())
                {
                    realName = realName.Insert(0, UIUtil.GetHeroPrefixByStrengthenLevel((int)nextStrengthenLv));
                }
                realName += nextStrengthenLv <= 0 ? string.Empty : " +" + nextStrengthenLv.ToString();
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(this.starLevel), realName);
            }
        }

        [DoNotToLua]
        public string FullNamePrevStrengthenLv
        {
            get
            {
                // The previous level stops at 0. Levels 0 and 1 both give 0, which drops the " +N"
                // suffix.
                uint prevStrengthenLv = this.StrengthenLevel != 0 ? this.StrengthenLevel - 1u : this.StrengthenLevel;
                string realName = this.RealName;
                if (this.data.id != GameUtil.GetMainHeroId())
                {
                    realName = realName.Insert(0, UIUtil.GetHeroPrefixByStrengthenLevel((int)prevStrengthenLv));
                }
                realName += prevStrengthenLv <= 0 ? string.Empty : " +" + prevStrengthenLv.ToString();
                return UIUtil.FormatBBCodeString(GameUtil.GetColorByHeroStar(this.starLevel), realName);
            }
        }

        [DoNotToLua]
        public string spriteName
        {
            get
            {
                if (data.id == GameUtil.GetMainHeroId())
                {
                    // Only the main hero's icon varies by star. Stars below 4 use the base icon,
                    // and star 5 gives iconName + "_5".
                    if (this.StarLevel < 4)
                    {
                        return this.data.iconName;
                    }
                    else
                    {
                        return this.data.iconName + "_" + this.StarLevel;
                    }
                }
                else
                {
                    return this.data.iconName;
                }
            }
        }

        /// <summary>
        ///身上装备信息
        /// </summary>
        public List<EquipInfo> equip;

        //技能
        private Dictionary<uint, SkillInfo> _skillDic = new Dictionary<uint, SkillInfo>();

        #endregion

		#region 构造函数

        public HeroInfo(uint id)
        {
            // A missing template is only logged; `data` stays null and later template reads fail.
            data = HeroData.GetHeroData(id);
            if (data == null)
                MDebug.LogError("HeroInfo id=" + id + " not exists");
        }

        /// <summary>
        /// Builds a lightweight hero. Only `equip` gets an empty list; new equipment, master data,
        /// suit info and skills are left unset.
        /// </summary>
        public HeroInfo(uint id, ushort level, ushort strengthenLevel)
        {
            data = HeroData.GetHeroData(id);
            this.guid = id;
            this.level = level;
            this.strengthenLevel = strengthenLevel;
            this.equip = new List<EquipInfo>();
        }

        /// <summary>
        /// Chaining to the id constructor loads `data` first, which the clamped StarLevel and
        /// StrengthenLevel setters below need.
        /// </summary>
        public HeroInfo(ClientHeroInfo chi) : this(chi.templateId)
        {
            this.equip = new List<EquipInfo>();
            this.guid = chi.templateId;

            this.level = (ushort)chi.level;
            this.exp = chi.exp;
            this.StarLevel = (byte)chi.evolutionLevel;
			this.StrengthenLevel = (ushort)chi.forceLevel;
            this.huaShenLevel = chi.deificationlevel;
            this.wingLv = chi.wingslevel;
            this.wingRate = chi.wingsrate;

            // Recycle resources are parsed from the server's source field, replacing the empty
            // default list.
            this.recycleResList = GameResUtil.ParseGameResDataList(chi.sources);

            for (int i = 0, list_max = chi.equip.Count; i < list_max; ++i)
            {
                equip.Add(new EquipInfo(chi.equip[i]));
            }

            // Each new-equipment entry is first registered with EquipNewProxy under this hero's
            // guid. The hero's list is then read back from the proxy's dictionary.
            for (int i = 0, list_max = chi.equipNew.Count; i < list_max; ++i)
            {
                EquipNewProxy.instance.InitHeroEquipNew(this.guid, chi.equipNew[i]);
            }

            // When the proxy has no entry for this guid, `_equipNewList` stays null and the suit
            // and skill steps receive a null list.
            if(EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(this.guid))
            {
                // SetEquipNewList also fills the four master goal slots, but the int master levels
                // stay 0 until ReSetMasterLevel or UpdateMasterLevel runs.
                SetEquipNewList(EquipNewProxy.instance.HeroNewEquipDic[this.guid]);
            }

            // Suit info and skills run after the equipment and level fields are set, because both
            // helpers read this hero.
            this.SetSuitInfo();
            this.SetHeroSkillInfo();

            if(chi.heroName != null)
            {
                // The custom name arrives as UTF-8 bytes and is decoded here.
                this.modifiedName = Encoding.UTF8.GetString(chi.heroName);
            }

            // Any non-zero fashion id counts as an activated fashion.
            isActivateFashion = chi.fashionId == 0 ? false : true;
        }

        /// <summary>
        /// Battle snapshot. Star and strengthen are written to their fields directly, so they are
        /// not clamped. Exp is fixed at 0, and the wing rate keeps its default.
        /// </summary>
        public HeroInfo(ClientBattleHero cbh) : this(cbh.templateId)
        {
            guid = cbh.templateId;

            level = (ushort)cbh.level;
            exp = 0;
            starLevel = (byte)cbh.evolutionLevel;
            strengthenLevel = (ushort)cbh.forceLevel;
            this.huaShenLevel = cbh.deificationlevel;
            this.wingLv = cbh.wingslevel;
            if(cbh.heroName != null)
            {
                this.modifiedName = Encoding.UTF8.GetString(cbh.heroName);
            }
            
            this.equip = new List<EquipInfo>();
            for (int i = 0, list_max = cbh.equip.Count; i < list_max; ++i)
            {
                equip.Add(new EquipInfo(cbh.equip[i]));
            }

            this.isActivateFashion = cbh.isFashion == 0 ? false : true;

            // Unlike the server-info constructor, new equipment is built straight from the packet
            // and not taken from EquipNewProxy.
            _equipNewList = new List<EquipNewInfo>();
            for (int i = 0, list_max = cbh.equipNew.Count; i < list_max; ++i)
            {

                EquipNewInfo equipInfo = new EquipNewInfo(cbh.equipNew[i]);
                _equipNewList.Add(equipInfo);
            }

            // The master goal data, then the suit info, then the skills are derived from the list
            // built above.
            this.SetEquipNewList(_equipNewList);
            this.SetSuitInfo();

            this.SetHeroSkillInfo();      
        }

        /// <summary>
        /// Crusade copy without chaining, so `data` is looked up here. A guid of 0 returns at once,
        /// leaving `data`, `equip` and the skills empty.
        /// </summary>
        public HeroInfo(CrusadeHeroInfo cHero)
        {
            this.guid = cHero.heroGuid;
            if (cHero.heroGuid == 0) { return; }
            this.data = HeroData.GetHeroData(cHero.Data.id);
            this.level = (ushort)cHero.Level;
            this.exp = 0;
            this.StarLevel = (byte)cHero.StarLevel;
            this.StrengthenLevel = (ushort)cHero.StrengLevel;
            this.huaShenLevel = cHero.HuaShenLevel;
            this.equip = new List<EquipInfo>();
            // `equip` and the new-equipment list are the crusade hero's own list objects, so
            // changes through either side show in both. Master data and suit info are not computed
            // by this constructor.
            this.equip = cHero.EquipList;
            this._equipNewList = cHero.EquipNewList;
            this.modifiedName = cHero.heroName;
            // Skills are unlocked from the fields just set, and fashion is always treated as
            // inactive for crusade heroes.
            this.SetHeroSkillInfo();

            isActivateFashion = false;
        }
        //竞技场信息
        public HeroInfo(TeamBattlePlayerInfo tbpi) : this(tbpi.crti.photo)
        {
            this.equip = new List<EquipInfo>();
            this.guid = tbpi.crti.photo;
            this.level = 1;
            this.exp = 1;
            this.StarLevel = (byte)tbpi.crthi.evolutionLevel;
            this.StrengthenLevel = (ushort)tbpi.crthi.forceLevel;
            // An empty new-equipment list means the suit info below is computed from no equipment
            // and no master data is set.
            this._equipNewList = new List<EquipNewInfo>();
            this.SetSuitInfo();
            this.SetHeroSkillInfo();
            if(tbpi.crti.charName != null)
            {
                this.modifiedName = Encoding.UTF8.GetString(tbpi.crti.charName);
            }

            // A non-zero isFashion flag marks the fashion as active.
            this.isActivateFashion = tbpi.crthi.isFashion == 0 ? false : true;
        }

        /// <summary>
        /// 设置英雄的技能列表信息
        /// </summary>
        public void SetHeroSkillInfo()
        {
            // The unlocked skill ids come from HeroUtil for this hero's current state. Rerunning
            // it resets each listed skill that already exists to level 1, and skills not in the
            // list are kept.
            var skillIds = HeroUtil.GetAllUnLockSkill(this);
            for (int i = 0, list_max = skillIds.Count; i < list_max; ++i)
            {
                //技能等级默认为 1
                this.SetSkillInfo(skillIds[i], 1);
            }
        }

        #endregion

        #region Master
        [DoNotToLua]
        public int EquipMasterStrengLevel
        {
            get
            {
                return _equipMasterStrengLevel;
            }
        }

        [DoNotToLua]
        public int EquipMasterRefineLevel
        {
            get
            {
                return _equipMasterRefineLevel;
            }
        }

        [DoNotToLua]
        public int GemMasterStrengLevel
        {
            get
            {
                return _gemMasterStrengLevel;
            }
        }

        [DoNotToLua]
        public int GemMasterRefineLevel
        {
            get
            {
                return _gemMasterRefineLevel;
            }
        }

        /// <summary>
        /// 获取当前大师的锻造/强化等级
        /// </summary>
        /// <param name="goalType"></param>
        /// <returns></returns>
        [DoNotToLua]
        public uint GetCurrMasterLevel(EEquipNewGoalType goalType)
        {
            // Reads the stored goal data rather than the int level fields, so it reflects the
            // latest SetMasterData even before the levels are refreshed. It returns 0 when the
            // slot is empty or the goal type is Null.
            uint masterLevel = 0;

            EquipNewGoalData goalData = new EquipNewGoalData();
            goalData = this.GetMasterData(goalType);

            if(goalData != null)
            {
                masterLevel = goalData.goalLevel;
            }

            return masterLevel;
        }

        /// <summary>
        /// 获取英雄对应锻造/强化大师数据
        /// </summary>
        /// <param name="goalType"></param>
        public void SetMasterData(EEquipNewGoalType goalType)
        {
            //获取英雄装备的部位强化等级中最小的
            uint currMinLevel = EquipNewUtil.GetCurrEquipMinLevel(goalType, _equipNewList);

            //检测是否开启职业/符文大师
            bool equipMasterIsOpen = false, gemMasterIsOpen = false;
            // The minimum equipment level for this goal type and the open state of both masters
            // are computed before the switch, even when the goal type is Null.
            EquipNewUtil.CheckEquipMastersIsOpen(_equipNewList, out equipMasterIsOpen, out gemMasterIsOpen);

            // Equip goal types depend on the equipment master and Treasure types on the gem
            // master. If the master is closed, that slot is cleared to null and the method
            // returns; otherwise the slot gets the goal data matching the minimum equipment level.
            switch (goalType)
            {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:

                    //职业大师未开启，则不获取职业大师强化数据
                    if (!equipMasterIsOpen)
                    {
                        _equipMasterStrengData = null;
                        return;
                    }

                    _equipMasterStrengData = EquipNewUtil.GetEquipNewGoalData(currMinLevel, goalType);

                    break;

                case EEquipNewGoalType.EquipRefine:

                    //职业大师未开启，则不获取职业大师锻造数据
                    if (!equipMasterIsOpen)
                    {
                        _equipMasterRefineData = null;
                        return;
                    }

                    _equipMasterRefineData = EquipNewUtil.GetEquipNewGoalData(currMinLevel, goalType);
                    break;

                case EEquipNewGoalType.TreasureStrengthen:

                    //符文大师未开启，则不获取符文大师强化数据
                    if (!gemMasterIsOpen)
                    {
                        _gemMasterStrengData = null;
                        return;
                    }
                    _gemMasterStrengData = EquipNewUtil.GetEquipNewGoalData(currMinLevel, goalType);
                    break;

                case EEquipNewGoalType.TreasureRefine:
                    //符文大师未开启，则不获取符文大师锻造数据
                    if (!gemMasterIsOpen)
                    {
                        _gemMasterRefineData = null;
                        return;
                    }
                    _gemMasterRefineData = EquipNewUtil.GetEquipNewGoalData(currMinLevel, goalType);
                    break;
            }
        }
        [DoNotToLua]
        public EquipNewGoalData GetMasterData(EEquipNewGoalType goalType)
        {
            // Returns the stored slot for the goal type. Null or any unlisted type gives null.
            switch (goalType)
            {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:
                    return _equipMasterStrengData;
                case EEquipNewGoalType.EquipRefine:
                    return _equipMasterRefineData;
                case EEquipNewGoalType.TreasureStrengthen:
                    return _gemMasterStrengData;
                case EEquipNewGoalType.TreasureRefine:
                    return _gemMasterRefineData;
            }
            return null;
        }

        /// <summary>
        /// 重置大师等级
        /// </summary>
        public void ReSetMasterLevel()
        {
            // All four levels are zeroed first, so a slot that is now null ends at 0 instead of
            // keeping an old value. Each uint goalLevel is then cast to int.
            this._equipMasterStrengLevel = 0;
            this._equipMasterRefineLevel = 0;
            this._gemMasterStrengLevel = 0;
            this._gemMasterRefineLevel = 0;

            if (_equipMasterStrengData != null)
            {
                this._equipMasterStrengLevel = (int)_equipMasterStrengData.goalLevel;
            }
            if (_equipMasterRefineData != null)
            {
                this._equipMasterRefineLevel = (int)_equipMasterRefineData.goalLevel;
            }
            if (_gemMasterStrengData != null)
            {
                this._gemMasterStrengLevel = (int)_gemMasterStrengData.goalLevel;
            }
            if (_gemMasterRefineData != null)
            {
                this._gemMasterRefineLevel = (int)_gemMasterRefineData.goalLevel;
            }
        }

        /// <summary>
        /// 刷新大师等级
        /// </summary>
        /// <param name="goalType"></param>
        [DoNotToLua]
        public void UpdateMasterLevel(EEquipNewGoalType goalType)
        {
            // Refreshes one master level from its slot, using 0 when the slot is null. The other
            // three levels are untouched.
            switch (goalType)
            {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:
                    if (this._equipMasterStrengData != null)
                    {
                        this._equipMasterStrengLevel = (int)_equipMasterStrengData.goalLevel;
                    }
                    else
                    {
                        this._equipMasterStrengLevel = 0;
                    }
                    break;
                case EEquipNewGoalType.EquipRefine:
                    if (this._equipMasterRefineData != null)
                    {
                        this._equipMasterRefineLevel = (int)_equipMasterRefineData.goalLevel;
                    }
                    else
                    {
                        this._equipMasterRefineLevel = 0;
                    }
                    break;
                case EEquipNewGoalType.TreasureStrengthen:
                    if (this._gemMasterStrengData != null)
                    {
                        this._gemMasterStrengLevel = (int)_gemMasterStrengData.goalLevel;
                    }
                    else
                    {
                        this._gemMasterStrengLevel = 0;
                    }
                    break;
                case EEquipNewGoalType.TreasureRefine:
                    if (this._gemMasterRefineData != null)
                    {
                        this._gemMasterRefineLevel = (int)_gemMasterRefineData.goalLevel;
                    }
                    else
                    {
                        this._gemMasterRefineLevel = 0;
                    }
                    break;
            }
        }
        #endregion

        #region 装备信息

        /// <summary>
        /// Assigning here only swaps the list. Master data and suit info are not recomputed;
        /// SetEquipNewList recomputes master data.
        /// </summary>
        [DoNotToLua]
        public List<EquipNewInfo> EquipNewList
        {
            get
            {
                return _equipNewList;
            }
            set
            {
                _equipNewList = value;
            }
        }

        /// <summary>
        /// Swaps the new-equipment list without recomputing master data or suit info.
        /// </summary>
        public void SetOtherEqiupNew(List<EquipNewInfo> equips)
        {
            _equipNewList = equips;
        }

        public void SetEquipNewList(List<EquipNewInfo> equips)
        {
            _equipNewList = equips;
            // Recomputes all four master goal slots but not the int levels, which need
            // ReSetMasterLevel or UpdateMasterLevel.
            this.SetMasterInfo();
        }

        public void SetMasterInfo()
        {
            // Each goal type is computed independently from the same list, so the order of the
            // four calls does not change the results.
            this.SetMasterData(EEquipNewGoalType.EquipRefine);
            this.SetMasterData(EEquipNewGoalType.EquipStrengthen);
            this.SetMasterData(EEquipNewGoalType.TreasureRefine);
            this.SetMasterData(EEquipNewGoalType.TreasureStrengthen);
        }
        #endregion

        #region 套装信息
        [DoNotToLua]
        public Dictionary<uint, uint> ActivateSuitIdDic
        {
            get
            {
                return _activateSuitIdDic;
            }
        }

        public void SetSuitInfo()
        {
            // Derived from the current new-equipment list, so it must be rerun after that list
            // changes.
            this._activateSuitIdDic = HeroUtil.GetHeroSuitInfo(this.EquipNewList);
        }
        #endregion

        #region 内在属性
        [DoNotToLua]
        public PropertyData HeroPD
        {
            get
            {
                return _heroPD;
            }
        }

        public void SetProperData()
        {
            // Replaces the default empty PropertyData with values BattleUtil computes for this
            // hero under the maze sortie type. It reads this hero's state, so it should run after
            // the other fields are set.
            this._heroPD = BattleUtil.GetHeroPropertyData(this, ESortieHeroType.maze);
        }
        #endregion

        #region 技能

        /// <summary>
        /// 设置技能信息
        /// </summary>
        public void SetSkillInfo(uint skillId, ushort skillLevel)
        {
            SkillInfo skillInfo;
            // An existing skill's level is changed in place. Copy shares SkillInfo objects, so
            // this change can be seen by copies as well.
            bool isExitSkill = this._skillDic.TryGetValue(skillId, out skillInfo);

            if (isExitSkill)
            {
                skillInfo.level = skillLevel;
            }
            else
            {
                skillInfo = new SkillInfo(skillId, skillLevel);
                // A new skill id gets a fresh SkillInfo at the given level.
                this._skillDic[skillId] = skillInfo;
            }
        }
        #endregion

        #region 镶缀
        public bool isFull()
        {
            // The hero counts as full once its strengthen level reaches the template maximum.
            if (strengthenLevel < data.strengthenLevelMax)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 其他
        /// <summary>
        /// 所有的技能列表信息
        /// </summary>
        /// <returns></returns>
        public List<SkillInfo> GetSkillInfoList()
        {
            // Builds a new list each call, so callers can reorder it without touching the
            // dictionary, but the entries are the stored objects.
            return new List<SkillInfo>(this._skillDic.Values);
        }

        //通过id找到skillInfo
        public SkillInfo GetSkillInfoById(uint skillId)
        {
            SkillInfo info;
            // An unknown id leaves `info` at its default value and returns that.
            _skillDic.TryGetValue(skillId, out info);
            return info;
        }

        public string GetWeaponModel(bool isSenior)
        {
            // The senior flag picks weapon model B; otherwise model A.
            if (isSenior)
            {
                return data.weaponModel_B;
            }
            else
            {
                return data.weaponModel_A;
            }
        }

        /// <summary>
        /// Shallow copy: equip, the new-equipment list and the SkillInfo objects are shared with
        /// the source. The stored property data is not copied but recomputed.
        /// </summary>
        public HeroInfo Copy()
        {
            // Building through the id constructor loads `data` first, so the clamped setters below
            // work. The wing and huashen values are clamped again on the way in.
            HeroInfo hero = new HeroInfo(this.data.id);

            hero.equip = this.equip;
            hero.guid = this.guid;
            hero.exp = this.exp;
            hero.StarLevel = this.StarLevel;
            hero.StrengthenLevel = this.StrengthenLevel;
            hero._equipNewList = this.EquipNewList;
            hero.level = this.level;
            hero.isActivateFashion = this.isActivateFashion;
            hero.HuaShenLevel = this.HuaShenLevel;
            hero.WingLv = this.WingLv;
            hero.WingRate = this.WingRate;
            hero.modifiedName = this.modifiedName;

            // The skill dictionary itself is new, but its SkillInfo values are the source's
            // objects.
            foreach(var value in this._skillDic)
            {
                hero._skillDic.Add(value.Key, value.Value);
            }

            // The order matters. Master slots are filled from the shared equipment list, then the
            // int levels are copied from them, then the suit info is built. Property data comes
            // last because it reads the finished hero.
            hero.SetMasterInfo();
            hero.ReSetMasterLevel();
            hero.SetSuitInfo();
            hero.SetProperData();

            return hero;
        }

        public static HeroInfo GetMockInitHeroInfo(uint heroID)
        {
            // Test hero with empty equipment lists, an empty skill dictionary and level 0. Master
            // data and suit info are left unset.
            HeroInfo hero = new HeroInfo(heroID);
            hero.equip = new List<EquipInfo>();
            hero.guid = heroID;
            hero.exp = 0;
            hero.StrengthenLevel = 0;

            hero._equipNewList = new List<EquipNewInfo>();

            hero.level = 0;
            hero._skillDic = new Dictionary<uint, SkillInfo>();
            // Property data is taken directly from the template instead of being computed by
            // BattleUtil.
            hero._heroPD = hero.data.propertyData;

            return hero;
        }
        #endregion

    }
}
