/*
 * Keeps the client-side progress state for story chapters and activity maps, and turns server
 * replies into local state and events. ParsePlayerAllMapInfo builds chapter and activity entries
 * from static config data and copies the server's per-map stars and counts onto them.
 * FixPlayerAllMapInfo then recomputes every chapter and map lock, and SetLatestChapterID records
 * the furthest open chapter for each of Normal, Hard and Epic. Most lookups read the two shared
 * dictionaries and throw while they are unbuilt, so the parse step has to run first. Daily
 * remaining counts come from the VIP table minus usage counts read from GameProxy, and the small
 * notify methods forward server results to subscribers.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map;
using Zenlavio.Protocol;
using GameBase.ResMgr;
using UnityEngine;
using Zenlavio.Vip.Model;

namespace Zenlavio.Map.Model
{
	/// <summary>
	/// Reached through the static instance set in Awake; only one component of this type may exist
	/// at a time.
	/// </summary>
	public class MapProxy : MonoBehaviour
	{
		/// <summary>
		/// Raised by ChallengeRet for any request type other than EBattleReqType.BATTLE, with the
		/// map ID, hero experience and reward list it received.
		/// </summary>
		public delegate void ChallengeRetHandler(uint uiMapID, uint uiHeroExp, List<GameResData> gameResDataList);
		public ChallengeRetHandler Event_ChallengeRetHandler;

		/// <summary>
		/// Raised by ChallengeRes with the map ID; the null check there lets it run with no
		/// subscriber.
		/// </summary>
		public delegate void ChallengeResHandler(uint uiMapID);
		public ChallengeResHandler Event_ChallengeResHandler;

        public delegate void ChangeFormation(List<uint> listSortieHeroID);
        public ChangeFormation Event_ChangeFormationHandler;

        /// <summary>
        /// Raised by SetPlayerActivityInfo after the activity's open flag is updated, passing the
        /// raw open value rather than the bool.
        /// </summary>
        public delegate void ActivityNotify(uint uiActivityID, uint uiOpen);
        public ActivityNotify Event_ActivityNotifyHandler;

        /// <summary>
        /// Raised by ResetMapEvaluationTimes after the map's reset and challenge counts have been
        /// overwritten.
        /// </summary>
        public delegate void ResetMapEvaluationTimesHandler(uint mapID);
        public ResetMapEvaluationTimesHandler Event_ResetMapEvaluationHandler;

        public delegate void GetChapterRewardSuccessHandler(uint chapterID, uint chestIndex);
        public GetChapterRewardSuccessHandler Event_GetChapterRewardSuccessHandler;

        public delegate void BuyActivityMapTimesSuccessHandler();
        public BuyActivityMapTimesSuccessHandler Event_BuyActivityMapTimesSuccessHandler;

        /// <summary>
        /// Invoked at the end of both daily reset methods, after their values are stored.
        /// </summary>
        public Action DailyRefreshHandler;

		/// <summary>
		/// Chapter entries keyed by chapter ID, created lazily by InitTempletChapterInfo; while it
		/// is null, GetChapterInfo, GetMapInfo and GetChapterInfoList throw.
		/// </summary>
		private Dictionary<uint,ChapterInfo> m_dictChapterInfo;
		/// <summary>
		/// Activity entries keyed by festivityID; map lookups for the Activity and GodChallenge
		/// subtypes use a map's chapterID as this key.
		/// </summary>
		private Dictionary<uint,ActivityInfo> m_dictActivityInfo;
		/// <summary>
		/// Set by Awake; a second instance throws there instead of replacing it.
		/// </summary>
		public static MapProxy instance;

        /// <summary>
        /// Set by SetLatestChapterID when recording is on and the furthest open chapter of that
        /// type moves; the three flags are cleared together only by HasShownNewChapterUnlockEffect.
        /// </summary>
        private bool _hasNewNormalChapterUnlocked;
        private bool _hasNewHardChapterUnlocked;
        private bool _hasNewEpicChapterUnlocked;

        /// <summary>
        /// Filled by ResetEliteStageRemainTimes and zero until it runs.
        /// </summary>
        private uint _eliteStageRemainTimes;
        private uint _eliteStageDailyTimes;

        /// <summary>
        /// Filled by ResetEpicStageRemainTimes and zero until it runs.
        /// </summary>
        private uint _epicStageRemainTimes;
        private uint _epicStageDailyTimes;

        /// <summary>
        /// Set by ChallengeRet from the challenged map ID; it is null when GetMapInfo finds no map.
        /// </summary>
        private MapInfo _currentBattleMap;

        /// <summary>
        /// Furthest open chapter per type from the last SetLatestChapterID run; zero until the
        /// first run, and a zero value keeps that first run from raising any unlock flag.
        /// </summary>
        private uint _lastNormalChapterID;
        private uint _lastHardChapterID;
        private uint _lastEpicChapterID;

        public uint EliteStageRemainTimes
        {
            get { return _eliteStageRemainTimes; }
        }

        public uint EliteStageDailyTimes
        {
            get { return _eliteStageDailyTimes; }
        }

        public uint EpicStageRemainTimes
        {
            get { return _epicStageRemainTimes; }
        }

        public uint EpicStageDailyTimes
        {
            get { return _epicStageDailyTimes; }
        }

        public bool HasNewNormalChapterUnlocked
        {
            get { return _hasNewNormalChapterUnlocked; }
        }

        public bool HasNewHardChapterUnlocked
        {
            get { return _hasNewHardChapterUnlocked; }
        }

        public bool HasNewEpicChapterUnlocked
        {
            get { return _hasNewEpicChapterUnlocked; }
        }

        public MapInfo CurrentBattleMapInfo
        {
            get { return _currentBattleMap; }
        }

		/// <summary>
		/// Throwing leaves the first instance in place, because this Awake stops before it reaches
		/// the assignment to instance.
		/// </summary>
		private void Awake()
		{
			if ( null != instance ) 
			{
				throw new Exception("MapProxy must be singleton.");
			}
			instance = this;

		}

		// Use this for initialization
		void Start ()
		{
		}

		/// <summary>
		/// Creates one ChapterInfo per ChapterData row. With no rows it returns before creating the
		/// dictionary, so the dictionary stays null and the getters keep throwing. For a duplicate
		/// chapterID the first row wins, since ContainsKey skips the later ones.
		/// </summary>
		private void InitTempletChapterInfo()
		{
			// 章节
			List<ChapterData> listData = new List<ChapterData>( ChapterData.GetChapterDataDic().Values );
			if( null == listData || listData.Count <= 0 )
			{
				return;
			}
			if( null == m_dictChapterInfo )
			{
				m_dictChapterInfo = new Dictionary<uint,ChapterInfo>();
			}
			int iLen = listData.Count;
			uint uiChapterID = 0;
			for( int i=0; i<iLen; ++i )
			{
				uiChapterID = listData[i].chapterID;
				ChapterInfo chapterInfo = new ChapterInfo(uiChapterID);
				if( false == m_dictChapterInfo.ContainsKey(uiChapterID) )
				{
					m_dictChapterInfo.Add(uiChapterID,chapterInfo);
				}
			}
		}

		/// <summary>
		/// Same pattern as the chapter builder, keyed by festivityID; an empty config leaves the
		/// dictionary null and duplicates keep their first row.
		/// </summary>
		private void InitTempletActivityInfo()
		{
			// 活动
			List<ActivityData> listData = new List<ActivityData>( ActivityData.GetActivityDataDic().Values );
			if( null == listData || listData.Count <= 0 )
			{
				return;
			}
			if( null == m_dictActivityInfo )
			{
				m_dictActivityInfo = new Dictionary<uint,ActivityInfo>();
			}

			int iLen = listData.Count;
			uint uiActivityID = 0;
			for( int i=0; i<iLen; ++i )
			{
				uiActivityID = listData[i].festivityID;
				ActivityInfo activityInfo = new ActivityInfo(uiActivityID);
				if( false == m_dictActivityInfo.ContainsKey(uiActivityID) )
				{
					m_dictActivityInfo.Add(uiActivityID,activityInfo);
				}
			}
		}

        /// <summary>
        /// 设置玩家服务端地图信息
        /// </summary>
        /// <param name="listSvrMapInfo">服务器地图信息</param>
        private void SetPlayerAllMapAndActivityInfo(List<ClientInstanceEvaluation> listSvrMapInfo)
        {
            ClientInstanceEvaluation svrMapInfo = null;
            MapInfo mapInfo = null;
            ChapterInfo chapterInfo = null;
            ActivityInfo activityInfo = null;
            // Copies each server record onto the map found by instanceId and skips records whose
            // map is unknown. Stars are always stored, but Normal, Hard and Epic maps take counts
            // and are unlocked only when evaluation is above zero. Example: a Hard map with
            // evaluation 2 gets its counts, is unlocked, and clears m_bHardLock on its chapter;
            // the same map with evaluation 0 only has its star value set to 0.
            int iLen = listSvrMapInfo.Count;
            for (int i = 0; i < iLen; ++i)
            {
                svrMapInfo = listSvrMapInfo[i];
                mapInfo = GetMapInfo(svrMapInfo.instanceId);
                if (null != mapInfo)
                {
                    mapInfo.m_uiStar = svrMapInfo.evaluation;
                    switch (mapInfo.data.mapSubType)
                    {
                        // These maps also copy their count onto the activity found by the map's
                        // chapterID, so when an activity has several maps the last one in the list
                        // sets the activity's count.
                        case EMapSubType.Activity:
                        case EMapSubType.GodChallenge:
                            mapInfo.m_uiChallengeTimes = svrMapInfo.challengeTimes;
                            activityInfo = GetActivityInfo(mapInfo.data.chapterID);
                            if (null != activityInfo)
                            {
                                activityInfo.m_uiChallengeTimes = svrMapInfo.challengeTimes;
                            }
                            activityInfo = null;
                            break;
                        case EMapSubType.Normal:
                        case EMapSubType.Hard:
                        case EMapSubType.Epic:
                            if (svrMapInfo.evaluation > 0)
                            {
                                mapInfo.m_uiChallengeTimes = svrMapInfo.challengeTimes;
                                mapInfo.m_uiResetTimes = svrMapInfo.resetTimes;
                                mapInfo.m_bLock = false;
                                //如果有星级，解锁这个章节(就是消除这个章节小箱子上的锁)
                                chapterInfo = GetChapterInfo(mapInfo.data.chapterID);
                                if (null != chapterInfo)
                                {
                                    switch (mapInfo.data.mapSubType)
                                    {
                                        case EMapSubType.Normal:
                                            chapterInfo.m_bNormalLock = false;
                                            break;
                                        case EMapSubType.Hard:
                                            chapterInfo.m_bHardLock = false;
                                            break;
                                        case EMapSubType.Epic:
                                            chapterInfo.m_bEpicLock = false;
                                            break;
                                    }
                                }
                                chapterInfo = null;
                            }
                            break;
                    }
                }
                svrMapInfo = null;
                mapInfo = null;
            }
        }

        /// <summary>
        /// 修正用户所有地图，就是计算用户章节，地图（开启状态），以及前置地图
        /// </summary>
        /// <param name="shouldRecordDataChange">检测到地图解锁是否记录数据变更（解锁特效用）</param>
        public void FixPlayerAllMapInfo(bool shouldRecordDataChange)
        {
            // The lazy builds let this run before ParsePlayerAllMapInfo; every chapter lock flag
            // is then recomputed from scratch on each call.
            if (null == m_dictChapterInfo)
            {
                InitTempletChapterInfo();
            }
            if (null == m_dictActivityInfo)
            {
                InitTempletActivityInfo();
            }
            // 先按顺序解锁章节，解锁的条件是该章节前所有章节地图都已通过
            // 再检查该章节下的地图，将解锁的地图加入解锁列表
            uint uiUserLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            // The player's level is passed to every FixMapLock call below.
            List<ChapterInfo> listChapterInfo = GetChapterInfoList();
            int iChapterLen = listChapterInfo.Count;
            // Walks chapters in GetChapterInfoList order, so each chapter's flags depend on the
            // chapter sorted before it. Example for the chapter at index 2: Normal opens once the
            // chapter at index 1 has cleared Normal; Hard opens only once index 1 has cleared Hard
            // and index 2 has cleared Normal, so clearing the earlier chapter's Hard alone leaves
            // it locked.
            for (int i = 0; i < iChapterLen; ++i)
            {
                ChapterInfo cI = listChapterInfo[i];
                cI.m_bNormalLock = true;
                if (i == 0)
                {
                    //第一章的章节默认是开启的
                    cI.m_bNormalLock = false;
                    cI.m_bHardLock = !cI.IsChapterClear(EMapSubType.Normal);
                    cI.m_bEpicLock = !cI.IsChapterClear(EMapSubType.Normal);
                }
                else
                {
                	// 一章的章节只要之前章节通关就开启
					// 二章的普通章节只要一章的普通章节已经通关则解锁
					// 二章的困难章节只要一章的困难章节已经通关并且该章节普通已经通关则解锁
					// 二章的史诗章节只要一章的章节史诗章节已经通关并且该章节普通已经通关则解锁
                    cI.m_bNormalLock = !listChapterInfo[i-1].IsChapterClear(EMapSubType.Normal);
                    cI.m_bHardLock = !(listChapterInfo[i-1].IsChapterClear(EMapSubType.Hard) && cI.IsChapterClear(EMapSubType.Normal));
                    cI.m_bEpicLock = !(listChapterInfo[i-1].IsChapterClear(EMapSubType.Epic) && cI.IsChapterClear(EMapSubType.Normal));
                }
                // Map locks for each subtype are set after the chapter flags above, with the
                // player's level and the record flag passed through.
                cI.FixMapLock(EMapSubType.Normal, uiUserLevel, shouldRecordDataChange);
                cI.FixMapLock(EMapSubType.Hard, uiUserLevel, shouldRecordDataChange);
                cI.FixMapLock(EMapSubType.Epic, uiUserLevel, shouldRecordDataChange);
            }
            // Runs last so it reads the lock flags just computed; it looks chapters up by ID from
            // 1 to Count, not by the sorted order used in the loop.
            SetLatestChapterID(shouldRecordDataChange);
        }

		/// <summary>
		/// 修正用户所有活动地图，就是计算用户活动，地图的开启状态
		/// </summary>
		/// <param name="activityInfos">Activity infos.</param>
		/// <param name="forceReset">If set to <c>true</c> force reset (使用重置数据中protobuf不会存储的各种次数).</param>
		public void FixPlayerAllActivityMapInfo( List<ClientFestivityInfo> activityInfos = null, bool forceReset=false )
		{
			// Each activity's map locks are refreshed against the player's level first. Passing a
			// list, or forceReset true, zeroes every activity's challenge count before the list
			// values go in, so an activity absent from the list ends at 0. Example: activities 1
			// and 2 at counts 3 and 4, with a list holding only festivityId 1 and enterCount 2,
			// end at 2 and 0.
			uint uiUserLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
			ActivityInfo activityInfo;
			foreach (var item in m_dictActivityInfo.Values)
			{
				activityInfo = item;
				activityInfo.FixMapLock(uiUserLevel);

				if(null != activityInfos || forceReset)
				{
					activityInfo.m_uiChallengeTimes = 0;
				}
			}

			if(null != activityInfos)
			{
				ActivityInfo activityInfo2;
				int len = activityInfos.Count;
				for (int i = 0; i < len; i++) {
					// Every festivityId in the list must already be a key, because the indexer
					// throws KeyNotFoundException otherwise.
					activityInfo2 = m_dictActivityInfo[activityInfos[i].festivityId];
					activityInfo2.m_uiChallengeTimes = activityInfos[i].enterCount;
				}
			}
		}

		/// <summary>
		/// 根据活动Id减少活动剩余次数
		/// </summary>
		/// <param name="chapterId">Chapter identifier.</param>
		/// <param name="times">Times.</param>
		public void ReduceActivityChapterRemainTimes(uint chapterId, uint times = 1)
		{
			// Adds times to the used count kept in m_uiChallengeTimes, but only while that count
			// is below the activity's configured enterCount. Example: with enterCount 3, a used
			// count of 2 becomes 3, and a later call at 3 leaves it unchanged. chapterId must be
			// an existing activity key, or the indexer throws.
			var act = m_dictActivityInfo[chapterId];
			if(act.m_uiChallengeTimes < act.data.enterCount)
			{
				act.m_uiChallengeTimes += times;
			}
		}

		/// <summary>
		/// 获取章节信息
		/// </summary>
		/// <returns>The chapter info.</returns>
		/// <param name="uiChapterID">Ui chapter I.</param>
		public ChapterInfo GetChapterInfo(uint uiChapterID)
		{
			// An unknown ID returns null, while an unbuilt dictionary throws, so callers can tell
			// missing setup apart from a missing chapter.
			if( null == m_dictChapterInfo )
			{
				throw new Exception("MapProxy's chapter info dict is null.");
			}
			ChapterInfo chapterInfo = null;
			m_dictChapterInfo.TryGetValue(uiChapterID, out chapterInfo);
			return chapterInfo;
		}

		/// <summary>
		/// Gets the activity info.
		/// </summary>
		/// <returns>The activity info.</returns>
		/// <param name="uiActivityID">Ui activity I.</param>
		public ActivityInfo GetActivityInfo(uint uiActivityID)
		{
			if( null == m_dictActivityInfo )
			{
				throw new Exception("MapProxy's activity info dict is null.");
			}
			ActivityInfo activityInfo = null;
			m_dictActivityInfo.TryGetValue(uiActivityID, out activityInfo);
			return activityInfo;
		}

		/// <summary>
		/// Gets the map info.
		/// </summary>
		/// <returns>The map info.</returns>
		/// <param name="uiMapID">Ui map I.</param>
		public MapInfo GetMapInfo(uint uiMapID)
		{
			// Reads the map's subtype and chapterID from MapData, then fetches the map from the
			// matching per-subtype dictionary of its chapter or activity. Returns null when
			// MapData has no such map, when a Normal map's chapter is missing, and for subtypes
			// with no case that assigns a map. Inside a found chapter or activity the map ID must
			// be a key, since the indexers throw otherwise.
			if( null == m_dictChapterInfo )
			{
				throw new Exception("MapProxy's chapter info dict is null.");
			}
			MapInfo mapInfo = null;
			MapData data = MapData.GetMapData(uiMapID);
			if(null == data)
			{
				return null;
			}
			switch (data.mapSubType) {
			case EMapSubType.Normal:
				{
					ChapterInfo chapterInfo = GetChapterInfo(data.chapterID);
					if( null == chapterInfo )
					{
						return null;
					}
					mapInfo = chapterInfo.m_dictNormalMap[uiMapID];
				}
				break;
			case EMapSubType.Hard:
				{
					ChapterInfo chapterInfo = GetChapterInfo(data.chapterID);
					mapInfo = chapterInfo.m_dictHardMap[uiMapID];
				}
				break;
			case EMapSubType.Epic:
				{
					ChapterInfo chapterInfo = GetChapterInfo(data.chapterID);
					mapInfo = chapterInfo.m_dictEpicMap[uiMapID];
				}
				break;
			case EMapSubType.Activity:
			case EMapSubType.GodChallenge:
				{
					ActivityInfo activityInfo = GetActivityInfo(data.chapterID);
					mapInfo = activityInfo.m_dictMapInfo[uiMapID];
				}
				break;
			case EMapSubType.ServerJiFenWar:
				break;
			case EMapSubType.ServerZhengbaWar:
				break;
			case EMapSubType.SearchDragonPlayer:
				break;
			case EMapSubType.SearchDragonBoss:
				break;
			default:
				break;
			}
			return mapInfo;
		}

		/// <summary>
		/// Gets the chapter info list.
		/// </summary>
		/// <returns>The chapter info list.</returns>
		public List<ChapterInfo> GetChapterInfoList()
		{
			if( null == m_dictChapterInfo )
			{
				throw new Exception("MapProxy's chapter info dict is null.");
			}
			// A new list on every call, sorted with MapUtil.CompareChapterInfo; reordering it
			// leaves the dictionary alone, but its entries are the stored ChapterInfo objects, so
			// editing them edits the stored state.
			List<ChapterInfo> listResult = new List<ChapterInfo>( m_dictChapterInfo.Values );
			listResult.Sort(MapUtil.CompareChapterInfo);
			return listResult;
		}

		/// <summary>
		/// Gets the activity info list.
		/// </summary>
		/// <returns>The activity info list.</returns>
		public List<ActivityInfo> GetActivityInfoList()
		{
			if( null == m_dictActivityInfo )
			{
				throw new Exception("MapProxy's activity info dict is null.");
			}
			// Dictionary order is kept as is; no sorting is done here.
			return new List<ActivityInfo>( m_dictActivityInfo.Values );
		}

		/// <summary>
		/// Gets the map info list.
		/// </summary>
		/// <returns>The map info list.</returns>
		/// <param name="uiChapterID">Ui chapter I.</param>
		/// <param name="subType">EMapSubType.</param>
		public List<MapInfo> GetMapInfoList(uint uiChapterID, EMapSubType subType)
		{
			// Both dictionaries are required even for a subtype that reads only one of them.
			// Returns null for a missing chapter or activity and for any other subtype; the maps
			// come back in dictionary order.
			if( null == m_dictChapterInfo || null == m_dictActivityInfo )
			{
				throw new Exception("MapProxy's chapter or activity info dict is null.");
			}
			List<MapInfo> listResult = null;
			switch (subType) {
			case EMapSubType.Normal:
			{
				ChapterInfo chapterInfo = GetChapterInfo(uiChapterID);
				if( null == chapterInfo )
				{
					return null;
				}
				listResult = new List<MapInfo>( chapterInfo.m_dictNormalMap.Values );
				break;
			}
			case EMapSubType.Hard:
			{
				ChapterInfo chapterInfo = GetChapterInfo(uiChapterID);
				if( null == chapterInfo )
				{
					return null;
				}
				listResult = new List<MapInfo>( chapterInfo.m_dictHardMap.Values );
				break;
			}
			case EMapSubType.Epic:
			{
				ChapterInfo chapterInfo = GetChapterInfo(uiChapterID);
				if( null == chapterInfo )
				{
					return null;
				}
				listResult = new List<MapInfo>( chapterInfo.m_dictEpicMap.Values );
				break;
			}
			case EMapSubType.Activity:
			case EMapSubType.GodChallenge:
			{
				ActivityInfo activityInfo = GetActivityInfo(uiChapterID);
				if( null == activityInfo )
				{
					return null;
				}
				listResult = new List<MapInfo>( activityInfo.m_dictMapInfo.Values );
				break;
			}
			}
			return listResult;
		}

        public uint UnlockingChapterID
        {
            get; set;
        }

		/// <summary>
		/// 查出来当前最新（前一关）章节
		/// </summary>
		/// <param name="shouldRecordDataChange">检测到地图解锁是否记录数据变更（解锁特效用）</param>
        public void SetLatestChapterID(bool shouldRecordDataChange)
        {
            // For each type, finds the first chapter ID whose lock flag is set and records the ID
            // before it as the furthest open chapter, never going below 1. Keys 1 to Count must
            // all exist, since the indexer throws on a gap. Example: with five chapters where
            // chapter 4 is the first Normal-locked one, Normal becomes 3; with recording on and a
            // previous value of 2, the Normal unlock flag is set. A type with no locked chapter
            // keeps its stored ID.
            uint uiChapterID = 1;
            Dictionary<uint, ChapterInfo> dictChapterInfo = m_dictChapterInfo;
            ChapterInfo cI;
            bool foundNormal = false, foundHard = false, foundEpic = false;
            // The loop stops early once all three types have found their first locked chapter.
            for (uint i = 1, len = (uint)dictChapterInfo.Count; i <= len; ++i)
            {
                cI = dictChapterInfo[i];
                if (cI.m_bNormalLock && !foundNormal)
                {
                    if (i > 1)
                    {
                        uiChapterID = i - 1;
                    }
                    else
                    {
                        uiChapterID = 1;
                    }
                    // The previous value must be above zero, so the first run after login never
                    // raises a flag even with recording on.
                    if (shouldRecordDataChange && _lastNormalChapterID > 0 && _lastNormalChapterID != uiChapterID)
                    {
                        _hasNewNormalChapterUnlocked = true;
                    }
                    _lastNormalChapterID = uiChapterID;
                    foundNormal = true;
                }
                if (cI.m_bHardLock && !foundHard)
                {
                    if (i > 1)
                    {
                        uiChapterID = i - 1;
                    }
                    else
                    {
                        uiChapterID = 1;
                    }
                    if (shouldRecordDataChange && _lastHardChapterID > 0 && _lastHardChapterID != uiChapterID)
                    {
                        _hasNewHardChapterUnlocked = true;
                    }
                    _lastHardChapterID = uiChapterID;
                    foundHard = true;
                }
                if (cI.m_bEpicLock && !foundEpic)
                {
                    if (i > 1)
                    {
                        uiChapterID = i - 1;
                    }
                    else
                    {
                        uiChapterID = 1;
                    }
                    if (shouldRecordDataChange && _lastEpicChapterID > 0 && _lastEpicChapterID != uiChapterID)
                    {
                        _hasNewEpicChapterUnlocked = true;
                    }
                    _lastEpicChapterID = uiChapterID;
                    foundEpic = true;
                }
                if (foundNormal && foundHard && foundEpic)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the stored furthest chapter for the type, lowered by one while that type's
        /// unlock flag is pending and the value is above 1. Example: a stored Hard value of 3 with
        /// the flag set returns 2, and returns 3 again after HasShownNewChapterUnlockEffect. Types
        /// other than the three story ones return 1.
        /// </summary>
        public uint GetLatestChapterID(EMapSubType type)
        {
            uint chapterId = 1;
            switch (type)
            {
                case EMapSubType.Normal:
                    chapterId = _lastNormalChapterID;
                    if (_hasNewNormalChapterUnlocked && chapterId > 1)
                    {
                        chapterId--;
                    }
                    break;
                case EMapSubType.Hard:
                    chapterId = _lastHardChapterID;
                    if (_hasNewHardChapterUnlocked && chapterId > 1)
                    {
                        chapterId--;
                    }
                    break;
                case EMapSubType.Epic:
                    chapterId = _lastEpicChapterID;
                    if (_hasNewEpicChapterUnlocked && chapterId > 1)
                    {
                        chapterId--;
                    }
                    break;
            }
            return chapterId;
        }

        /// <summary>
        /// One call ends the pending state for all three types at once.
        /// </summary>
        public void HasShownNewChapterUnlockEffect()
        {
            _hasNewNormalChapterUnlocked = false;
            _hasNewHardChapterUnlocked = false;
            _hasNewEpicChapterUnlocked = false;
        }

        public UInt32 GetFirstOpenActivityID()
        {
            // Tracks the lowest open ID. With no open activity the
            // result is 1.
            UInt32 result = UInt32.MaxValue;
            ActivityInfo activityInfo;
            foreach (var item in m_dictActivityInfo.Values)
            {
                activityInfo = item;
                if (activityInfo.m_bOpen && activityInfo.data.festivityID < result)
                {
                    result = activityInfo.data.festivityID;
                }
            }
            // An open activity whose ID is exactly UInt32.MaxValue also yields 1, because that
            // value doubles as the not-found marker.
            return result == UInt32.MaxValue ? 1 : result;
        }

		/// <summary>
		/// 当前各个地图的剩余次数
		/// </summary>
		/// <param name="type">地图的类型</param>
		/// <param name="remainTimes">剩余次数</param>
		/// <param name="totalTimes">总次数</param>
		public void CalTotalRemainTimes( EMapSubType type, out uint remainTimes, out uint totalTimes, out bool shouldShowRemainTimes )
		{
			// Outputs start at 0 and false, so Normal and any unlisted type report nothing to
			// show; Hard and Epic copy the values stored by the reset methods.
			remainTimes = 0;
			totalTimes = 0;
			shouldShowRemainTimes = false;
			switch (type) {
			case EMapSubType.Normal:
				shouldShowRemainTimes = false;
				break;
			case EMapSubType.Hard:
				shouldShowRemainTimes = true;
				totalTimes = EliteStageDailyTimes;
				remainTimes = EliteStageRemainTimes;
				break;
			case EMapSubType.Epic:
				shouldShowRemainTimes = true;
				totalTimes = EpicStageDailyTimes;
				remainTimes = EpicStageRemainTimes;
				break;
			case EMapSubType.Activity:
				shouldShowRemainTimes = true;
				// Activity remaining is VIP hero map times plus bought times minus shares. The
				// uint subtraction wraps below zero, and the check below turns any result above
				// 999 into 0. Example: 5 + 1 - 7 wraps to 4294967295 and is reported as 0. Total
				// is the VIP value alone, so remaining can exceed total after purchases, as in 5 +
				// 2 - 0 = 7 against a total of 5.
				VipData vipData = VipData.GetVipData( GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel) );
				// 找回体力的次数在活动地图的次数里面
				// 要减去分享次数
				remainTimes = vipData.heroMapTimes + GameProxy.instance.GetBuyTimes( ERefershType.BuyMapTimes ) - GameProxy.instance.PlayerInfo.heroMapShareCount;
				// 分享无敌了
				if( remainTimes > 999 )
				{
					remainTimes = 0;
				}
				totalTimes = vipData.heroMapTimes;
				break;
			case EMapSubType.GodChallenge:
                shouldShowRemainTimes = true;
                VipData vipDataGodChallenge = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
                // Same pattern as Activity, with the used count from GetRefreshCount taking the
                // place of shares and the same check turning a wrapped result into 0.
                remainTimes = vipDataGodChallenge.godChallengeMapTimes + GameProxy.instance.GetBuyTimes(ERefershType.GodChallengeMapTimes) - GameProxy.instance.GetRefreshCount(ERefershType.GodChallengeMapTimes);
                if (remainTimes > 999)
                {
                    remainTimes = 0;
                }
                totalTimes = vipDataGodChallenge.godChallengeMapTimes;
                break;
			}
		}

		/// <summary>
		/// 角色进入游戏时解析服务端返回的所有地图信息
		/// </summary>
		/// <param name="listSvrMapInfo">List svr map info.</param>
        public void ParsePlayerAllMapInfo(List<ClientInstanceEvaluation> listSvrMapInfo)
		{
			// Entry point at login: build the templates if missing, copy the server data, then
			// recompute locks with recording off so progress that already existed raises no unlock
			// flags. The templates have to come first, because SetPlayerAllMapAndActivityInfo
			// finds maps through the dictionaries.
			if( null == m_dictChapterInfo )
			{
				InitTempletChapterInfo();
			}
			if( null == m_dictActivityInfo )
			{
				InitTempletActivityInfo();
			}
			SetPlayerAllMapAndActivityInfo(listSvrMapInfo);
			FixPlayerAllMapInfo(false);
		}

		/// <summary>
		/// Sets the player activity info.
		/// </summary>
		/// <param name="uiActivityID">Ui activity I.</param>
		/// <param name="uiOpen">Ui open.</param>
		public void SetPlayerActivityInfo(uint uiActivityID, uint uiOpen)
		{
			ActivityInfo activityInfo = GetActivityInfo (uiActivityID);
			// Only the value 1 opens the activity, and any other value closes it; the ID must
			// match an activity, because GetActivityInfo returns null for an unknown ID.
			activityInfo.m_bOpen = (uiOpen == 1 ? true : false);
            // Event
            if (null != Event_ActivityNotifyHandler)
            {
                Event_ActivityNotifyHandler(uiActivityID, uiOpen);
            }
		}

		/// <summary>
		/// Sends the cha ret.
		/// </summary>
		/// <param name="uiMapID">Ui map I.</param>
		/// <param name="uiHeroExp">Ui hero exp.</param>
		/// <param name="gameResDataList">Game res data list.</param>
        public void ChallengeRet(ClientBattlePlayer myCbp, uint uiMapID, uint uiHeroExp, List<GameResData> gameResDataList, EBattleReqType battleReqType)
        {
            // Stored for every request type. For BATTLE, a BattleStartInfo is built locally with a
            // fresh random seed and handed to GameController, and no event is raised; any other
            // type raises Event_ChallengeRetHandler instead. The int form of Random.Range leaves
            // Int32.MaxValue out of the seed range.
            _currentBattleMap = GetMapInfo(uiMapID);
            if (battleReqType == EBattleReqType.BATTLE)
            {
                // 吼住，客户端自己写战斗数据
                BattleStartInfo battleStartInfo = new BattleStartInfo();
                // 随机种子
                battleStartInfo.randomSeed = UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue);
                battleStartInfo.mapData = MapData.GetMapData(uiMapID);
                battleStartInfo.mySoldierInfoList = new List<BattleSoldierInfo>();
                battleStartInfo.rewardHeroExp = uiHeroExp;
                battleStartInfo.rewardGameResDataList = gameResDataList;
                battleStartInfo.eMapSubType = _currentBattleMap.data.mapSubType;
                battleStartInfo.enemyFightingCapacity = battleStartInfo.mapData.recommendFightCapacity;
                // The battle layout is loaded from a path built from the map ID; for example, map
                // 1203 loads config/battle_map_data/1203.
                battleStartInfo.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);
                // 设置战斗属性.
                BattleUtil.ParseClientBattlePlayer(myCbp, null, ref battleStartInfo, battleStartInfo.eMapSubType, null);
                // ParseClientBattlePlayer has already filled the player's side through the ref
                // argument before the info is published here.
                GameController.instance.BattleStartInfo = battleStartInfo;
            }
            else
            {
                Event_ChallengeRetHandler(uiMapID, uiHeroExp, gameResDataList);
            }
        }

        /// <summary>
        /// Sends the cha res.
        /// </summary>
        /// <param name="uiMapID">Ui map I.</param>
        public void ChallengeRes(uint uiMapID)
        {
            if (null != Event_ChallengeResHandler)
            {
                Event_ChallengeResHandler(uiMapID);
            }
        }

        /// <summary>
        /// Changes the formation success.
        /// </summary>
        /// <param name="listSortieHeroID">List sortie hero I.</param>
        public void ChangeFormationSuccess(List<uint> listSortieHeroID)
        {
            if (null != Event_ChangeFormationHandler)
            {
                Event_ChangeFormationHandler(listSortieHeroID);
            }
        }

        /// <summary>
        /// Resets the map evaluation times.
        /// </summary>
        /// <param name="mapID">Map I.</param>
        /// <param name="resetTimes">Reset times.</param>
        public void ResetMapEvaluationTimes(uint mapID, uint resetTimes, uint challengeTimes)
        {
            // Both counts are overwritten with the server values rather than added to, then
            // subscribers are notified.
            MapInfo mapInfo = GetMapInfo(mapID);
            mapInfo.m_uiResetTimes = resetTimes;
            mapInfo.m_uiChallengeTimes = challengeTimes;
            if (null != Event_ResetMapEvaluationHandler)
            {
                Event_ResetMapEvaluationHandler(mapID);
            }
        }

        public void GetChapterRewardSuccess(uint chapterID, uint chestIndex)
        {
            if (null != Event_GetChapterRewardSuccessHandler)
            {
                Event_GetChapterRewardSuccessHandler(chapterID, chestIndex);
            }
        }

        public void BuyActivityMapTimesSuccess()
        {
            if (null != Event_BuyActivityMapTimesSuccessHandler)
            {
                Event_BuyActivityMapTimesSuccessHandler();
            }
        }

        /// <summary>
        /// 重置精英关卡剩余次数
        /// </summary>
        public void ResetEliteStageRemainTimes(uint todayEliteStageUsedTimes)
        {
            // The daily total comes from eliteMapMax at the current VIP level; remaining is total
            // minus used, held at 0 so the uint never wraps. Example: max 10 and 4 used give 6,
            // while 12 used give 0.
            VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
            _eliteStageDailyTimes = vipData.eliteMapMax;
            if (_eliteStageDailyTimes <= todayEliteStageUsedTimes)
            {
                _eliteStageRemainTimes = 0;
            }
            else
            {
                _eliteStageRemainTimes = vipData.eliteMapMax - todayEliteStageUsedTimes;
            }
        }

        /// <summary>
        /// 重置精英关卡剩余次数
        /// </summary>
        public void ResetEliteStageRemainTimes()
        {
            // Takes today's Hard refresh count from GameProxy as the used count.
            ResetEliteStageRemainTimes(GameProxy.instance.GetRefreshCount(ERefershType.Hard));
        }

        /// <summary>
        /// Epic version: the total comes from epicMapTimes, the used count from the Epic refresh
        /// count, and remaining is held at 0 in the same way.
        /// </summary>
        public void ResetEpicStageRemainTimes()
        {
            VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
            _epicStageDailyTimes = vipData.epicMapTimes;
            uint todayEpicStageUsedTimes = GameProxy.instance.GetRefreshCount(ERefershType.Epic);
            if (_epicStageDailyTimes <= todayEpicStageUsedTimes)
            {
                _epicStageRemainTimes = 0;
            }
            else
            {
                _epicStageRemainTimes = vipData.epicMapTimes - todayEpicStageUsedTimes;
            }
        }

        /// <summary>
        /// Recomputes the elite counts before notifying, so handlers read the new values.
        /// </summary>
        public void DailyResetEliteStageRemainTimes(uint usedTimes)
        {
            ResetEliteStageRemainTimes(usedTimes);
            if (null != DailyRefreshHandler)
            {
                DailyRefreshHandler();
            }
        }

        /// <summary>
        /// Only stores the shared count; CalTotalRemainTimes subtracts it for Activity maps on its
        /// next call.
        /// </summary>
        public void DailyResetActivityStageRemainTimes(UInt32 sharedCount)
        {
            GameProxy.instance.PlayerInfo.heroMapShareCount = sharedCount;

            if (null != DailyRefreshHandler)
            {
                DailyRefreshHandler();
            }
        }

        /// <summary>
        /// Returns localized text for five subtypes by fixed language IDs; every other subtype,
        /// Guild included, gets an empty string.
        /// </summary>
        public string GetTitleLabelText(EMapSubType type)
        {
            switch (type)
            {
                case EMapSubType.Normal:
                    return GameBase.Language.Language.GetLanguageById(14000001);
                case EMapSubType.Hard:
                    return GameBase.Language.Language.GetLanguageById(14000002);
                case EMapSubType.Epic:
                    return GameBase.Language.Language.GetLanguageById(14000015);
                case EMapSubType.Activity:
                    return GameBase.Language.Language.GetLanguageById(14000003);
                case EMapSubType.GodChallenge:
                    return GameBase.Language.Language.GetLanguageById(14000009);
                case EMapSubType.ServerJiFenWar:
                    break;
                case EMapSubType.Guild:
                    return string.Empty;
                case EMapSubType.ServerZhengbaWar:
                    break;
                case EMapSubType.SearchDragonPlayer:
                    break;
                case EMapSubType.SearchDragonBoss:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits subtypes into those whose enum value is at or below Epic and those above it, and
        /// returns true only when the two types fall in different groups.
        /// </summary>
        public bool ShouldResetGridChildren(EMapSubType prevType, EMapSubType newType)
        {
            if ((prevType <= EMapSubType.Epic && newType > EMapSubType.Epic) || (prevType > EMapSubType.Epic && newType <= EMapSubType.Epic))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for Normal, Hard or Epic when the matching chapter flag is set; any other type
        /// counts as unlocked.
        /// </summary>
        public bool ChapterIsLocked(EMapSubType type, ChapterInfo info)
        {
            return (type == EMapSubType.Normal && info.m_bNormalLock) || (type == EMapSubType.Hard && info.m_bHardLock)
                || (type == EMapSubType.Epic && info.m_bEpicLock);
        }

        /// <summary>
        /// Chooses the got flag and required star count for chest index 0, 1 or 2 of the subtype,
        /// then passes them to ChestStat with the player's star count from MapUtil; any other index
        /// or subtype returns 0.
        /// </summary>
        public byte ChapterChestStat(ChapterInfo chapter, EMapSubType subType, uint chestIndex)
        {
            UInt32 userAcquiredChapterStarCount = MapUtil.GetUserAcquiredChapterStarCount(chapter, subType);
            switch (subType)
            {
                case EMapSubType.Normal:
                    if (chestIndex == 0)
                    {
                        return ChestStat(chapter.normalCopperChestGot, userAcquiredChapterStarCount, chapter.data.normalCopperChestRequiredStarCount);
                    }
                    else if (chestIndex == 1)
                    {
                        return ChestStat(chapter.normalSilverChestGot, userAcquiredChapterStarCount, chapter.data.normalSilverChestRequiredStarCount);
                    }
                    else if (chestIndex == 2)
                    {
                        return ChestStat(chapter.normalGoldChestGot, userAcquiredChapterStarCount, chapter.data.normalGoldChestRequiredStarCount);
                    }
                    break;
                case EMapSubType.Hard:
                    if (chestIndex == 0)
                    {
                        return ChestStat(chapter.hardCopperChestGot, userAcquiredChapterStarCount, chapter.data.hardCopperChestRequiredStarCount);
                    }
                    else if (chestIndex == 1)
                    {
                        return ChestStat(chapter.hardSilverChestGot, userAcquiredChapterStarCount, chapter.data.hardSilverChestRequiredStarCount);
                    }
                    else if (chestIndex == 2)
                    {
                        return ChestStat(chapter.hardGoldChestGot, userAcquiredChapterStarCount, chapter.data.hardGoldChestRequiredStarCount);
                    }
                    break;
                case EMapSubType.Epic:
                    if (chestIndex == 0)
                    {
                        return ChestStat(chapter.epicCopperChestGot, userAcquiredChapterStarCount, chapter.data.epicCopperChestRequiredStarCount);
                    }
                    else if (chestIndex == 1)
                    {
                        return ChestStat(chapter.epicSilverChestGot, userAcquiredChapterStarCount, chapter.data.epicSilverChestRequiredStarCount);
                    }
                    else if (chestIndex == 2)
                    {
                        return ChestStat(chapter.epicGoldChestGot, userAcquiredChapterStarCount, chapter.data.epicGoldChestRequiredStarCount);
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Returns 2 when the chest was got, otherwise 1 when the star count reaches the
        /// requirement, otherwise 0. The uint and int comparison is done as long, so a negative
        /// requirement is always met. Example: not got, 9 stars and 8 required give 1.
        /// </summary>
        private static byte ChestStat(bool got, uint currCount, int requireCount)
        {
            if (got)
            {
                return 2;
            }
            else if (currCount >= requireCount)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Reads the chapter's clear flag for Normal, Hard or Epic and returns false for an unknown
        /// chapter ID; any other type returns true.
        /// </summary>
        public bool HasClearedChapterAt(uint chapterNo, EMapSubType mapType)
        {
            ChapterInfo cI;
            switch (mapType)
            {
                case EMapSubType.Normal:
                    m_dictChapterInfo.TryGetValue(chapterNo, out cI);
                    if (null != cI && cI.m_bNormalClear)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case EMapSubType.Hard:
                    m_dictChapterInfo.TryGetValue(chapterNo, out cI);
                    if (null != cI && cI.m_bHardClear)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case EMapSubType.Epic:
                    m_dictChapterInfo.TryGetValue(chapterNo, out cI);
                    if (null != cI && cI.m_bEpicClear)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
            }
            return true;
        }
	}
}
