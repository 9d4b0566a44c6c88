/*
 * Tracks one chapter's progress for the player across its Normal, Hard and Epic map sets: the maps
 * in each set, whether each set is locked or cleared, and which star chests have been claimed. The
 * constructor loads the chapter's static data, builds a MapInfo for every configured map id in
 * each set, and opens chapter 1's Normal set. Public methods switch on EMapSubType and pass the
 * matching dictionary by ref to a private helper, so all three sets share one code path. Fix
 * re-derives map locks and clear flags from stars, while the star and clear queries read
 * MapProxy's map lists instead of these dictionaries.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Vip.Model;

namespace Zenlavio.Map.Model
{
	[Serializable]
	public class ChapterInfo
	{
		public ChapterData data;

		public Dictionary<uint, MapInfo> m_dictNormalMap;

		public Dictionary<uint, MapInfo> m_dictHardMap;

		public Dictionary<uint, MapInfo> m_dictEpicMap;

		/// <summary>
		/// Set locks start true; UnlockChapterAndFirstMap stores UnlockFirstMap's result here,
		/// where false means the set is open.
		/// </summary>
		public bool m_bNormalLock = true;

		public bool m_bHardLock = true;

		public bool m_bEpicLock = true;

		/// <summary>
		/// Written by Fix from the stars of the set's last map.
		/// </summary>
		public bool m_bNormalClear;

		public bool m_bHardClear;

		public bool m_bEpicClear;

		/// <summary>
		/// Claimed flags for the three star chests of each set; HasRewardChest counts a chest only
		/// while its flag is false.
		/// </summary>
		public bool normalCopperChestGot;

		public bool normalSilverChestGot;

		public bool normalGoldChestGot;

		public bool hardCopperChestGot;

		public bool hardSilverChestGot;

		public bool hardGoldChestGot;

		public bool epicCopperChestGot;

		public bool epicSilverChestGot;

		public bool epicGoldChestGot;

		/// <summary>
		/// Snapshots of the clear flags. Fix copies all three current flags in only when it is told
		/// not to record a change, so after a recorded Fix the old and current values can differ.
		/// </summary>
		public bool m_bNormalClearOld;

		public bool m_bHardClearOld;

		public bool m_bEpicClearOld;

		public ChapterInfo(uint uiChapterID)
		{
			data = ChapterData.GetChapterData(uiChapterID);
			InitMapInfo(EMapSubType.Normal, ref m_dictNormalMap);
			InitMapInfo(EMapSubType.Hard, ref m_dictHardMap);
			InitMapInfo(EMapSubType.Epic, ref m_dictEpicMap);
			// Only chapter 1 opens a set at creation, and with the default level of uint.MaxValue
			// the level check always passes.
			if (data.chapterID == 1)
			{
				UnlockChapterAndFirstMap(EMapSubType.Normal);
			}
		}

		/// <summary>
		/// Returns the enter level of the set's first map, or 0 for an empty set or a type outside
		/// the three sets.
		/// </summary>
		public uint GetUnlockLvByType(EMapSubType type)
		{
			uint result = 0u;
			switch (type)
			{
			case EMapSubType.Normal:
				result = GetUnlockLv(ref m_dictNormalMap);
				break;
			case EMapSubType.Hard:
				result = GetUnlockLv(ref m_dictHardMap);
				break;
			case EMapSubType.Epic:
				result = GetUnlockLv(ref m_dictEpicMap);
				break;
			}
			return result;
		}

		public int GetMapIdxByType(EMapSubType type, uint uiMapID)
		{
			return data.GetMapIdx(type, uiMapID);
		}

		/// <summary>
		/// With the default uint.MaxValue every level check passes. For example, level 10 against a
		/// first map needing level 12 leaves both that map and the set locked.
		/// </summary>
		public void UnlockChapterAndFirstMap(EMapSubType type, uint uiCurPlayerLv = uint.MaxValue)
		{
			switch (type)
			{
			case EMapSubType.Normal:
				m_bNormalLock = UnlockFirstMap(ref m_dictNormalMap, uiCurPlayerLv);
				break;
			case EMapSubType.Hard:
				m_bHardLock = UnlockFirstMap(ref m_dictHardMap, uiCurPlayerLv);
				break;
			case EMapSubType.Epic:
				m_bEpicLock = UnlockFirstMap(ref m_dictEpicMap, uiCurPlayerLv);
				break;
			}
		}

		/// <summary>
		/// Types other than Normal, Hard and Epic are ignored.
		/// </summary>
		public void FixMapLock(EMapSubType type, uint uiCurPlayerLv, bool shouldRecordDataChange)
		{
			switch (type)
			{
			case EMapSubType.Normal:
				Fix(ref m_dictNormalMap, uiCurPlayerLv, shouldRecordDataChange);
				break;
			case EMapSubType.Hard:
				Fix(ref m_dictHardMap, uiCurPlayerLv, shouldRecordDataChange);
				break;
			case EMapSubType.Epic:
				Fix(ref m_dictEpicMap, uiCurPlayerLv, shouldRecordDataChange);
				break;
			}
		}

		/// <summary>
		/// Adds a MapInfo for each map id in the chapter's index order. Ids already present keep
		/// their existing entry, so a second call on a filled dictionary changes nothing.
		/// </summary>
		private void InitMapInfo(EMapSubType type, ref Dictionary<uint, MapInfo> dict)
		{
			if (dict == null)
			{
				dict = new Dictionary<uint, MapInfo>();
			}
			int mapCount = data.GetMapCount(type);
			uint num = 0u;
			for (int i = 0; i < mapCount; i++)
			{
				num = data.GetMapID(type, i);
				MapInfo value = new MapInfo(num);
				if (!dict.ContainsKey(num))
				{
					dict.Add(num, value);
				}
			}
		}

		private uint GetUnlockLv(ref Dictionary<uint, MapInfo> dict)
		{
			List<MapInfo> list = new List<MapInfo>(dict.Values);
			if (list.Count > 0)
			{
				return list[0].data.enterPlayerLv;
			}
			return 0u;
		}

		/// <summary>
		/// Returns the new lock state for the set: false after opening the first map, and true when
		/// the set is empty, the first entry is null or the level is too low.
		/// </summary>
		private bool UnlockFirstMap(ref Dictionary<uint, MapInfo> dict, uint uiCurPlayerLv = uint.MaxValue)
		{
			List<MapInfo> list = new List<MapInfo>(dict.Values);
			if (list.Count > 0)
			{
				MapInfo mapInfo = list[0];
				if (mapInfo != null)
				{
					if (uiCurPlayerLv >= mapInfo.data.enterPlayerLv)
					{
						mapInfo.m_bLock = false;
						return false;
					}
					return true;
				}
			}
			return true;
		}

		/// <summary>
		/// Recomputes every map's lock from the one before it and sets the clear flag from the last
		/// map. The first value in dict.Values is taken as the first map.
		/// </summary>
		private void Fix(ref Dictionary<uint, MapInfo> dict, uint uiCurPlayerLv, bool shouldRecordDataChange)
		{
			List<MapInfo> list = new List<MapInfo>(dict.Values);
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				MapInfo mapInfo = list[i];
				// The first map copies the set lock from the ChapterInfo that MapProxy returns for
				// the map's chapter.
				if (i == 0)
				{
					switch (mapInfo.data.mapSubType)
					{
					case EMapSubType.Normal:
						mapInfo.m_bLock = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID).m_bNormalLock;
						break;
					case EMapSubType.Hard:
						mapInfo.m_bLock = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID).m_bHardLock;
						break;
					case EMapSubType.Epic:
						mapInfo.m_bLock = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID).m_bEpicLock;
						break;
					}
				}
				else
				{
					// A later map opens once the map before it has any star. For example, stars
					// 3,0,0 give locks (set lock), false, true.
					mapInfo.m_bLock = (list[i - 1].m_uiStar == 0);
				}
			}
			// Only the last map's stars decide the clear flag, and this index expects the set to
			// hold at least one map.
			MapInfo mapInfo2 = list[count - 1];
			switch (mapInfo2.data.mapSubType)
			{
			case EMapSubType.Normal:
				if (mapInfo2.m_uiStar > 0)
				{
					m_bNormalClear = true;
				}
				else
				{
					m_bNormalClear = false;
				}
				break;
			case EMapSubType.Hard:
				if (mapInfo2.m_uiStar > 0)
				{
					m_bHardClear = true;
				}
				else
				{
					m_bHardClear = false;
				}
				break;
			case EMapSubType.Epic:
				if (mapInfo2.m_uiStar > 0)
				{
					m_bEpicClear = true;
				}
				else
				{
					m_bEpicClear = false;
				}
				break;
			}
			// When a change is not to be recorded, the snapshots are brought level with the
			// current flags.
			if (!shouldRecordDataChange)
			{
				m_bNormalClearOld = m_bNormalClear;
				m_bHardClearOld = m_bHardClear;
				m_bEpicClearOld = m_bEpicClear;
			}
		}

		/// <summary>
		/// Every map in MapProxy's list for this chapter and type must have a star, so an empty
		/// list counts as clear.
		/// </summary>
		public bool IsChapterClear(EMapSubType mapSubType)
		{
			List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(data.chapterID, mapSubType);
			int count = mapInfoList.Count;
			for (int i = 0; i < count; i++)
			{
				if (mapInfoList[i].m_uiStar <= 0)
				{
					return false;
				}
			}
			return true;
		}

		public uint UserGetStarCount(EMapSubType mapSubType)
		{
			uint num = 0u;
			List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(data.chapterID, mapSubType);
			int count = mapInfoList.Count;
			for (int i = 0; i < count; i++)
			{
				num += mapInfoList[i].m_uiStar;
			}
			return num;
		}

		/// <summary>
		/// True when the set's star total reaches any unclaimed chest's requirement.
		/// </summary>
		public bool HasRewardChest(EMapSubType mapSubType)
		{
			uint num = 0u;
			switch (mapSubType)
			{
			case EMapSubType.Normal:
				num = UserGetStarCount(EMapSubType.Normal);
				// The total is widened to long for each comparison. For example, 7 stars with an
				// unclaimed copper chest needing 5 returns true, even if silver and gold are still
				// out of reach.
				if (((long)num >= data.normalCopperChestRequiredStarCount && !normalCopperChestGot) || ((long)num >= data.normalSilverChestRequiredStarCount && !normalSilverChestGot) || ((long)num >= data.normalGoldChestRequiredStarCount && !normalGoldChestGot))
				{
					return true;
				}
				break;
			case EMapSubType.Hard:
				num = UserGetStarCount(EMapSubType.Hard);
				if (((long)num >= data.hardCopperChestRequiredStarCount && !hardCopperChestGot) || ((long)num >= data.hardSilverChestRequiredStarCount && !hardSilverChestGot) || ((long)num >= data.hardGoldChestRequiredStarCount && !hardGoldChestGot))
				{
					return true;
				}
				break;
			case EMapSubType.Epic:
				num = UserGetStarCount(EMapSubType.Epic);
				if (((long)num >= data.epicCopperChestRequiredStarCount && !epicCopperChestGot) || ((long)num >= data.epicSilverChestRequiredStarCount && !epicSilverChestGot) || ((long)num >= data.epicGoldChestRequiredStarCount && !epicGoldChestGot))
				{
					return true;
				}
				break;
			}
			return false;
		}

		/// <summary>
		/// Normal depends only on chests. Hard also counts remaining elite attempts, and Hard,
		/// Epic, Activity and GodChallenge each also need their function open.
		/// </summary>
		public bool HasReminderTips(EMapSubType mapSubType)
		{
			switch (mapSubType)
			{
			case EMapSubType.Normal:
				return HasRewardChest(mapSubType);
			case EMapSubType.Hard:
				if (HasRewardChest(mapSubType) || MapProxy.instance.EliteStageRemainTimes > 0)
				{
					if (GameProxy.instance.FunctionIsOpen(FunctionType.AdvancedCopymap, false))
					{
						return true;
					}
				}
				break;
			case EMapSubType.Epic:
				if (!HasRewardChest(mapSubType))
				{
					break;
				}
				if (GameProxy.instance.FunctionIsOpen(FunctionType.Epic, false))
				{
					return true;
				}
				break;
			case EMapSubType.Activity:
			{
				VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
				uint num = GameProxy.instance.PlayerInfo.heroMapBuyCount;
				uint num2 = GameProxy.instance.PlayerInfo.heroMapShareCount;
				// The unsigned sum wraps when the subtracted count is larger. For example, 5 + 0 -
				// 6 becomes 4294967295, which the check below turns into 0.
				uint num3 = vipData.heroMapTimes + num - num2;
				if (num3 > 999)
				{
					num3 = 0u;
				}
				if (num3 > 0 && GameProxy.instance.FunctionIsOpen(FunctionType.DailyCopymap, false))
				{
					return true;
				}
				break;
			}
			case EMapSubType.GodChallenge:
			{
				VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
				uint buyTimes = GameProxy.instance.GetBuyTimes(ERefershType.GodChallengeMapTimes);
				uint refreshCount = GameProxy.instance.GetRefreshCount(ERefershType.GodChallengeMapTimes);
				// The same wrap guard as the Activity case: results above 999 count as no
				// remaining attempts.
				uint num3 = vipData.godChallengeMapTimes + buyTimes - refreshCount;
				if (num3 > 999)
				{
					num3 = 0u;
				}
				if (num3 > 0 && GameProxy.instance.FunctionIsOpen(FunctionType.GodChallenge, false))
				{
					return true;
				}
				break;
			}
			}
			return false;
		}
	}
}
