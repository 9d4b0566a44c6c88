/*
 * Static helpers for the hero arrangement screens. They map a challenge type to a formation type
 * and that to a formation key, order heroes for the sortie and support pickers, and check whether
 * a free hero and an unlocked empty seat both exist. Each comparator returns a negative value when
 * the first hero should come first. CompareSortieHeroes and CompareSupportHeroes chain these
 * comparators as tie-breakers for use as a sort comparison. The seat checks read the player level
 * from GameProxy and the unlock levels from FunctionData rows, and hero data comes from HeroProxy.
 */
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using System;
using System.Collections.Generic;

/// <summary>
/// 仅用于编队系统中处理静态数据，如判断是否有可用武将、List排序
/// </summary>
namespace Zenlavio.Map
{
    public class ArrangeHeroUtil
    {
        /// <summary>
        /// 根据挑战类型获取出战武将编队类型
        /// </summary>
        /// <param name="challengeType"></param>
        /// <returns></returns>
        public static ESortieHeroType GetSortieHeroTypeAccordingTo(EChallengeType challengeType)
        {
            ESortieHeroType sortieHeroType = ESortieHeroType.Null;
            switch (challengeType)
            {
                case EChallengeType.maze:
                    sortieHeroType = ESortieHeroType.maze;
                    break;
                case EChallengeType.Arena:
                    sortieHeroType = ESortieHeroType.Arena;
                    break;
                case EChallengeType.Expedition:
                    sortieHeroType = ESortieHeroType.Expedition;
                    break;
                //守卫战因为没有独立的Model,需要依附其他模块, 暂时赋于阵容数据访问权
                case EChallengeType.Null:
                    sortieHeroType = ESortieHeroType.Guard;
                    break;

                // Any other challenge type maps to Null, which GetChangeFormationTypeAccordingTo
                // maps in turn to the invalid key.
                default:
                    sortieHeroType = ESortieHeroType.Null;
                    break;
            }
            return sortieHeroType;
        }

        /// <summary>
        /// 获取编队数据访问的key。
        /// </summary>
        /// <param name="sortieHeroType"></param>
        /// <returns></returns>
        public static ChangeFormationType GetChangeFormationTypeAccordingTo(ESortieHeroType sortieHeroType)
        {
            ChangeFormationType changeFormationType = ChangeFormationType.ChangeFormationType_Invalid;
            switch (sortieHeroType)
            {
                case ESortieHeroType.maze:
                    changeFormationType = ChangeFormationType.ChangeFormationType_Copy;
                    break;
                case ESortieHeroType.Expedition:
                    changeFormationType = ChangeFormationType.ChangeFormationType_Expedition;
                    break;
                case ESortieHeroType.Arena:
                    changeFormationType = ChangeFormationType.ChangeFormationType_Arena;
                    break;
                // Guard has no key of its own and uses the Arena formation key.
                case ESortieHeroType.Guard:
                    changeFormationType = ChangeFormationType.ChangeFormationType_Arena;
                    break;

                default:
                    changeFormationType = ChangeFormationType.ChangeFormationType_Invalid;
                    break;
            }
            return changeFormationType;
        }

        /// <summary>
        /// 获取出战的武将信息队列
        /// </summary>
        /// <param name="sortieHeroIDList"></param>
        /// <returns></returns>
        static Dictionary<ulong, HeroInfo> GetSortieHeroInfoDic(List<uint> sortieHeroIDList)
        {
            // Builds a guid-keyed lookup of the heroes HeroProxy returns for the given IDs.
            // Dictionary.Add throws if two returned heroes share a guid.
            List<HeroInfo> realyHeroInfoList = HeroProxy.instance.GetHeroesList(sortieHeroIDList);
            Dictionary<ulong, HeroInfo> dicHeroInfo = new Dictionary<ulong, HeroInfo>();
            for (int i = 0, cnt = realyHeroInfoList.Count; i < cnt; i++)
            {
                dicHeroInfo.Add(realyHeroInfoList[i].guid, realyHeroInfoList[i]);
            }

            return dicHeroInfo;
        }

