/*
 * Keeps the player's current rank, the next rank and the running bonus totals, and answers the
 * rank questions the controller and views ask. SetCurrentOfficialRank is the only writer of the
 * current and next rank. Its first successful call sums bonuses for ranks 1 through the given id;
 * later calls add only the new rank's bonus. IsPromoteRequirementReached checks the next rank's
 * costs and records the first short resource for the controller to show. The rest reads
 * OfficialRankData's static table to build tips, degree pages and per-stat display values.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.OfficialRank.Model
{
    public class OfficialRankProxy : MonoBehaviour
    {
        /// <summary>
        /// Number of stats shown, matching cases 0 to 3 in ReadDisplayPropByIndex.
        /// </summary>
        public const int TOTAL_PROP_NUMS = 4;
        public static OfficialRankProxy instance;
        OfficialRankData _currentRankData;
        OfficialRankData _nextRankData;
        /// <summary>
        /// Set only when IsPromoteRequirementReached finds a short cost and left unchanged
        /// otherwise, so it is meaningful right after a return of 2.
        /// </summary>
        GameResData _lackResData;
        PropertyData _bonusBasePropData = new PropertyData();
        PropertyData _bonusPercentPropData = new PropertyData();

        #region UnityMethods
        void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("OfficialRankProxy must be singleton");
            }
            instance = this;
        }
        #endregion

        #region ChangeData
        public void SetCurrentOfficialRank(uint rankId)
        {
            // Null means no rank has been applied yet, so the totals are built from scratch. A
            // rank id with no row keeps it null, adds nothing, and the next call takes this branch
            // again.
            if (_currentRankData == null)
            {
                _currentRankData = OfficialRankData.GetOfficialRankData(rankId);
                // rankId + 1 relies on rank ids being consecutive. At the top rank this finds no
                // row, and elsewhere a null next rank marks the maximum.
                _nextRankData = OfficialRankData.GetOfficialRankData(rankId + 1);
                CalculateAllPropData(_currentRankData, ref _bonusBasePropData, ref _bonusPercentPropData);
            }else
            {
                _currentRankData = OfficialRankData.GetOfficialRankData(rankId);
                _nextRankData = OfficialRankData.GetOfficialRankData(rankId + 1);
                // Adding incrementally equals the full sum only when the new rank is exactly one
                // above the last. For example, going from rank 4 to rank 5 adds rank 5's bonus to
                // totals already holding ranks 1 to 4.
                AddPropData();
            }
        }
        #endregion

        #region ReadData
        public void ReadAllPropByRankId(uint rankId, ref PropertyData basePropData, ref PropertyData percentPropData)
        {
            OfficialRankData targetData = OfficialRankData.GetOfficialRankData(rankId);
            // CalculateAllPropData adds onto whatever the caller passes in, so pass empty
            // PropertyData to get the bare total for that rank.
            CalculateAllPropData(targetData, ref basePropData, ref percentPropData);
        }

        public OfficialRankData GetCurrentRankData()
        {
            return _currentRankData;
        }

        public OfficialRankData GetNextRankData()
        {
            return _nextRankData;
        }

        public List<OfficialRankData> GetRankDataListByDegreeIndex(byte index)
        {
            return OfficialRankData.GetOfficialRankDataByDegreeIndex(index);
        }

        public List<OfficialRankData> GetCurrentRankDataList()
        {
            if (_currentRankData != null)
            {
                List<OfficialRankData> list = OfficialRankData.GetOfficialRankDataByDegreeIndex(_currentRankData.degreeId);
                // Equality means the current rank is the last of its degree, since rankIndex
                // counts from 1 within a degree. In that case the page moves on to the next degree
                // if there is one. For example, with 3 degrees, degree 2 holding 5 ranks and a
                // current rankIndex of 5, degree 3 is shown.
                if (list.Count == _currentRankData.rankIndex
                    && _currentRankData.degreeId < OfficialRankData.GetTotalDegreeNum())
                {
                    return OfficialRankData.GetOfficialRankDataByDegreeIndex((byte)(_currentRankData.degreeId + 1));
                }else
                {
                    return list;
                }
            }else
            {
                // Before any rank is set, the first degree is shown.
                return OfficialRankData.GetOfficialRankDataByDegreeIndex(1);
            }
        }

        public byte GetCurrentDegreeIndex()
        {
            if (_currentRankData != null)
            {
                List<OfficialRankData> list = OfficialRankData.GetOfficialRankDataByDegreeIndex(_currentRankData.degreeId);
                // Same rule as GetCurrentRankDataList: finishing a degree moves to the next one,
                // except at the last degree, which stays.
                if (list.Count == _currentRankData.rankIndex)
                {
                    if (_currentRankData.degreeId == OfficialRankData.GetTotalDegreeNum())
                    {
                        return _currentRankData.degreeId;
                    }else
                    {
                        return (byte)(_currentRankData.degreeId + 1);
                    }
                }else
                {
                    return (byte)_currentRankData.degreeId;
                }
            }
            return 1;
        }

        public string GetNextRankCost()
        {
            if (_nextRankData == null)
            {
                return string.Empty;
            }
            GameResData[] promoteCost = _nextRankData.promoteCost;
            if (promoteCost.Length > 0)//目前只有一个cost
            {
                GameResData data = promoteCost[0];
                // Only the first cost is formatted, with its name, the owned count and the
                // required count.
                return Language.GetLanguageById(14600011, GameResUtil.GetGameResName(data), GameResUtil.GetGameResCount(data,true), data.count);
            }
            return string.Empty;
        }

        public GameResData LackResData
        {
            get
            {
                return _lackResData;
            }
        }

        public string GetCurrentOfficialRankName()
        {
            if (_currentRankData != null)
            {
                return Language.GetLanguageById(_currentRankData.rankNameLangID);
            }else
            {
                return Language.GetLanguageById(14600020);
            }
        }
        #endregion

        #region Verify

        internal byte IsPromoteRequirementReached()
        {
            // Return codes used by the controller: 1 means no next rank, 2 means a cost is not met
            // and 0 means all costs are met.
            if (_nextRankData == null)
            {
                return 1;
            }
            GameResData[] promoteCost = _nextRankData.promoteCost;
            for (int i = 0; i < promoteCost.Length; i++)
            {
                GameResData resData = promoteCost[i];
                // Costs are checked in array order, and the first short one ends the scan.
                if (GameResUtil.GetGameResCount(resData, true) < resData.count)//资源不足
                {
                    _lackResData = resData;
                    return 2;
                }
            }
            return 0;
        }

        public bool IsUnlockedRank(uint rankId)
        {
            // Ranks up to and including the current id count as unlocked; with no current rank,
            // none do.
            if (_currentRankData != null && _currentRankData.id >= rankId)
            {
                return true;
            }
            return false;
        }

        public bool IsNextRank(uint rankId)
        {
            // && binds tighter than ||, so this is true for the rank just after the current one,
            // or for rank 1 when no rank is set.
            if (_currentRankData != null &&_currentRankData.id == rankId - 1
                || (_currentRankData == null && rankId == 1))//遍历到下一级
            {
                return true;
            }
            return false;
        }

        internal bool IsDegreeUnlocked(byte degreeId)
        {
            // Degrees up to and including the next rank's degree count as unlocked; for example, a
            // next rank in degree 2 unlocks degrees 1 and 2 but not 3. With no next rank, whether
            // at the top or before any rank is set, every degree counts as unlocked.
            if (GetNextRankData() == null)
            {
                return true;
            }
            return GetNextRankData().degreeId >= degreeId;
        } 
        #endregion


        #region 翻页需要

        public string GetDegreeIconNameByDegreeIndex(byte index)
        {
            return OfficialRankData.GetDegreeIconNameByIndex(index);
        }

        public string GetDegreeNameByDegreeIndex(byte index)
        {
            uint id = OfficialRankData.GetDegreeNameIDByIndex(index);
            // 0 is what the lookup returns for an unknown or not yet loaded degree.
            if (id > 0)
            {
                return Language.GetLanguageById(id);
            }else
            {
                return string.Empty;
            }
        }
        #endregion

        #region 获得下一级官阶提示
        public string GetNextRankTips()
        {
            if (_nextRankData == null)
            {
                return string.Empty;
            }
            string nextLvTips = GetRankTipsByRankID(_nextRankData.id);
            // An empty tip also suppresses the wrapping text.
            if (nextLvTips == string.Empty)
            {
                return string.Empty;
            }
            return Language.GetLanguageById(14600012, nextLvTips);
        }

        public string GetRankTipsByRankID(uint rankId)
        {
            // Picks one tip by priority: the first reward item if there is one, else the first
            // positive base stat in the order hp, physical attack, skill defence, physical
            // defence, else a star rise over the previous rank. An unknown id gives empty, as does
            // a row flagged with a bonus but no positive listed stat.
            OfficialRankData targetData = OfficialRankData.GetOfficialRankData(rankId);
            if (targetData != null)
            {
                if (targetData.rewardItems != null && targetData.rewardItems.Length > 0)
                {
                    return Language.GetLanguageById(14591100, GameResUtil.GetGameResName(targetData.rewardItems[0]), targetData.rewardItems[0].count);
                }else if (targetData.HasPropBonus)
                {
                    if (targetData.pdBaseValue.baseHp > 0)
                    {
                        return Language.GetLanguageById(14591000, Language.GetLanguageById(14591001), targetData.pdBaseValue.baseHp);
                    }else if (targetData.pdBaseValue.basePhyAtk > 0)
                    {
                        return Language.GetLanguageById(14591000, Language.GetLanguageById(14591002), targetData.pdBaseValue.basePhyAtk);
                    }else if (targetData.pdBaseValue.baseSkillDef > 0)
                    {
                        return Language.GetLanguageById(14591000, Language.GetLanguageById(14591003), targetData.pdBaseValue.baseSkillDef);
                    }else if (targetData.pdBaseValue.basePhyDef > 0)
                    {
                        return Language.GetLanguageById(14591000, Language.GetLanguageById(14591004), targetData.pdBaseValue.basePhyDef);
                    }
                }else
                {
                    // rankId - 1 finds no row for rank 1, so the first rank never gets a star tip.
                    OfficialRankData previousData = OfficialRankData.GetOfficialRankData(rankId - 1);
                    if (previousData != null && previousData.star < targetData.star)
                    {
                        return Language.GetLanguageById(14591101, GenStarColorWord(targetData.star));
                    }
                }
            }
            return string.Empty;
        }

        private string GenStarColorWord(uint star)
        {
            // Only star values 2 to 6 have a colour word; other values give empty, which is still
            // placed into the tip.
            switch (star)
            {
                case 2:
                    return Language.GetLanguageById(14561103);
                case 3:
                    return Language.GetLanguageById(14561104);
                case 4:
                    return Language.GetLanguageById(14561105);
                case 5:
                    return Language.GetLanguageById(14561106);
                case 6:
                    return Language.GetLanguageById(14561107);
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region 总属性加成

        #region TotalProp
        public void ReadTotalBonusPropertyData(out PropertyData baseProp, out PropertyData percentProp)
        {
            // Hands back the running totals maintained by SetCurrentOfficialRank.
            baseProp = _bonusBasePropData;
            percentProp = _bonusPercentPropData;
        }
        #endregion

        #region DetailProp
        public void ReadDisplayPropByIndex(byte propIndex,out string propName, out uint propValue, out uint totalValue)
        {
            // propValue is the player's current base bonus for the stat. totalValue is that stat
            // summed over every rank, which the prop template uses as the bar's full scale.
            // Indices past 3 yield empty text and zeros.
            switch (propIndex)
            {
                case 0:
                    propName = Language.GetLanguageById(14591001);
                    propValue = (uint)_bonusBasePropData.baseHp;
                    totalValue = (uint)OfficialRankData.TotalPropAdd.baseHp;
                    break;
                case 1:
                    propName = Language.GetLanguageById(14591002);
                    propValue = (uint)_bonusBasePropData.basePhyAtk;
                    totalValue = (uint)OfficialRankData.TotalPropAdd.basePhyAtk;
                    break;
                case 2:
                    propName = Language.GetLanguageById(14591003);
                    propValue = (uint)_bonusBasePropData.baseSkillDef;
                    totalValue = (uint)OfficialRankData.TotalPropAdd.baseSkillDef;
                    break;
                case 3:
                    propName = Language.GetLanguageById(14591004);
                    propValue = (uint)_bonusBasePropData.basePhyDef;
                    totalValue = (uint)OfficialRankData.TotalPropAdd.basePhyDef;
                    break;
                default:
                    propName = string.Empty;
                    propValue = 0;
                    totalValue = 0;
                    break;
            }
        }
        #endregion
        void CalculateAllPropData(OfficialRankData currentData, ref PropertyData basePropData, ref PropertyData percentPropData)
        {
            if (currentData == null)
            {
                return;
            }
            // Walks ids 1 up to the target id, skips ids with no row and adds each rank's base
            // value and base percent.
            for (uint i = 1; i <= currentData.id; i++)
            {
                OfficialRankData tempData = OfficialRankData.GetOfficialRankData(i);
                if (tempData != null)
                {
                    basePropData += tempData.pdBaseValue;
                    percentPropData += tempData.pdBasePercent;
                }
            }
        }

        void AddPropData()
        {
            // Relies on the one-rank-at-a-time rule described in SetCurrentOfficialRank.
            _bonusBasePropData += _currentRankData.pdBaseValue;
            _bonusPercentPropData += _currentRankData.pdBasePercent;
        }
        #endregion
    }
}
