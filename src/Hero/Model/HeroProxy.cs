/*
 * Keeps the client's owned heroes in memory, keyed by guid, and tells listeners when they change.
 * Server data comes in through InitHeroes, AddHero and UpdateHero. The Set methods each change one
 * field of a stored HeroInfo. Most setters first copy the old hero with Copy, then change it, then
 * recompute derived properties through SetHeroPropertyData, and only then call the matching
 * handler, so listeners get both the old snapshot and the updated object. Some changes also make
 * MapProxy rebuild activity map information. The component is a singleton reached through
 * instance, which Awake sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Map.Model;
using Zenlavio.Game.Model;
using Zenlavio.Platform.Sdk;

namespace Zenlavio.Hero.Model
{
	/// <summary>
	/// 英雄表现
	/// </summary>
	public sealed class HeroProxy : MonoBehaviour
	{
		/// <summary>
		/// 添加英雄时的Handle
		/// </summary>
        public delegate void AddHeroHandler(HeroInfo heroInfo);

		/// <summary>
		/// 初始化英雄时的Handle
		/// </summary>
        public delegate void InitedHeroHandler(List<HeroInfo> heroInfoList);

		/// <summary>
		/// 删除英雄时的Handle
		/// </summary>
        public delegate void RemoveHeroHandler(ulong guid);

		/// <summary>
		/// 设置经验时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldExp'>
		/// 就英雄经验
		/// </param>
		/// <param name='newExp'>
		/// 新英雄经验
		/// </param>
        public delegate void SetExpHandler(ulong guid, uint oldExp, uint newExp);

		/// <summary>
		/// 设置英雄时装时的Handler
		/// </summary>
		/// <param name='heroID'>
		/// 英雄Id
		/// </param>
		/// <param name='isActivate'>
		/// 激活状态
		/// </param>
        public delegate void SetFashionHandler(uint heroID, bool isActivate);

		/// <summary>
		/// 设置英雄属性时的handler
		/// </summary>
		/// <param name='heroID'>
		/// 英雄Id
		/// </param>
        public delegate void SetHeroPropertyHandler(ulong heroID);

		/// <summary>
		/// 设置英雄等级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldLevel'>
		/// 旧英雄等级
		/// </param>
		/// <param name='newLevel'>
		/// 新英雄等级
		/// </param>
		/// <param name='oldHeroInfo'>
		/// 旧英雄信息
		/// </param>
		public delegate void SetLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo);

		/// <summary>
		/// 设置技能等级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldSkillLevel'>
		/// 旧技能等级
		/// </param>
		/// <param name='newSkillLevel'>
		/// 新技能等级
		/// </param>
        public delegate void SetSkillLevelHandler(ulong guid, ushort oldSkillLevel, ushort newSkillLevel);

		/// <summary>
		/// 设置英雄星级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldStarLevel'>
		/// 旧英雄星级
		/// </param>
		/// <param name='newStarLevel'>
		/// 新英雄星级
		/// </param>
		/// <param name='oldHeroInfo'>
		/// 旧英雄信息
		/// </param>
        public delegate void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel, HeroInfo oldHeroInfo);

		/// <summary>
		/// 设置英雄强化等级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldStrengthenLevel'>
		/// 旧英雄强化等级
		/// </param>
		/// <param name='newStrengthenLevel'>
		/// 新英雄强化等级
		/// </param>
		/// <param name='oldHeroInfo'>
		/// 旧英雄信息
		/// </param>
        public delegate void SetStrengthenLevelHandler(ulong guid, ushort oldStrengthenLevel, ushort newStrengthenLevel, HeroInfo oldHeroInfo);

		/// <summary>
		/// 设置英雄翅膀等级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldLevel'>
		/// 旧英雄翅膀等级
		/// </param>
		/// <param name='newLevel'>
		/// 新英雄翅膀等级
		/// </param>
		/// <param name='oldHeroInfo'>
		/// 旧英雄信息
		/// </param>
        public delegate void SetWingsLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo);

		/// <summary>
		/// 设置英雄翅膀幸运值时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldLevel'>
		/// 旧翅膀幸运值
		/// </param>
		/// <param name='newLevel'>
		/// 新翅膀幸运值
		/// </param>
        public delegate void SetWingsRateHandler(ulong guid, uint oldLevel, uint newLevel);

		/// <summary>
		/// 设置英雄化神等级时的Handler
		/// </summary>
		/// <param name='guid'>
		/// 英雄Id
		/// </param>
		/// <param name='oldHuaShenLevel'>
		/// 旧英雄化神等级
		/// </param>
		/// <param name='newHuaShenLevel'>
		/// 新英雄化神等级
		/// </param>
		/// <param name='oldHeroInfo'>
		/// 旧英雄信息
		/// </param>
        public delegate void SetHuaShenLevelHandler(ulong guid, uint oldHuaShenLevel, uint newHuaShenLevel, HeroInfo oldHeroInfo);

        /// <summary>
        /// One listener slot per kind of change. Each slot is called only when it is not null, so
        /// leaving one unassigned silences that event. These are plain delegate fields, so
        /// assigning with = replaces earlier listeners, while += adds to them.
        /// </summary>
        public InitedHeroHandler initedHeroHandler;
        public AddHeroHandler addHeroHandler;
        public RemoveHeroHandler removeHeroHandler;
        public SetExpHandler setExpHandler;
        public SetLevelHandler setLevelHandler;
        public SetStrengthenLevelHandler setStrengthenLevelHandler;
        public SetSkillLevelHandler setSkillLevelHandler;
        public SetHuaShenLevelHandler setHuaShenLevelHandler;
        public SetStarLevelHandler setStarLevelHandler;
        public SetWingsLevelHandler setWingsLevelHandler;
        public SetWingsRateHandler setWingsRateHandler;
        public SetFashionHandler setFashionHandler;
        public SetHeroPropertyHandler setHeroPropertyHandler;


        /// <summary>
        /// Awake sets this, so callers rely on the component having woken before they use it.
        /// </summary>
        public static HeroProxy instance;

		/// <summary>
		/// 英雄字典，<key:heroGuid,value:heroInfo>
		/// </summary>
		private Dictionary<ulong, HeroInfo> _heroDic;
        /// <summary>
        /// Server time stored by SetClickItemServerTime and read by GetPressDelay. It stays zero
        /// until the first call to SetClickItemServerTime.
        /// </summary>
        private long lastTime;

        /// <summary>
        /// True when adding addNum heroes would go past heroBagMaxSize. Reaching the limit exactly
        /// does not count as full. Example: with 98 stored and a maximum of 100, addNum 2 gives 100
        /// and false, while addNum 3 gives 101 and true.
        /// </summary>
        public bool IsFull(uint addNum)
        {
            return _heroDic.Count + addNum > GameData.GetGameData().heroBagMaxSize;
        }

        /// <summary>
        /// Throws if another HeroProxy has already registered, which keeps a single instance. It
        /// also creates the empty store that every other method reads.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("HeroProxy must be singleton");
            }

            instance = this;

            _heroDic = new Dictionary<ulong, HeroInfo>();
        }

		/// <summary>
		/// 通过guid获得指定的英雄信息
		/// </summary>
		/// <returns>英雄信息</returns>
		/// <param name="guid">英雄guid</param>
        public HeroInfo GetHero(ulong guid)
        {
            // TryGetValue leaves heroInfo null when the guid is absent, so callers get null
            // instead of an exception.
            HeroInfo heroInfo = null;
            _heroDic.TryGetValue(guid, out heroInfo);

            return heroInfo;
        }

		/// <summary>
		/// 通过dataID获得指定英雄信息
		/// </summary>
		/// <returns>The hero with dataID.</returns>
		/// <param name="id">英雄dataID</param>
        public HeroInfo GetHeroByDataID(uint id)
        {
            // Scans every stored hero. If several heroes share a data id, the first one the
            // dictionary enumerates is returned. Returns null when none match.
            foreach (HeroInfo heroInfo in _heroDic.Values)
            {
                if (heroInfo.data.id == id)
                {
                    return heroInfo;
                }
            }

            return null;
        }
       
		/// <summary>
		/// 判断当前是否已经有了该英雄
		/// </summary>
		/// <returns>英雄是否已经拥有</returns>
		/// <param name="guid">英雄guid</param>
        public bool IsAlreadyHaveHero(ulong guid)
        {
            return _heroDic.ContainsKey(guid);
        }

		/// <summary>
		/// 获得全部英雄
		/// </summary>
		/// <returns>全部英雄</returns>
        public List<HeroInfo> GetHeroesList()
        {
            // Returns a new list, so callers can change it, or loop over it while heroes are added
            // or removed, without touching the store.
            return new List<HeroInfo>(_heroDic.Values);
        }

        /// <summary>
        /// Looks up each uint id as a guid and skips ids with no stored hero. A null list gives an
        /// empty result, and an id listed twice appears twice.
        /// </summary>
        public List<HeroInfo> GetHeroesList(List<uint> heroIDList)
        {
            List<HeroInfo> resultList = new List<HeroInfo>();
            if (heroIDList != null)
            {
                int len = heroIDList.Count;
                for (int i = 0; i < len; i++)
                {
                    HeroInfo heroInfo;
                    if (_heroDic.TryGetValue(heroIDList[i], out heroInfo))
                    {
                        resultList.Add(heroInfo);
                    }
                }
            }
            return resultList;
        }

		/// <summary>
		/// 初始化英雄
		/// </summary>
		/// <param name="heroInfoList">初始化时服务端传来的英雄列表</param>
        public void InitHeroes(List<HeroInfo> heroInfoList)
        {
            // Every hero goes through AddHero, so addHeroHandler fires once per hero before
            // initedHeroHandler receives the whole list. Heroes that AddHero rejects are still in
            // that list.
            foreach (HeroInfo heroInfo in heroInfoList)
            {
                this.AddHero(heroInfo);
            }

            if (initedHeroHandler != null)
            {
                initedHeroHandler(heroInfoList);
            }
        }

		/// <summary>
		/// 插入指定英雄
		/// </summary>
		/// <param name="heroInfo">插入时指定的英雄</param>
        public bool AddHero(HeroInfo heroInfo)
        {
            // Rejects null heroes and heroes without config data, returning false without
            // notifying anyone.
            if (heroInfo == null || heroInfo.data == null)
            {
                return false;
            }
            
            // An existing guid is removed in full first. Replacing a hero therefore raises
            // removeHeroHandler, the map rebuild and the SDK report from RemoveHero before
            // addHeroHandler fires.
            if (_heroDic.ContainsKey(heroInfo.guid))
            {
                this.RemoveHero(heroInfo.guid);
            }

            _heroDic.Add(heroInfo.guid, heroInfo);

			if (addHeroHandler != null)
            {
                addHeroHandler(heroInfo);
            }

            return true;
        }

        /// <summary>
        /// Wraps a hero as a HERO resource with a count of one, whose subId is the hero's config
        /// id. Both heroInfo and its data must be non-null.
        /// </summary>
        public GameResData ConvertToGameResData(HeroInfo heroInfo)
        {
            GameResData gameResData = new GameResData();

            gameResData.count = 1;
            gameResData.eGameResType = EGameResType.HERO;
            gameResData.subId = heroInfo.data.id;
            return gameResData;
        }

		/// <summary>
		/// 更新本地英雄数据
		/// </summary>
		/// <returns>是否更新成功</returns>
		/// <param name="heroInfo">服务端返回的英雄信息</param>
        public bool UpdateHero(HeroInfo heroInfo)
        {
            // Decides whether MapProxy rebuilds activity map info at the end. Only a change in
            // strengthen level or a new guid sets it.
            bool isFix = false;

            if (_heroDic.ContainsKey(heroInfo.guid))
            {
                ulong guid = heroInfo.guid;

                // The snapshot is taken before the dictionary entry is replaced, so handlers
                // compare against the values from before the update. The incoming object, not the
                // old one, is what gets stored.
                HeroInfo oldHeroInfo = this.GetHero(heroInfo.guid).Copy();
                _heroDic[heroInfo.guid] = heroInfo;
                // Derived properties are recomputed for the incoming object before any handler
                // fires, as the other setters do.
                this.SetHeroPropertyData(heroInfo.guid);

                // Handlers fire in a fixed order: exp, star, strengthen, level. Each fires only
                // when that field differs. Changes to wings, huashen or fashion carried in the
                // update raise no handler here.
                if (oldHeroInfo.exp != heroInfo.exp && setExpHandler != null)
                {
                    setExpHandler(guid, oldHeroInfo.exp, heroInfo.exp);
                }

                if (oldHeroInfo.StarLevel != heroInfo.StarLevel && setStarLevelHandler != null)
                {
                    setStarLevelHandler(guid, oldHeroInfo.StarLevel, heroInfo.StarLevel, oldHeroInfo);
                }

                if (oldHeroInfo.StrengthenLevel != heroInfo.StrengthenLevel)
                {
                    isFix = true;
                    if (setStrengthenLevelHandler != null)
                    {
                        setStrengthenLevelHandler(guid, oldHeroInfo.StrengthenLevel, heroInfo.StrengthenLevel, oldHeroInfo);
                    }
                }

                if (oldHeroInfo.level != heroInfo.level && setLevelHandler != null)
                {
                    setLevelHandler(guid, oldHeroInfo.level, heroInfo.level, oldHeroInfo);
                }
            }
            else
            {
                // For a new guid, AddHero raises addHeroHandler.
                this.AddHero(heroInfo);
                isFix = true;
            }

            // Runs only after every change handler has been called.
            if(isFix)
            {
                MapProxy.instance.FixPlayerAllActivityMapInfo();
            }

            // Returns true on every path, including when AddHero rejected the hero.
            return true;
        }

		/// <summary>
		/// 删除指定guid些的英雄
		/// </summary>
		/// <returns>是否删除成功</returns>
		/// <param name="guid">英雄guid号</param>
        public bool RemoveHero(ulong guid)
        {
            HeroInfo heroInfo = null;

            // An unknown guid returns false without calling any handler, the map rebuild or the
            // SDK.
            if (_heroDic.TryGetValue(guid, out heroInfo))
            {
                _heroDic.Remove(guid);

                if (removeHeroHandler != null)
                {
                    removeHeroHandler(guid);
                }

                // Map info is rebuilt after listeners have heard of the removal.
                MapProxy.instance.FixPlayerAllActivityMapInfo();

                //验证使用道具
                string p = string.Format("EventId=EVENT_NAME_USE_ITEM|ItemId={0}|Amount={1}", guid, 1);
                // Reports the removal to the SDK as a use-item event, with the hero guid as the
                // item id and an amount of 1.
                SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", p);
                return true;
            }

            return false;
        }

		/// <summary>
		/// 设置所指定英雄的英雄经验
		/// </summary>
		/// <returns>是否设置成功</returns>
		/// <param name="guid">英雄guid</param>
		/// <param name="exp">英雄经验数</param>
        public bool SetExp(ulong guid, uint exp)
        {
            HeroInfo heroInfo = this.GetHero(guid);

            if (heroInfo == null)
            {
                return false;
            }

            // An unchanged value returns false, so setExpHandler fires only on a real change.
            // Unlike the level setters, a change in experience does not recompute properties.
            if (heroInfo.exp == exp)
            {
                return false;
            }

            uint oldExp = heroInfo.exp;

            heroInfo.exp = exp;

            if (setExpHandler != null)
            {
                setExpHandler(guid, oldExp, exp);
            }

            return true;
        }

		/// <summary>
		/// 设置所指定英雄的英雄等级
		/// </summary>
		/// <returns>是否设置成功</returns>
		/// <param name="guid">英雄的guid</param>
		/// <param name="level">英雄等级</param>
        public bool SetLevel(ulong guid, ushort level)
        {
			HeroInfo heroInfo = this.GetHero(guid);
            
			if (heroInfo == null)
            {
                return false;
            }

            if (heroInfo.level == level)
            {
                return false;
            }

            Debug.LogWarning(level);

            // Copied before the change, so the handler's oldHeroInfo shows the previous level.
            HeroInfo oldHeroInfo = heroInfo.Copy();

            uint oldLevel = heroInfo.level;

            heroInfo.level = level;

            // Properties are recomputed before the handler, so listeners read values that match
            // the new level.
            this.SetHeroPropertyData(guid);

            if (setLevelHandler != null)
            {
                setLevelHandler(guid, oldLevel, level, oldHeroInfo);
            }

            return true;
        }


		/// <summary>
		/// 设置改变英雄对应的时装信息。
		/// </summary>
		/// <returns><c>true</c>, if fashion was set, <c>false</c> otherwise.</returns>
		/// <param name="heroID">Hero identifier.</param>
		/// <param name="flag">是否激活状态标识1激活,0未激活.</param>
		public bool SetFashion(uint heroID, uint flag)
		{
			// The uint heroID is widened and used as a guid.
			HeroInfo heroInfo = this.GetHero(heroID);
			if (heroInfo == null)
			{
				return false;
			}

			// Only flag 1 activates. Zero or any other value deactivates.
			bool isActivate = (flag == 1 ? true : false);
			heroInfo.isActivateFashion = isActivate;
			// Recomputes the derived properties of every stored hero, not only this one, before
			// setFashionHandler fires.
			List<HeroInfo> allHero = this.GetHeroesList();
			for (int i = 0, len = allHero.Count; i < len; ++i)
			{
				HeroInfo item = allHero[i];
				this.SetHeroPropertyData(item.guid);
			}

			if (setFashionHandler != null)
			{
				setFashionHandler(heroID, isActivate);
			}
			
			return true;
		}

		/// <summary>
		/// 设置所指定英雄的英雄星级
		/// </summary>
		/// <param name="guid">英雄guid</param>
		/// <param name="level">英雄的等级</param>
		/// <returns>返回设置星级是否成功</returns>
		public bool SetStarLevel(ulong guid, byte level)
		{
			HeroInfo heroInfo = this.GetHero(guid);

			if (heroInfo == null)
			{
				return false;
			}

			// Setting the same star level returns false and raises no handler.
			if (heroInfo.StarLevel == level)
			{
				return false;
			}

			byte oldStarLevel = heroInfo.StarLevel;
			
			// Copied before the change, so the handler receives the old state alongside the new
			// level.
			HeroInfo oldHeroInfo = heroInfo.Copy(); 

			heroInfo.StarLevel = level;

			this.SetHeroPropertyData(guid);
			
			if (setStarLevelHandler != null)
			{
				setStarLevelHandler(guid, oldStarLevel, level, oldHeroInfo);
			}

			return true;
		}

		/// <summary>
		/// 设置英雄强化等级
		/// </summary>
		/// <returns>是否设置成功</returns>
		/// <param name="guid">英雄guid</param>
		/// <param name="strengthenLevel">英雄强化等级</param>
        public bool SetStrengthenLevel(ulong guid, ushort strengthenLevel)
        {
            HeroInfo heroInfo = this.GetHero(guid);
            
			if (heroInfo == null)
            {
                return false;
            }

            if (heroInfo.StrengthenLevel == strengthenLevel)
            {
                return false;
            }

            ushort oldStrengthenLevel = heroInfo.StrengthenLevel;

            HeroInfo oldHeroInfo = heroInfo.Copy();
            
			//强化等级改变后先改变升技能等级
			heroInfo.StrengthenLevel = strengthenLevel;

            // Skill info is rebuilt from the new strengthen level before any properties are
            // recomputed.
            heroInfo.SetHeroSkillInfo();

            // If this hero is in the maze formation, every hero in that formation has its
            // properties recomputed; otherwise only this hero does. The guid is cast to uint
            // because the formation holds uint ids. Example: with formation [5, 7, 9] and guid 7,
            // heroes 5, 7 and 9 are recomputed.
            List<uint> formationList = GameProxy.instance.GetFormation(ESortieHeroType.maze);

            if(formationList.Contains((uint)guid))
            {
                int len = formationList.Count;
                for (int i = 0; i < len; i++)
                {
                    this.SetHeroPropertyData(formationList[i]);
                }
            }
            else
            {

                //修改英雄属性变动的前端属性
                this.SetHeroPropertyData(guid);
            }

            // Here map info is rebuilt before the handler runs, unlike UpdateHero, where the
            // rebuild comes after its handlers.
            MapProxy.instance.FixPlayerAllActivityMapInfo();

            if (setStrengthenLevelHandler != null)
            {
                setStrengthenLevelHandler(guid, oldStrengthenLevel, strengthenLevel, oldHeroInfo);
            }

            return true;
        }

		/// <summary>
		/// 设置英雄化神等级和星级
		/// </summary>
		/// <returns><c>true</c>, if hero huashen was set, <c>false</c> otherwise.</returns>
		/// <param name="guid">Guid.</param>
		/// <param name="huaShenLevel">HuaShen level.</param>
		/// <param name="star">Star level.</param>
		public bool SetHeroHuaShen(ulong guid, uint huaShenLevel, uint star)
		{
			HeroInfo heroInfo = this.GetHero(guid);
			
			if (heroInfo == null)
			{
				return false;
			}

			// An unchanged huashen level returns false even when star differs, so this method
			// never changes the star on its own.
			if (heroInfo.HuaShenLevel == huaShenLevel)
			{
				return false;
			}

			uint oldHuaShenLevel = heroInfo.HuaShenLevel;
			byte oldStarLevel = heroInfo.StarLevel;

			HeroInfo oldHeroInfo = heroInfo.Copy();
			
			heroInfo.HuaShenLevel = huaShenLevel;
			
			if (star != heroInfo.StarLevel)
			{
				// star is narrowed to a byte for storage.
				heroInfo.StarLevel = (byte)star;
			}

			this.SetHeroPropertyData(guid);

			// The star handler fires before the huashen handler, and both receive the same
			// snapshot from before the change. Example: going from huashen 1, star 5 to huashen 2,
			// star 6 gives star 5→6 first, then huashen 1→2.
			if (star != oldStarLevel && setStarLevelHandler != null)
			{
				setStarLevelHandler(guid, oldStarLevel, (byte)star, oldHeroInfo);
			}
			
			if (setHuaShenLevelHandler != null)
			{
				setHuaShenLevelHandler(guid, oldHuaShenLevel, huaShenLevel, oldHeroInfo);
			}
			
			return true;
		}

        public bool SetHeroWings(ulong guid, uint wingsLv, uint wingsRate,List<GameResData> resList)
		{
			HeroInfo heroInfo = this.GetHero(guid);
			
			if (heroInfo == null)
			{
				return false;
			}

			uint oldWingLevel = heroInfo.WingLv;
			uint oldWingLucky = heroInfo.WingRate;
            // The resource list is stored on every call for an existing hero, even when level and
            // rate are both unchanged.
            heroInfo.recycleResList = resList;
			// A level change also updates the rate and recomputes properties, but raises only
			// setWingsLevelHandler. Example: going from level 3, rate 40 to level 4, rate 0 fires
			// the level handler and no rate handler.
			if (heroInfo.WingLv != wingsLv)
			{
				HeroInfo oldHeroInfo = heroInfo.Copy();
				heroInfo.WingLv = wingsLv;
				heroInfo.WingRate = wingsRate;

				this.SetHeroPropertyData(guid);
				
				if (setWingsLevelHandler != null)
				{
                    setWingsLevelHandler(guid, oldWingLevel, wingsLv, oldHeroInfo);
				}
			}
			else if (heroInfo.WingRate != wingsRate)
			{
				// A change to the rate alone raises setWingsRateHandler without recomputing
				// properties.
				heroInfo.WingRate = wingsRate;
				if (setWingsRateHandler != null)
				{
                    setWingsRateHandler(guid, oldWingLucky, wingsRate);
				}
			}
			
			// Returns true for any stored hero, even when nothing changed.
			return true;
		}
		
		/// <summary>
		/// Recomputes one hero's derived properties through HeroInfo.SetProperData. Returns false
		/// for an unknown guid, and no handler fires.
		/// </summary>
		public bool SetHeroPropertyData(ulong guid)
		{
			HeroInfo heroInfo = this.GetHero(guid);
			
			if (heroInfo == null)
			{
				return false;
			}

			heroInfo.SetProperData();
			return true;
		}

		public void SetAllHeroPropertyData()
		{
			// Looks each stored hero up again by its own guid. No handler is called.
			foreach(var each in _heroDic)
			{
				this.SetHeroPropertyData(each.Value.guid);
			}
		}

        /// <summary>
        /// Sets every hero's wing rate and fires setWingsRateHandler for each hero, even when the
        /// old rate already equals value. Properties are not recomputed.
        /// </summary>
        public void SetAllHeroWingsLuckRate(uint value)
        {
            foreach(var item in _heroDic)
            {
                uint oldValue = item.Value.WingRate;
                item.Value.WingRate = value;
                if (setWingsRateHandler != null)
                {
                    setWingsRateHandler(item.Value.guid, oldValue, value);
                }
            }
        }
		/// <summary>
		/// 设置指定英雄的技能等级
		/// </summary>
		/// <returns>是否设置成功</returns>
		/// <param name="guid">英雄guid</param>
		/// <param name="heroPos">技能位置</param>
		/// <param name="skillLevel">技能等级</param>
        public bool SetSkillLevel(ulong guid, short heroPos, ushort skillLevel)
        {
           return true;
        }

        public void SetClickItemServerTime()
        {
            // Stores the current server time as the start point for GetPressDelay.
            lastTime = GameProxy.instance.ServerTimeTicksSEC;
        }
        public uint GetPressDelay()
        {
            // Time since the last SetClickItemServerTime call, in ServerTimeTicksSEC units, cast
            // to uint. Example: stored 1000 and now 1003 gives 3.
            return (uint)(GameProxy.instance.ServerTimeTicksSEC - lastTime);
        }

	}
}