        static int CompareHeroesByAlive(HeroInfo aHeroInfo, HeroInfo bHeroInfo)
        {
            return 1;
        }

        static int CompareHeroesByInSortie(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList)
        {
            // guid is converted to uint to match the ID list, and Convert.ToUInt32 throws
            // OverflowException for a guid above uint.MaxValue. Example: if a is in the list and b
            // is not, the result is 0 - 1 = -1, so a sorts first.
            int aIsInSortie = (sortieHeroIDList.Contains(Convert.ToUInt32(aHeroInfo.guid)) ? 1 : 0);
            int bIsInSortie = (sortieHeroIDList.Contains(Convert.ToUInt32(bHeroInfo.guid)) ? 1 : 0);

            return bIsInSortie - aIsInSortie;
        }

        static int CompareHeroesByActivatedComboskillCount(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList)
        {
            // Each hero is scored on its own copy of the sortie list with that hero added, so the
            // caller's list is not changed. A hero already in the list is not added twice. The
            // score is the number of combo skills HeroUtil.CalComboSkillHero reports for that
            // lineup. Example: if adding a gives 3 combos and adding b gives 1, the result is 1 -
            // 3 = -2 and a sorts first.
            List<uint> aSortieHeroIDList = new List<uint>(sortieHeroIDList);
            if (!aSortieHeroIDList.Contains(Convert.ToUInt32(aHeroInfo.guid)))
            {
                aSortieHeroIDList.Add(Convert.ToUInt32(aHeroInfo.guid));
            }
            List<uint> bSortieHeroIDList = new List<uint>(sortieHeroIDList);
            if (!bSortieHeroIDList.Contains(Convert.ToUInt32(bHeroInfo.guid)))
            {
                bSortieHeroIDList.Add(Convert.ToUInt32(bHeroInfo.guid));
            }
            List<ComboSkillData> aComboSkillDataList = HeroUtil.CalComboSkillHero(aSortieHeroIDList, true);
            List<ComboSkillData> bComboSkillDataList = HeroUtil.CalComboSkillHero(bSortieHeroIDList, true);
            int aCountResult = aComboSkillDataList.Count;
            int bCountResult = bComboSkillDataList.Count;

            return (bCountResult - aCountResult);
        }

        //取出战中武将激活缘分的数量
        static int CompareHeroesByActivatedFateCount(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList)
        {
            // Higher SortingFateCount comes first. The count is read from the hero itself, and the
            // sortie list is not consulted.
            return (bHeroInfo.SortingFateCount - aHeroInfo.SortingFateCount);
        }

        static int CompareHeroesByBaseStar(HeroInfo aHeroInfo, HeroInfo bHeroInfo)
        {
            // Higher star level comes first. Example: a at 5 stars and b at 3 give 3 - 5 = -2, so
            // a sorts first.
            int aHeroBaseStar = Convert.ToInt32(aHeroInfo.StarLevel);
            int bHeroBaseStar = Convert.ToInt32(bHeroInfo.StarLevel);

            return bHeroBaseStar - aHeroBaseStar;
        }

        static int CompareHeroesByLevel(HeroInfo aHeroInfo, HeroInfo bHeroInfo)
        {
            // Higher level comes first, by the same subtraction as the star comparison.
            int aHeroLevel = Convert.ToInt32(aHeroInfo.level);
            int bHeroLevel = Convert.ToInt32(bHeroInfo.level);

            return bHeroLevel - aHeroLevel;
        }

        static int CompareHeroesByInSupport(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> supportHeroIDList)
        {
            // A hero in the support list sorts before one that is not. The same uint conversion of
            // guid applies as in the sortie check.
            int aIsInSupport = (supportHeroIDList.Contains(Convert.ToUInt32(aHeroInfo.guid)) ? 1 : 0);
            int bIsInSupport = (supportHeroIDList.Contains(Convert.ToUInt32(bHeroInfo.guid)) ? 1 : 0);

            return bIsInSupport - aIsInSupport;
        }

