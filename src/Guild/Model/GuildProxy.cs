/*
 * Holds the client-side guild state as a single Unity component and turns server replies into
 * lists, dictionaries and reminder flags for the UI. Controller code pushes data in through the
 * Set/Update/Refresh methods, and the UI reads it back through the properties and the
 * Show*Reminder flags. Guild skill levels are stored densely by skill id and summed into two
 * PropertyData totals that hero stats read through ReadTotalBonusPropertyData. Territory state
 * lives in a dictionary keyed by chapter id, and one entry of it can be marked as the current
 * battle target. A coroutine started in Start rescans that dictionary about once a minute and asks
 * GuildController to redraw territory and war reminders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Guild.Controller;
using Zenlavio.Chat.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Vip.Model;

namespace Zenlavio.Guild.Model
{
	public class GuildProxy : MonoBehaviour
	{
		#region Member
		/// <summary>
		/// Set in Awake; other code reaches the one live GuildProxy through this field.
		/// </summary>
		public static GuildProxy instance;
		List<ClientGuildMember> _lstGuildMembers;
		List<ClientGuildMember> _lstApprovalUsers;
		List<string> _lstGuildNews;
		List<GuildMapItem> _lstMapRewards;
		List<GameResDataForSorting> _lstMapPreviewRewards;
		List<GuildMemberTerritoryInfo> _lstOtherMemberTerritoryStats;

		/// <summary>
		/// Keys are the ids of heroes currently on territory patrol; only key presence is checked,
		/// and every value stored here is true.
		/// </summary>
		Dictionary<uint, bool> _dictPatrolHeroesStat = new Dictionary<uint, bool>();
		/// <summary>
		/// Keyed by chapter id; InitTerritories fills one entry per configured territory, and
		/// SetGuildMapInfo adds any chapter it reaches that is still missing.
		/// </summary>
		Dictionary<uint, MyTerritoryInfo> _dictMyTerritories = new Dictionary<uint, MyTerritoryInfo>();
		/// <summary>
		/// Territories of another guild member, rebuilt from scratch by SetOtherMemberTerritoryInfo
		/// on each call.
		/// </summary>
		Dictionary<uint, MyTerritoryInfo> _dictMemberTerritories = new Dictionary<uint, MyTerritoryInfo>();
		/// <summary>
		/// Index i holds the level of skill id i + 1, with 0 for a skill not yet learned;
		/// SetSkillLevels builds it.
		/// </summary>
		List<uint> _myGuildSkillLevel = new List<uint>();
		List<string> _warMessages = new List<string>();

		GuildInfo _myGuildInfo;
		GuildRitualInfo _myRitualInfo;
		/// <summary>
		/// Points at an entry of _dictMyTerritories, not a separate copy, so changes to it are
		/// visible through TerritoryList too.
		/// </summary>
		MyTerritoryInfo _currentBattleTarget;
		GuildTerritoryEventType _currentTerritoryStat;

		int _totalPassedMaps;

		PropertyData _guildTechPropAddBonus = new PropertyData ();
		PropertyData _guildTechPropPercentBonus = new PropertyData ();

		/// <summary>
		/// Upper bound that RefreshWarMessages and RefreshWarEndMessages trim _warMessages against
		/// before appending.
		/// </summary>
		const int MAX_MESSAGE_COUNT = 80;
		uint _latestOccupiedTerritoryID;

		/// <summary>
		/// Result of the last StartCheckingTerritoryUnderSurrection pass, read by
		/// ShowTerritoryReminder.
		/// </summary>
		bool _territoryUnderSurrection;
		bool _canStartGuildBattle;
		#endregion

		#region Property
		public List<ClientGuildMember> GuildMembersList
		{
			get { return _lstGuildMembers; }
		}

		public List<ClientGuildMember> GuildApprovalList
		{
			get { return _lstApprovalUsers; }
		}

		public List<string> GuildNewsList
		{
			get { return _lstGuildNews; }
		}
		public List<GameResDataForSorting> GuildMapRewardPreviewList
		{
			get { return _lstMapPreviewRewards; }
		}
		public List<GuildMapItem> GuildMapRewardList
		{
			get { return _lstMapRewards; }
		}
		public List<GuildMemberTerritoryInfo> OtherMemberTerritoryStats
		{
			get { return _lstOtherMemberTerritoryStats; }
		}

		public bool HeroIsPatroling(uint heroId)
		{
			return _dictPatrolHeroesStat.ContainsKey(heroId);
		}
		public GuildInfo MyGuildInfo
		{
			get { return _myGuildInfo; }
			set{ _myGuildInfo = value; }
		}

		public GuildRitualInfo MyRitualInfo
		{
			get { return _myRitualInfo; }
			// Keeps the earlier ritual index when the new value arrives with index 0, e.g. an old
			// index of 3 and a new one of 0 leaves 3 in place.
			set{
				uint backup = 0;
				if(_myRitualInfo != null)
				{	
					backup = _myRitualInfo.ritualIndex;
				}

				_myRitualInfo = value;

				//解决拜神结束再次登陆服务器没有index数据返回的问题
				if(backup > 0 && value.ritualIndex <= 0)
				{
					_myRitualInfo.ritualIndex = backup;
				}
			}
		}

		public MyTerritoryInfo CurrentBattleInfo
		{
			get { return _currentBattleTarget; }
		}

		public Dictionary<uint, MyTerritoryInfo> TerritoryList
		{
			get { return _dictMyTerritories; }
		}

		public Dictionary<uint, MyTerritoryInfo> MemberTerritoryList
		{
			get { return _dictMemberTerritories; }
		}

		public uint CurrentTargetID
		{
			get { return (_currentBattleTarget == null ? 0 : _currentBattleTarget.TerritoryID); }
		}

		public uint CurrentTargetMapID
		{
			get { return (_currentBattleTarget == null ? 0 : _currentBattleTarget.CurrentAttackingMapId); }
		}

		/// <summary>
		/// Reports true when there is no target, so callers treat "no target" as nothing left to
		/// claim.
		/// </summary>
		public bool HasReceivedTargetClearReward
		{
			get { return (_currentBattleTarget == null ? true : _currentBattleTarget.IsReceivedCompleteReward); }
		}

		public List<uint> MyGuildSkillLevel
		{
			get { return _myGuildSkillLevel; }
		}

		public List<string> WarMessages
		{
			get { return _warMessages; }
		}
		#endregion

		#region Init
		/// <summary>
		/// A second GuildProxy in the scene throws here instead of silently replacing the first
		/// one.
		/// </summary>
		void Awake()
		{
			if(instance != null)
			{
				throw new Exception("GuildProxy must be singleton");
			}

			instance = this;
		}

		void Start()
		{
			// Started by name, so Unity's StopCoroutine with the same string can stop it; the
			// coroutine restarts itself the same way.
			StartCoroutine ("StartCheckingTerritoryUnderSurrection");
		}
		#endregion

		#region BonusProperty
		/// <summary>
		/// skillId is 1-based and must already have a slot, so SetMyGuildSkills has to run first;
		/// the totals and every hero's properties are then recomputed.
		/// </summary>
		public  void RefreshMyGuildSkillLevel(uint skillId, uint skillLevel)
		{
			MyGuildSkillLevel[(int)skillId-1] = skillLevel;
			RefreshGuildSkillBonusProp(MyGuildSkillLevel, ref _guildTechPropAddBonus, ref _guildTechPropPercentBonus, true);
		}

		public void UnlockGuildSkill(uint skillId)
		{	//把个体skill解锁了
			MyGuildInfo.guildSkillUnlocked[(int)skillId-1] = true;
		}

		/// <summary>
		/// Works on a local level list, so the stored totals are left as they are; basePropData and
		/// percentPropData receive the projected sums.
		/// </summary>
		public void ReadAllPropBySkillLevels(List<GuildSkill> skills, ref PropertyData basePropData, ref PropertyData percentPropData)
		{	//从公会界面的数值上看，预计到达的属性加成（有个别加成属性改变）使用此接口
			List<uint> skillLevels = new List<uint>();
			SetSkillLevels(skills, ref skillLevels, false);
			RefreshGuildSkillBonusProp(skillLevels, ref basePropData, ref percentPropData, false);
		}

		/// <summary>
		/// Both outputs start from a fresh PropertyData, and each learned skill adds its row. For
		/// levels [0,3,0,1], skill 2 is read at row level 2 and skill 4 at row level 0. Only when
		/// shouldChangeMyData is set are the heroes told to reload their properties.
		/// </summary>
		public void RefreshGuildSkillBonusProp(List<uint> skillLevels, ref PropertyData basePropData, ref PropertyData percentPropData, bool shouldChangeMyData)
		{
			basePropData = new PropertyData();
			percentPropData = new PropertyData();

			for(int i = 0, length = skillLevels.Count; i < length; i++)
			{	//i, +1 相当于 伙伴系统中的 int i  //skillId  = (int)skillLevels[i]
				if(skillLevels[i] > 0)
				{	//-1 相当于 伙伴系统中的  skillId -1，数据库有点不太好维护。
					GuildSkillData data = GuildSkillData.GetSkillDataByIDAndLevel((byte)(i + 1), (int)skillLevels[i]-1);
					basePropData = basePropData + data.pdBaseValue;
					percentPropData = percentPropData + data.pdBasePercent;
				}
			}
			if(shouldChangeMyData)
			{
				HeroProxy.instance.SetAllHeroPropertyData();
			}
		}

		/// <summary>
		/// Hands back the stored totals themselves, not copies made here.
		/// </summary>
		public void ReadTotalBonusPropertyData(out PropertyData baseProp, out PropertyData percentProp)
		{
			baseProp = _guildTechPropAddBonus;
			percentProp = _guildTechPropPercentBonus;
		}
		#endregion

		#region PatrolStat
		/// <summary>
		/// Rebuilds patrol flags from territory data, so InitTerritories and the territory status
		/// updates must have run first.
		/// </summary>
		public void InitPatrolHeroStat()
		{
			if(_dictPatrolHeroesStat == null)
			{
				return;
			}

			foreach(MyTerritoryInfo info in _dictMyTerritories.Values)
			{
				if(info.IsTerritoryPatroling)
				{
					_dictPatrolHeroesStat[info.TerritoryPatrolingHeroID] = true;
				}
			}
		}

		public void AddPatrolHero(uint heroId)
		{
			if(_dictPatrolHeroesStat == null)
			{
				_dictPatrolHeroesStat = new Dictionary<uint, bool>();
			}
			// Dictionary.Add throws ArgumentException if the hero is already marked as patrolling.
			_dictPatrolHeroesStat.Add(heroId, true);
		}

		public void RemovePatrolHero(uint heroId)
		{
			if(_dictPatrolHeroesStat == null)
			{
				return;
			}

			_dictPatrolHeroesStat.Remove(heroId);
		}
		#endregion

		#region Territory
		/// <summary>
		/// Allowed only when the guild level reaches the territory's required level; with no guild
		/// loaded the answer is false.
		/// </summary>
		internal bool CanEnterTerritory(GuildTerritoryData data )
		{
			if(_myGuildInfo != null )
			{
				return data.requireGuildLv <=  _myGuildInfo.level ;
			}
			return false;
		}

		public GuildTerritoryEventType CurrentTerritoryStat
		{
			get { return _currentTerritoryStat; }
			set { _currentTerritoryStat = value; }
		}
		#endregion

		#region Patrol
		/// <summary>
		/// Divides the elapsed patrol time by the configured patrol interval and rounds up to get a
		/// reward slot index.
		/// </summary>
		internal static int GetCurrentPatrolRewardsIndex (long _timer)
		{
			GameData data = GameData.GetGameData();
			return Mathf.CeilToInt(_timer/data.guildPatrolApart);
		}
		#endregion

		#region Receiving
		/// <summary>
		/// The previous list is cleared before being replaced, so anyone still holding that old
		/// list also sees it empty.
		/// </summary>
		public void SetApprovalList(List<ClientGuildMember> list)
		{
			if(_lstApprovalUsers != null)
			{
				_lstApprovalUsers.Clear();
				_lstApprovalUsers = null;
			}

			_lstApprovalUsers = list;
		}

		/// <summary>
		/// Ignored until SetApprovalList has supplied a list.
		/// </summary>
		internal void AddApproval(ClientGuildMember info)
		{
			if(_lstApprovalUsers != null)
			{
				_lstApprovalUsers.Add(info);
			}
		}

		/// <summary>
		/// Takes ownership of the given list, sorts it with the controller's member order and
		/// updates the guild's member count.
		/// </summary>
		public void SetGuildMemberList(List<ClientGuildMember> list)
		{
			if(_lstGuildMembers != null)
			{
				_lstGuildMembers.Clear();
				_lstGuildMembers = null;
			}

			_lstGuildMembers = list;
			_lstGuildMembers.Sort(GuildController.CustomSortMemberList);
			RefreshGuildMemberList();
		}

		/// <summary>
		/// Appends to the existing news and never clears it here; ClearAllGuildInfo drops it.
		/// </summary>
		public void SetGuildNews(List<ClientGuildState> list)
		{
			if(_lstGuildNews == null)
			{
				_lstGuildNews = new List<string>();
			}

			for(int i = 0, length = list.Count; i < length; i++)
			{
				_lstGuildNews.Add(GetNewsString(list[i]));
			}
		}

		string GetNewsString(ClientGuildState state)
		{
			switch(state.type)
			{
			case eGuildStateType.eGuildStateType_Ritual:
				// state.value is 1-based, so value 1 reads ritual option and experience index 0.
				return	Language.GetLanguageById(14409201, GetPositionDescription(state.job), state.name, GetRitualOption(state.value - 1), GetRitualExp(state.value - 1));

			case eGuildStateType.eGuildStateType_NewMember:
				return Language.GetLanguageById(14409203,state.name);

			case eGuildStateType.eGuildStateType_JobChange:
				// The two branches pass the positions in opposite order, job + 1 with job, or job
				// - 1 with job, each to its own full sentence.
				if(state.value == 1)
				{	
					//替换玩家 + 替换当前职位 + 替换之前职位
					return Language.GetLanguageById(14409204, state.name, GetPositionDescription(state.job + 1),GetPositionDescription(state.job));
				}
				else
				{	//不可以拆开写成。 中译日后会出现 “识圣職員變成了偷窃圣”这种问题。参数多了就难以办了。
					return Language.GetLanguageById(14409205, state.name , GetPositionDescription(state.job - 1) , GetPositionDescription(state.job));
				}

			case eGuildStateType.eGuildStateType_LeaderChange:
				//替换玩家 + 替换玩家
				return Language.GetLanguageById(14409206, state.name, state.name2);
			// Unknown state types become an empty string, which is still added to the news list.
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Each resource is wrapped so the list can be sorted with GameResDataForSorting's own
		/// order.
		/// </summary>
		internal void SetMapRewardPreviewList(List<ClientSource> list)
		{
			if(_lstMapPreviewRewards == null)
			{
				_lstMapPreviewRewards = new List<GameResDataForSorting>();
			}
			else
			{
				_lstMapPreviewRewards.Clear();
			}

			for(int i = 0, length = list.Count; i < length; i++)
			{
				_lstMapPreviewRewards.Add(new GameResDataForSorting(list[i]));
			}

			_lstMapPreviewRewards.Sort(GameResDataForSorting.CustomSortResDataList);
		}

		/// <summary>
		/// The current target's completion-reward flag is refreshed from the new list before the
		/// old list is replaced by it.
		/// </summary>
		internal void SetMapRewardList(List<GuildMapItem> list)
		{
			if(_lstMapRewards == null)
			{
				_lstMapRewards = new List<GuildMapItem>();
			}
			else
			{
				_lstMapRewards.Clear();
			}

			if(_currentBattleTarget != null)
			{
				_currentBattleTarget.RefreshReceiveCompleteRewardStat(list);
			}

			_lstMapRewards = list;
		}

		/// <summary>
		/// Keys each territory by its chapter id, the same key GetPrevTerritory and the update
		/// methods look up; the battle target is cleared because its old entry is gone.
		/// </summary>
		internal void InitTerritories()
		{
			_dictMyTerritories.Clear();
			foreach(GuildTerritoryData data in GuildTerritoryData.GetGuildTerritoryDataDic().Values)
			{
				uint territoryId = data.chapterID;
				_dictMyTerritories.Add (territoryId, new MyTerritoryInfo(territoryId));
			}

			_currentBattleTarget = null;
		}
		
		/// <summary>
		/// Visits chapters 1 through passed + 1, capped at the territory count, e.g. passed 2 gives
		/// chapters 1, 2 and 3. The last chapter whose UpdateBattleStatus returns true becomes the
		/// current target.
		/// </summary>
		internal void SetGuildMapInfo(GuildMapInfo guildMapInfo)
		{
			_currentBattleTarget = null;

			for(uint i = 1; i <= guildMapInfo.passed_chapterid + 1; i++)
			{
				if(i > GuildTerritoryData.GetTerritoryCount())
				{
					break;
				}
				if(!_dictMyTerritories.ContainsKey(i))
				{
					_dictMyTerritories[i] = new MyTerritoryInfo(i);
				}
				MyTerritoryInfo info = _dictMyTerritories[i];
				if(info.UpdateBattleStatus(guildMapInfo))
				{
					_currentBattleTarget = info;
				}
				_totalPassedMaps++;
			}
		}

		/// <summary>
		/// Relies on chapter ids being consecutive keys, so the previous territory sits at
		/// chapterID - 1.
		/// </summary>
		public MyTerritoryInfo GetPrevTerritory(MyTerritoryInfo info)
		{
			if(info.IsFirstStage)
			{
				return null;
			}
			return _dictMyTerritories[(uint)(info.TerritoryData.chapterID - 1)];
		}

		public uint LatestOccupiedTerritoryID
		{
			get { return _latestOccupiedTerritoryID; }
		}

		/// <summary>
		/// Chapters the server sends that are not in the dictionary are skipped.
		/// </summary>
		internal void SetTerritoryStat(GuildTerritoryInfo info)
		{
			_latestOccupiedTerritoryID = info.passed_chapterid;
			for(int i = 0, length = info.item.Count; i < length; i++)
			{
				GuildTerritoryChapter chapter = info.item[i];
				MyTerritoryInfo myInfo;
				if(_dictMyTerritories.TryGetValue(chapter.chapter_id, out myInfo))
				{
					myInfo.InitTerritoryStatus(chapter);
				}
			}
		}

		internal void UpdateTerritoryEvents(uint chosenTerritoryID, List<GuildTerritoryEventUpdate> list, string helperName)
		{
			MyTerritoryInfo info;
			if(_dictMyTerritories.TryGetValue(chosenTerritoryID, out info))
			{
				info.TerritoryRiotDone(list, helperName);
			}
		}

		internal void UpdateTerritoryInfo(GuildTerritoryChapter chapter)
		{
			MyTerritoryInfo info;
			if(_dictMyTerritories.TryGetValue(chapter.chapter_id, out info))
			{
				info.InitTerritoryStatus(chapter);
			}
		}

		/// <summary>
		/// The patrolling hero id is read and released before EndPatroling is called on the
		/// territory.
		/// </summary>
		internal void ResetTerritory(uint territoryID)
		{
			MyTerritoryInfo info;
			if(_dictMyTerritories.TryGetValue(territoryID, out info) )
			{
				RemovePatrolHero(info.TerritoryPatrolingHeroID);
				info.EndPatroling();
			}
		}

		/// <summary>
		/// Takes ownership of the given list and sorts it in place.
		/// </summary>
		internal void SetOtherMemberTerritoryList(List<GuildMemberTerritoryInfo> list)
		{

			_lstOtherMemberTerritoryStats = list;
			_lstOtherMemberTerritoryStats.Sort(GuildController.CustomSortMemberTerritoryList);
		}
		internal void SetOtherMemberTerritoryInfo(GuildTerritoryInfo territories)
		{
			_dictMemberTerritories.Clear();
			for(int i = 0, length = territories.item.Count; i < length; i++)
			{
				GuildTerritoryChapter temp = territories.item[i];
				MyTerritoryInfo tInfo = new MyTerritoryInfo(temp.chapter_id);
				tInfo.InitTerritoryStatus(temp);
				_dictMemberTerritories.Add(temp.chapter_id, tInfo);
			}
		}
		#endregion

		#region RefreshGuild
		/// <summary>
		/// Max experience comes from the level table for the new level; the guild shop's limits
		/// refresh only when the level really changed.
		/// </summary>
		internal void UpdateGuildLvExp(uint lv, uint exp, uint rate)
		{
			if(_myGuildInfo != null)
			{
				bool levelChanged = false;
				if(_myGuildInfo.level != lv)
				{
					levelChanged = true;
				}

				_myGuildInfo.level = lv;
				_myGuildInfo.exp = exp;
				GuildData currentLv = GuildData.GetGuildData(lv);
				_myGuildInfo.maxExp = currentLv.guildExp;

				_myGuildInfo.todayRitualProgress = rate;

				//等级更新后刷新限时商店
				if(levelChanged)
				{
					ShopController.instance.RefreshShopGoodsRestrict(FunctionType.GuildShop);
				}
			}
		}

		/// <summary>
		/// Needs _myGuildInfo to be set whenever a member list exists.
		/// </summary>
		internal void RefreshGuildMemberList()
		{
			if(_lstGuildMembers != null)
			{
				_myGuildInfo.memberCount = (uint)_lstGuildMembers.Count;
			}
		}
		#endregion

		#region UpdateGuildMember
		internal void RefreshReceiveClearRewardStat(bool received)
		{
			if(_currentBattleTarget != null)
			{
				_currentBattleTarget.IsReceivedCompleteReward = received;
			}
		}

		/// <summary>
		/// Matches by charid: Update replaces the entry, Quit removes it, and New on an existing
		/// member keeps it from being added twice. A New member not found is appended, then the
		/// list is re-sorted and the count refreshed.
		/// </summary>
		internal void RefreshSpecificMemberInfo(ClientGuildMember memberInfo)
		{
			if(_lstGuildMembers != null)
			{
				bool recordExist = false;
				for(int i = 0, length = _lstGuildMembers.Count; i < length; i++)
				{
					if(_lstGuildMembers[i].charid == memberInfo.charid)
					{
						switch(memberInfo.type)
						{
						case eGuildMemberType.eGuildMemberType_Update:
							_lstGuildMembers[i] = memberInfo;
							break;

						case eGuildMemberType.eGuildMemberType_Quit:
							_lstGuildMembers.RemoveAt(i);
							break;

						case eGuildMemberType.eGuildMemberType_New:
							recordExist = true;
							break;
						}
						break;
					}
				}

				if(!recordExist && memberInfo.type == eGuildMemberType.eGuildMemberType_New)
				{
					_lstGuildMembers.Add(memberInfo);
				}

				_lstGuildMembers.Sort(GuildController.CustomSortMemberList);
			}
			RefreshGuildMemberList();
		}

		/// <summary>
		/// Removes only the first entry whose charid equals the id the controller is currently
		/// approving.
		/// </summary>
		internal void OnMemberApproved(uint approvalType)
		{
			if(_lstApprovalUsers != null)
			{
				for(int i = 0, length = _lstApprovalUsers.Count; i < length; i++)
				{
					if(_lstApprovalUsers[i].charid == GuildController.instance.ApprovingCharID)
					{
						_lstApprovalUsers.RemoveAt(i);
						break;
					}
				}
			}
		}
		#endregion

		#region GetInfo
		/// <summary>
		/// The text id is a fixed base plus the position value, so positions map one-to-one onto
		/// consecutive text entries.
		/// </summary>
		internal static string GetPositionDescription(uint position)
		{
			//从目前的描述来看，只要改外部描述，内部name id 可以不用管。
			return Language.GetLanguageById(14409100 + position);
		}

		internal static string GetRitualOption(uint index)
		{
			return Language.GetLanguageById(14409300 + index);
		}

		/// <summary>
		/// index is zero-based into the configured ritual table; an index past its end throws.
		/// </summary>
		internal static uint GetRitualExp(uint index)
		{
			List< GuildRitualData > list = GameData.GetGameData().GuildRitualData;
			return list[(int)index].guildExp; 
		}
		#endregion

		#region Reminding
		/// <summary>
		/// True if any one of the five reminders below is on.
		/// </summary>
		public bool ShowMainReminder
		{
			get { return ShowApprovalReminder || ShowRitualReminder || ShowMapReminder || ShowTerritoryReminder || ShowGuildWarReminder; }
		}

		public bool ShowApprovalReminder
		{
			// Shown only to members whose position value is 2 or lower and only while applications
			// are waiting.
			get { return _lstApprovalUsers != null && _lstApprovalUsers.Count > 0 && _myGuildInfo != null && _myGuildInfo.myPosition <= 2;	}
		}

		public bool ShowRitualReminder
		{
			// On when today's ritual has not been done (index 0), when an unclaimed progress
			// chest's threshold is within today's progress, or when myRitualDays equals 7.
			get {
				bool hasProgressReward = false;
				GameData data = GameData.GetGameData();
				if(_myRitualInfo != null && _myGuildInfo != null)
				{
					for(int i = 0, length = _myRitualInfo.hasReceivedProgressReward.Count; i < length; i++)
					{
						if(!_myRitualInfo.hasReceivedProgressReward[i] && !_myRitualInfo.HasReceivedChest((uint)i) && data.guildRitualChestRateArr[i] <= _myGuildInfo.todayRitualProgress)
						{
							hasProgressReward = true;
							break;
						}
					}
				}
				return ((_myRitualInfo != null && _myRitualInfo.ritualIndex == 0) || hasProgressReward || (_myRitualInfo != null && _myRitualInfo.myRitualDays == 7));
			}
		}
		
		/// <summary>
		/// With no target, members at position 2 or lower are reminded; with a target, a finished
		/// one reminds until its reward is claimed and an unfinished one while attack times remain.
		/// </summary>
		public bool ShowMapReminder
		{	
			get {
				if(_myGuildInfo == null)
				{
					return false;
				}
				
				if(_myGuildInfo.myPosition <= 2 && _currentBattleTarget == null)
				{
					return true;
				}
				else if(_currentBattleTarget != null) //there is a surrection battle
				{
					if( _currentBattleTarget.IsTargetCompleted )
					{
						return !_currentBattleTarget.IsReceivedCompleteReward;
					}
					else
					{
						uint remain = 0;
						uint totalTimes = 0;
						GetRemainTimes( ref remain , ref totalTimes );

						return remain != 0;
					}
				}
				return false;
			}
		}
		
		public bool ShowTerritoryReminder
		{
			get {
				if(_myGuildInfo == null)
				{
					return false;
				}

				return _territoryUnderSurrection;
			}
		}

		/// <summary>
		/// Needs the war feature enabled (open level above 0), the guild at or past that level, and
		/// RefreshWarStat having seen a war in progress.
		/// </summary>
		public bool ShowGuildWarReminder
		{	//条件已经集齐了：时间，
			get {
				if(_myGuildInfo == null)
				{
					return false;
				}
				GameData data = GameData.GetGameData();
				return data.guildWarOpenLevel > 0 && GuildProxy.instance.MyGuildInfo.level >= data.guildWarOpenLevel && _canStartGuildBattle;
			}
		}
		#endregion

		#region RefreshStatus

		/// <summary>
		/// Resetting ritualIndex to 0 turns ShowRitualReminder back on, and the four progress
		/// reward flags start unclaimed again.
		/// </summary>
		internal void DailyRefresh()
		{
			if(_myGuildInfo != null)
			{
				_myGuildInfo.todayRitualProgress = 0;
			}

			if(_myRitualInfo != null)
			{
				_myRitualInfo.ritualIndex = 0;
				_myRitualInfo.hasReceivedProgressReward = new List<bool>(4){false, false, false, false};
			}

			if(_lstMapRewards != null)
			{
				_lstMapRewards.Clear();
			}

			if(_lstMapPreviewRewards != null)
			{
				_lstMapPreviewRewards.Clear();
			}

			// The target's own territory entry is reset before the reference is dropped, so the
			// dictionary does not keep a stale battle state.
			if(_dictMyTerritories != null && _currentBattleTarget != null)
			{
				_dictMyTerritories[_currentBattleTarget.TerritoryID].ResetBattleStatus();
			}

			_currentBattleTarget = null;
		}
		#endregion
		
		#region CheckStatus
		/// <summary>
		/// Returns true only for the current target when the guild level allows it. Otherwise it
		/// returns false, and when showAlert is set it explains why or, for a leader with no target
		/// yet, offers a dialog that sends the target choice.
		/// </summary>
		internal bool CanEnterStage(MyTerritoryInfo info, bool showAlert = true)
		{
			if(!info.GuildLvExceed)
			{
				if(showAlert)
				{
					GuildTerritoryData prevData = GuildTerritoryData.GetPrevTerritoryData(info.TerritoryData.chapterID);
					Alert.FlyWordErr(Language.GetLanguageById(14419900, Language.GetLanguageById(prevData.nameUIWordsID), Language.GetLanguageById(info.TerritoryData.nameUIWordsID)));
				}
				return false;
			}
			else if(info != _currentBattleTarget)
			{
				if(showAlert)
				{
					if(_currentBattleTarget != null)
					{
						Alert.FlyWordErr(Language.GetLanguageById(14419903, Language.GetLanguageById(info.TerritoryData.nameUIWordsID)));
					}
					else if(_myGuildInfo.myPosition > 2)
					{
						Alert.FlyWordErr(Language.GetLanguageById(14419901));
					}
					else
					{
						Action sureTodo = () => {
							GuildController.instance.SendChooseAttackTargetRequest(info.TerritoryData.chapterID);
						};
						Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14419902, Language.GetLanguageById(info.TerritoryData.nameUIWordsID), info.TerritoryData.recommendPower), sureTodo);
					}
				}
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion

		#region Extension

		internal float GetCurrentChapterProgress()
		{
			return (_currentBattleTarget == null ? 0f : _currentBattleTarget.CurrentChapterProgress);
		}

		/// <summary>
		/// Remaining = daily config + bought - used. With 5, 2 and 3 that gives 4; with 8 used the
		/// uint subtraction wraps, so the check below forces 0 and logs a warning.
		/// </summary>
		internal void GetRemainTimes (ref uint remainTimes, ref uint totalTimes)
		{	
			uint configTimes = GameData.GetGameData().guildBattleDailyTimes;
			totalTimes = GameData.GetGameData().guildBattleDailyTimes;

			uint alreadyGoThroughTimes = GameProxy.instance.GetRefreshCount (ERefershType.AttackGuildMapTimes);
			remainTimes =configTimes + GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes) - alreadyGoThroughTimes;

			if(configTimes + GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes) < alreadyGoThroughTimes)
			{
				Debug.LogWarning(string.Format( "GuildAttackTimes has wrong value: total = {0}, used = {1}" , totalTimes, alreadyGoThroughTimes ));
				remainTimes = 0;
			}
		}

		/// <summary>
		/// Returns the server refresh count for suppress times as it stands, without subtracting
		/// from any limit.
		/// </summary>
		internal uint GetRemainSuppressTimes()
		{
			return GameProxy.instance.GetRefreshCount(ERefershType.GuildSuppressTimes);
		}

		/// <summary>
		/// Compares first, so a used count above the VIP allowance yields 0 rather than wrapping.
		/// </summary>
		public uint GetRemainWarTimes()
		{
			uint totalTimes = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel)).guildWarTimes;
			uint alreadyGoThroughTimes = GameProxy.instance.GetRefreshCount(ERefershType.GuildWarTimes);
			return (totalTimes >= alreadyGoThroughTimes) ? totalTimes - alreadyGoThroughTimes : 0;
		}
		#endregion

		#region Reset
		/// <summary>
		/// Drops news, members, applicants and ritual info; guild info, territories and skill
		/// levels are left as they are.
		/// </summary>
		internal void ClearAllGuildInfo()
		{
			if(_lstGuildNews != null)
			{
				_lstGuildNews.Clear();
				_lstGuildNews = null;
			}
			
			if(_lstGuildMembers!= null)
			{
				_lstGuildMembers.Clear();
				_lstGuildMembers = null;
			}
			
			if(_lstApprovalUsers != null)
			{
				_lstApprovalUsers.Clear();
				_lstApprovalUsers = null;
			}
			_myRitualInfo = null;
		}
		#endregion

		#region Refreshing
		
		/// <summary>
		/// Each pass waits one frame, then checks territories with a 0.2 s pause between them and
		/// records the total pause. It publishes the result, refreshes war state and reminders, and
		/// sleeps for the rest of the 60 s before starting a new pass.
		/// </summary>
		public IEnumerator StartCheckingTerritoryUnderSurrection()
		{ //if in progrees, then need wait for 60s
			yield return 1;

			WaitForSeconds wait = new WaitForSeconds(0.2f);
			float usedTimer = 0f;

			bool temp = false;
			if(_myGuildInfo == null)
			{
				temp = false;
			}
			else if(_dictMyTerritories != null)
			{
				// Iterates over a copy because the dictionary can change during the yields inside
				// the loop.
				foreach(MyTerritoryInfo info in new List<MyTerritoryInfo>(_dictMyTerritories.Values))
				{
					if(info.TerritoryIsOccupied)
					{
						// A territory needs attention when its patrol ended, it is under
						// surrection, or it has no patrol and spare heroes exist: 5 heroes with 2
						// patrolling gives 5 - 2 - 1 = 2, which is above 0.
						if(info.TerritoryPatrolEnd || info.TerritoryIsUnderSurrection ||
						   (!info.IsTerritoryPatroling && (HeroProxy.instance.GetHeroesList().Count - _dictPatrolHeroesStat.Count - 1) > 0 ))
						{
							temp = true;
							break;
						}
					}
					yield return wait;
					usedTimer += 0.2f;
				}
			}

			_territoryUnderSurrection = temp;
			GuildController.instance.RefreshTerritoryStat();
			//check guild war
			RefreshWarStat();
			GuildController.instance.RefreshMainReminderStat();

			// Clamped at 0 so a long scan does not give a negative wait.
			yield return new WaitForSeconds(Mathf.Max(0, 60f - usedTimer));

			StartCoroutine ("StartCheckingTerritoryUnderSurrection");
		}

		/// <summary>
		/// Only touches the flag while the controller reports nonzero war seconds; otherwise the
		/// previous value stays.
		/// </summary>
		public void RefreshWarStat()
		{
			if(GuildController.instance.WarRemainSeconds != 0)
			{
				_canStartGuildBattle = GuildController.instance.IsWarInProgress ? true : false;
				GuildController.instance.RefreshGuildWarStat();
			}
		}
		#endregion

			#region Styling
		/// <summary>
		/// The current target is the default, or else the first stage once the guild level allows
		/// it.
		/// </summary>
		internal bool IsDefaultStage(MyTerritoryInfo info) //used as in the stage itemlist
		{
			return info == _currentBattleTarget || (info.GuildLvExceed && info.IsFirstStage);
		}
		
		internal bool IsDefaultTerritory(MyTerritoryInfo info) //used as in the stage itemlist
		{
			return info.IsFirstStage;
		}

		internal bool IsDefaultMemberTerritory(MyTerritoryInfo info) //used as in the stage itemlist
		{
			return info.TerritoryIsUnderSurrection;
		}
		#endregion

		#region War
		/// <summary>
		/// Trims the oldest entries so the list ends at the cap, e.g. 70 held plus 15 new removes
		/// 5. Entries are formatted with the war-screen text ids.
		/// </summary>
		internal void RefreshWarMessages(List<ClientGuildWarMsg> list, bool shouldClearList)
		{
			if(shouldClearList)
			{
				_warMessages.Clear();
			}
			else if(list.Count + _warMessages.Count > MAX_MESSAGE_COUNT)
			{
				_warMessages.RemoveRange(0, list.Count + _warMessages.Count - MAX_MESSAGE_COUNT);
			}

			for(int i = 0, length = list.Count; i < length; i++)
			{
				_warMessages.Add(ConvertServerWarMessage(list[i], true));
			}
		}

		/// <summary>
		/// Uses the chat text ids (isOnGuildWarUI false) and adds each message to the chat list as
		/// its own system entry.
		/// </summary>
		public void SendToChat(List<ClientGuildWarMsg> list)
		{
			for(int i = 0, length = list.Count; i < length; i++)
			{
				SendToChatWindow(ConvertServerWarMessage(list[i], false));
			}
		}

		/// <summary>
		/// Builds a system chat entry whose sender name, photo and level come from the guild, so
		/// _myGuildInfo must be set.
		/// </summary>
		private void SendToChatWindow(string word)
		{
			string title = "<type:"+5+">";

			ClientChatInfo clientChatInfo = new ClientChatInfo();
			
			clientChatInfo.chatType = 3;
			clientChatInfo.srcCharId = 0;
			clientChatInfo.srcName = Encoding.UTF8.GetBytes(_myGuildInfo.name);
			clientChatInfo.srcPhoto = _myGuildInfo.photo;
			clientChatInfo.srcLevel = _myGuildInfo.techLevel;
			clientChatInfo.vipLevel = 0;
			clientChatInfo.issystem = 1;
			clientChatInfo.sendTime = Encoding.UTF8.GetBytes(TimeUtil.FormatTimeToMS(GameProxy.instance.ServerTimeTicksSEC));

			clientChatInfo.chatTxt = Encoding.UTF8.GetBytes(title + word); //指明为军团战聊天消息
			
			ChatProxy.instance.AddChatList(clientChatInfo);
		}

		public void RefreshWarEndMessages(ClientGuildWarEndMsg msg)
		{
			_warMessages.Add(ConvertServerWarEndMessage(msg));
		}

		/// <summary>
		/// After trimming, an empty entry is added ahead of the batch, which sets these end results
		/// apart from earlier lines.
		/// </summary>
		public void RefreshWarEndMessages(List<ClientGuildWarEndMsg> list)
		{//中断强攻返回
			if(list.Count + _warMessages.Count > MAX_MESSAGE_COUNT)
			{
				_warMessages.RemoveRange(0, list.Count + _warMessages.Count - MAX_MESSAGE_COUNT);
			}
			_warMessages.Add(string.Empty);
			for(int i = 0, length = list.Count; i < length; i++)
			{
				_warMessages.Add(ConvertServerWarEndMessage(list[i]));
			}
		}

		/// <summary>
		/// The id is chosen by attack side and by outcome, with separate id sets for the war screen
		/// and for chat; the defence texts take fewer arguments.
		/// </summary>
		string ConvertServerWarMessage(ClientGuildWarMsg clientGuildWarMsg, bool isOnGuildWarUI)
		{	//逻辑问题，如果玩家掉线中断，每一分钟系统会回消息。估计重连之后会回个什么东西。

			string str = null;
			if(clientGuildWarMsg.is_attack)
			{	//比如，X发动了对Z公会的攻击，Y协助攻击，战况如下：Z玩家为领土甲贡献X经验！攻击方还剩余n人！
				//&& 空 & 。字段。 基本保证不重复。
				if(clientGuildWarMsg.is_attacker_win)
				{
					str = Language.GetLanguageById( (uint)(isOnGuildWarUI ? 14448003 : 14448103), 
					                               clientGuildWarMsg.attacker_name,
					                               clientGuildWarMsg.enemy_guild_name,
					                               clientGuildWarMsg.defender_name,
					                               clientGuildWarMsg.exp,
					                               clientGuildWarMsg.attacker_total,
					                               clientGuildWarMsg.attacker_win); //这个时候服务器会发送一条结算
				}
				else
				{
					str = Language.GetLanguageById( (uint)(isOnGuildWarUI ? 14448004 : 14448104), 
					                               clientGuildWarMsg.attacker_name,
					                               clientGuildWarMsg.enemy_guild_name,
					                               clientGuildWarMsg.defender_name,
					                               clientGuildWarMsg.exp,
					                               clientGuildWarMsg.attacker_total,
					                               clientGuildWarMsg.attacker_win);
				}
			}
			else
			{
				if(clientGuildWarMsg.is_attacker_win)
				{
					str = Language.GetLanguageById((uint)(isOnGuildWarUI ? 14448005 : 14448105), 
					                               clientGuildWarMsg.defender_name,
					                               clientGuildWarMsg.enemy_guild_name,
					                               clientGuildWarMsg.attacker_name,
					                               clientGuildWarMsg.exp); 
				}
				else
				{	
					str = Language.GetLanguageById((uint)(isOnGuildWarUI ? 14448006 : 14448106),
					                               clientGuildWarMsg.defender_name,
					                               clientGuildWarMsg.enemy_guild_name,
					                               clientGuildWarMsg.attacker_name);
				}
			}
			return str;
		}

		/// <summary>
		/// Attack and defence summaries take the same four arguments and differ only in text id.
		/// </summary>
		string ConvertServerWarEndMessage(ClientGuildWarEndMsg msg)
		{	
			string str = null;
			if(msg.is_attack)
			{	//比如，X发动了对Z公会的攻击，Y协助攻击，战况如下：Z玩家为领土甲贡献X经验！攻击方还剩余n人！
				//&& 空 & 。字段。 基本保证不重复。
				str = Language.GetLanguageById(14448008, 
				                               msg.enemy_guild_name,
				                               msg.exp,
				                               msg.attack_total,
				                               msg.attack_win); 
			}
			else
			{
				str = Language.GetLanguageById(14448007,
				                               msg.enemy_guild_name,
				                               msg.exp,
				                               msg.attack_total,
				                               msg.attack_win);
			}
			return str;
		}
		#endregion

		#region SkillSetting
		internal void SetMyGuildSkills(List<GuildSkill> myGuildSkills)
		{
			SetSkillLevels(myGuildSkills, ref _myGuildSkillLevel, true);
		}

		/// <summary>
		/// Builds one level per skill id from 1 to the configured total, 0 where absent. With 4
		/// skills and {id 2 lv 3, id 4 lv 1} the result is [0,3,0,1]. The stored totals are
		/// recomputed only when shouldChangeData is set.
		/// </summary>
		void SetSkillLevels(List<GuildSkill> guildSkills, ref List<uint> clientSkillLevel, bool shouldChangeData)
		{	//可以只计算，不改变外部值
			clientSkillLevel.Clear();

			bool exist = false;
			for(int i = 1, length = GuildSkillData.GetTotalTechNum(); i <= length; i++)
			{
				exist = false;
				for(int j = 0, innerLength = guildSkills.Count; j < innerLength; j++)
				{	//每一个技能我有几级
					if(guildSkills[j].id == i)
					{
						clientSkillLevel.Add(guildSkills[j].level);
						exist = true;
						break;
					}
				}

				if(!exist)
				{	//每一个技能我没用几级
					clientSkillLevel.Add(0);
				}
			}

			//这样的解决方案虽然烂，但是数据库是这样糟糕的。我们个个都这么写= =
			if(shouldChangeData)
			{
				RefreshGuildSkillBonusProp(MyGuildSkillLevel, ref _guildTechPropAddBonus, ref _guildTechPropPercentBonus, true);
			}
		}

		/// <summary>
		/// skillId is 1-based; 0 or a value past the unlock list throws.
		/// </summary>
		internal bool GuildSkillUnlocked(byte skillId)
		{
			return MyGuildInfo.guildSkillUnlocked[skillId - 1];
		}
		#endregion

		internal void RefreshGuildWarMsg(List<ClientGuildWarMsg> list, bool p)
		{
		}
	}
}