        //出战中激活缘分的数量
        static int CompareHeroesByActivateSortieFateCount(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList)
        {
            // This gives the same ordering as CompareHeroesByActivatedFateCount: higher
            // SortingFateCount first.
            return (bHeroInfo.SortingFateCount - aHeroInfo.SortingFateCount);
        }

        public static int CompareSortieHeroes(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList, ESortieHeroType sortieType)
        {
            // Zero means the heroes tie on the current key, so the next tie-breaker runs. The
            // order is sortie membership, combo skill count with the hero added, fate count, base
            // star, then level. For Expedition, the chain runs only when CompareHeroesByAlive
            // returns 0.
            int sortIndex = 0;

            //远征根据挂掉与否来优先
            if (sortieType == ESortieHeroType.Expedition)
            {
                sortIndex = CompareHeroesByAlive(aHeroInfo, bHeroInfo);
            }
               
            if (sortIndex == 0)
            {
                sortIndex = CompareHeroesByInSortie(aHeroInfo, bHeroInfo, sortieHeroIDList);
                if (sortIndex == 0)
                {
                    sortIndex = CompareHeroesByActivatedComboskillCount(aHeroInfo, bHeroInfo, sortieHeroIDList);
                    if (sortIndex == 0)
                    {
                        sortIndex = CompareHeroesByActivatedFateCount(aHeroInfo, bHeroInfo, sortieHeroIDList);
                        if (sortIndex == 0)
                        {
                            sortIndex = CompareHeroesByBaseStar(aHeroInfo, bHeroInfo);
                            if (sortIndex == 0)
                            {
                                sortIndex = CompareHeroesByLevel(aHeroInfo, bHeroInfo);
                            }
                        }
                    }
                }
            }

            return sortIndex;
        }

        public static int CompareSupportHeroes(HeroInfo aHeroInfo, HeroInfo bHeroInfo, List<uint> sortieHeroIDList, List<uint> supportHeroIDList, ESortieHeroType sortieType)
        {
            // The support order is support membership, fate count, base star, then level. It has
            // no combo skill step, and the sortie list is passed only to the fate comparator.
            int sortIndex = 0;

            //远征根据挂掉与否来优先
            if (sortieType == ESortieHeroType.Expedition)
            {
                sortIndex = CompareHeroesByAlive(aHeroInfo, bHeroInfo);
            }

            if (sortIndex == 0)
            {
                sortIndex = CompareHeroesByInSupport(aHeroInfo, bHeroInfo, supportHeroIDList);

                if (sortIndex == 0)
                {
                    sortIndex = CompareHeroesByActivateSortieFateCount(aHeroInfo, bHeroInfo, sortieHeroIDList);
                    if (sortIndex == 0)
                    {
                        sortIndex = CompareHeroesByBaseStar(aHeroInfo, bHeroInfo);
                        if (sortIndex == 0)
                        {
                            sortIndex = CompareHeroesByLevel(aHeroInfo, bHeroInfo);
                        }
                    }
                }
            }
            return sortIndex;
        }

        public static bool IsInSupportFormation(uint heroID, ESortieHeroType sortieHeroType)
        {
            // Reads the support formation that GameProxy holds for this formation type. The
            // temporary lists kept by the controllers are not checked.
            List<uint> supportFormation = GameProxy.instance.GetSupportFormation(sortieHeroType);
            return supportFormation.Contains(heroID);
        }

        public static bool HasUnusedHero(List<uint> sortieHeroIDList, List<uint> supportHeroIDList, ESortieHeroType sortieHeroType, EArrangeHeroType arrangeHeroType)
        {
            // Membership is tested by data.id here, whereas the comparators use guid. The result
            // is true when at least one hero is in neither list. When an expedition sortie is
            // being arranged, that hero must also be at or above crusadeHeroLevelLimit.
            List<HeroInfo> unusedHeroInfoList = new List<HeroInfo>();
            List<HeroInfo> heroInfoList = HeroProxy.instance.GetHeroesList();
            int heroCount = heroInfoList.Count;

            bool isInSortie = false;
            bool isInSupport = false;
            for (int i = 0; i < heroCount; i++)
            {
                HeroInfo heroInfo = heroInfoList[i];
                isInSortie = sortieHeroIDList.Contains(heroInfo.data.id);
                isInSupport = supportHeroIDList.Contains(heroInfo.data.id);

                //低于远征等级限制的武将不可以添加进入远征军阵容
                if (sortieHeroType == ESortieHeroType.Expedition && arrangeHeroType == EArrangeHeroType.Sortie)
                {
                    if (!isInSortie && !isInSupport && heroInfo.level >= (uint)GameData.GetGameData().crusadeHeroLevelLimit)
                    {
                        unusedHeroInfoList.Add(heroInfo);
                    }
                }
                else
                {
                  
                    if (!isInSortie && !isInSupport)
                    {
                        unusedHeroInfoList.Add(heroInfo);
                    }
                }
            }
            return (unusedHeroInfoList.Count > 0);
        }

        public static bool HasEmptySoriteSlot(List<uint> sortieHeroIDList)
        {
            // The six FunctionData rows give, in seat order, the player level that unlocks each
            // sortie seat. ArrangeHeroController uses the same rows.
            FunctionData[] sortieSlotInfo = new FunctionData[] { 
                FunctionData.GetFunctionData(15u) 
					, FunctionData.GetFunctionData(16u)
					, FunctionData.GetFunctionData(17u)
					, FunctionData.GetFunctionData(18u)
					, FunctionData.GetFunctionData(19u)
					,FunctionData.GetFunctionData(74u)};
            // Counting starts from the list length and subtracts each 0 entry, which leaves the
            // number of filled seats. A 0 marks an empty seat.
            int emptySortieHeroIDCount = sortieHeroIDList.Count;
            for (int i = 0, iMax = sortieHeroIDList.Count; i < iMax; i++)
            {
                if (sortieHeroIDList[i] == 0)
                {
                    emptySortieHeroIDCount--;
                }
            }
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            int totalSortieSlotIDCount = 0;
            for (int i = 0, iMax = sortieSlotInfo.Length; i < iMax; i++)
            {
                if (playerLevel >= sortieSlotInfo[i].playerLevel)
                {
                    totalSortieSlotIDCount++;
                }
            }

            // Example: a level that unlocks 4 seats, with [5,0,7,0,0,0], gives 4 > 2, so a seat is
            // free. The unlock count goes row by row, so a locked row does not stop later rows
            // from counting.
            return (totalSortieSlotIDCount > emptySortieHeroIDCount);
        }

        public static bool HasEmptySupportSlot(List<uint> supportHeroIDList)
        {
            // These rows give the unlock level of each support seat in seat order.
            // ArrangeSupportHeroController uses the same rows.
            FunctionData[] supportSlotInfo = new FunctionData[] { 
                FunctionData.GetFunctionData(49u) 
					, FunctionData.GetFunctionData(50u)
					, FunctionData.GetFunctionData(51u)
					, FunctionData.GetFunctionData(52u)
					, FunctionData.GetFunctionData(53u)
					,FunctionData.GetFunctionData(75u)};
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            int totalSupportSlotIDCount = 0;
            int iMax = supportSlotInfo.Length;

            int supportHeroIDCount = 0;
            for (int i = 0, iMax1 = supportHeroIDList.Count; i < iMax1; i++)
            {
                if (supportHeroIDList[i] != 0)
                {
                    supportHeroIDCount++;
                }
            }
            for (int i = 0; i < iMax; i++)
            {
                if (playerLevel >= supportSlotInfo[i].playerLevel)
                {
                    totalSupportSlotIDCount++;
                }
            }

            // Example: 3 unlocked seats and two non-zero IDs give 3 > 2, so true. With three IDs
            // the result is false.
            return (totalSupportSlotIDCount > supportHeroIDCount);
        }

        public static bool HasUnusedHeroAndEmptySlot(List<uint> sortieHeroIDList, List<uint> supportHeroIDList, ESortieHeroType sortieHeroType, EArrangeHeroType arrangeHeroType)
        {
            // HasUnusedHero always runs first. The result is true only when the seat check for the
            // chosen side also passes. Any arrangeHeroType other than Sortie or Support yields
            // false.
            bool hasAvailableHeroAndSlot = false;
            bool hasAvailableHero = HasUnusedHero(sortieHeroIDList, supportHeroIDList, sortieHeroType, arrangeHeroType);
            if (arrangeHeroType == EArrangeHeroType.Sortie)
            {
                hasAvailableHeroAndSlot = HasEmptySoriteSlot(sortieHeroIDList) ? hasAvailableHero : false;
            }
            else if (arrangeHeroType == EArrangeHeroType.Support)
            {
                hasAvailableHeroAndSlot = HasEmptySupportSlot(supportHeroIDList) ? hasAvailableHero : false;
            }
            return hasAvailableHeroAndSlot;
        }

        public static float GetTeamPower(EChallengeType challengeType, List<uint> sortieHeroIDList)
        {
            float sorieHeroTeamPower = 0f;
            // Only maze and Arena are computed. BattleUtil does this from the sortie type mapped
            // from the challenge type, and every other challenge type returns 0.
            if (challengeType == EChallengeType.maze
                || challengeType == EChallengeType.Arena)
            {
                sorieHeroTeamPower = BattleUtil.CalTotalFightCapacityByLocal(ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(challengeType));
            }
            return sorieHeroTeamPower;
        }

        public static float GetSupportTeamPower(List<HeroInfo> supportHeroInfoList, ESortieHeroType type)
        {
            // Sums BattleUtil.BCalFightingCapacity over the support heroes, passing true for its
            // last argument. A null list gives 0.
            float supportHeroTeamPower = 0f;
            if (supportHeroInfoList != null)
            {
                for (int i = 0, iMax = supportHeroInfoList.Count; i < iMax; i++)
                {
                    HeroInfo supportHeroInfo = supportHeroInfoList[i];
                    supportHeroTeamPower += BattleUtil.BCalFightingCapacity(supportHeroInfo, type, true);
                }
            }
            return supportHeroTeamPower;
        }

        public static float GetSupportAddition(List<HeroInfo> supportHeroInfoList)
        {
            // A null list gives 0.
            if (supportHeroInfoList == null)
            {
                return 0;
            }

            float supportHeroAddition = 0;

            return supportHeroAddition;
        }

        #region Hand

        /// <summary>
        /// This overload is for the guide step named in the string. When CurrentFunctionOpenName
        /// matches it, the hero with the guide ID is put first. Any tie, and every other step name,
        /// falls back to the regular sortie comparison.
        /// </summary>
        internal static int CompareSortieHeroes(HeroInfo aHeroInfo, HeroInfo bHeroInfo
                    , List<uint> sortieHeroIDList, ESortieHeroType sortieType, string CurrentFunctionOpenName)
        {
            int index_Hand = 0;

            if ("FUNCTION_OPEN_HERO_LINEUP_SLOT4" == CurrentFunctionOpenName)
            {
                index_Hand = CompareNewHand_OPEN_HERO_LINEUP_SLOT4(aHeroInfo, bHeroInfo);
                if (index_Hand != 0)
                {
                    return index_Hand;
                }
            }

            return CompareSortieHeroes(aHeroInfo, bHeroInfo, sortieHeroIDList, sortieType);
        }

        //新手引导：3格队伍：陆逊置顶
        const uint hand_idFor_LuXun = 24;

        private static int CompareNewHand_OPEN_HERO_LINEUP_SLOT4(HeroInfo aHeroInfo, HeroInfo bHeroInfo)
        {
            // Compares by data.id, not guid. Example: if a matches and b does not, the result is 0
            // - 1 = -1, so a comes first.
            int aIsInSortie = (aHeroInfo.data.id == hand_idFor_LuXun ? 1 : 0);
            int bIsInSortie = (bHeroInfo.data.id == hand_idFor_LuXun ? 1 : 0);

            return bIsInSortie - aIsInSortie;
        }

        #endregion Hand
    }
}
