/*
 * Shared equipment helpers: comparators that sort lists best-first, master-goal checks,
 * property-bonus lookups, bag queries, conversion to resource entries, and quality labels. Bag
 * queries read EquipNewProxy.instance.EquipList and leave out pieces whose IsFitOut is set. The
 * list getters sort that shared list in place with CompareEquipInfo before filtering, so its order
 * changes for every caller. Master checks split a list of pieces into regular pieces and treasure
 * pieces (Horse and Jewel), then compare their levels with goal tables.
 */
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using GameBase.Language;

namespace Zenlavio.EquipNew {
    public static class EquipNewUtil {
        /// <summary>
        /// 大师装备强化限制等级
        /// </summary>
        /// <returns></returns>
        public static uint EquipNewStrengLimit() {
            // Reads the player's current level and returns the strengthen cap from that level's
            // experience row.
            PlayerExpData _currLevelData = PlayerExpData.GetPlayerExpData(GameProxy.instance.GetBaseRes(EBaseResType.Level));
            return _currLevelData.strengthenLimit;
        }

        /// <summary>
        /// Comparator for List.Sort that puts the better piece first: fitted before unfitted, then
        /// higher quality, refine, strengthen, and finally higher Guid. It returns 0 only when all
        /// of these tie. Example: two unfitted pieces of equal quality with refine 3 and 2 give -1,
        /// so the refine 3 piece sorts first.
        /// </summary>
        public static int CompareEquipInfo(EquipNewInfo a, EquipNewInfo b) {
            int hasHero = (!a.IsFitOut) ? 0 : 1;
            int otherHasHeor = (!b.IsFitOut) ? 0 : 1;
            if (hasHero > otherHasHeor) {
                return -1;
            } else if (hasHero < otherHasHeor) {
                return 1;
            }

            if (a.Data.quality > b.Data.quality) {
                return -1;
            } else if (a.Data.quality < b.Data.quality) {
                return 1;
            }
            if (a.EquipRefine > b.EquipRefine) {
                return -1;
            } else if (a.EquipRefine < b.EquipRefine) {
                return 1;
            }
            if (a.EquipStrengthenLevel > b.EquipStrengthenLevel) {
                return -1;
            } else if (a.EquipStrengthenLevel < b.EquipStrengthenLevel) {
                return 1;
            }
            if (a.Guid > b.Guid) {
                return -1;
            } else if (a.Guid < b.Guid) {
                return 1;
            }
            return 0;
        }

        //比较装备主配置 品质
        public static int CompareEquipNewData(EquipNewData a, EquipNewData b) {
            if (a.quality > b.quality) {
                return -1;
            } else if (a.quality < b.quality) {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Puts pieces with more fates first and breaks ties with CompareEquipInfo.
        /// </summary>
        public static int CompareEquipNewFata(EquipNewInfo a, EquipNewInfo b) {
            if (a.FateCount > b.FateCount) {
                return -1;
            } else if (a.FateCount < b.FateCount) {
                return 1;
            }
            return CompareEquipInfo(a, b);
        }

        //获得当前符合目标的装备中 最小等级的数值
        public static uint GetCurrEquipMinLevel(EEquipNewGoalType type, List<EquipNewInfo> equipList) {
            // Returns 0 for an empty list, the Null type, or when no piece matches the goal's part
            // group. A real minimum of 0 looks the same.
            if (equipList == null || equipList.Count == 0) { return 0; }
            uint level = 0;
            int index = -1;
            // Strengthen and refine goals count only regular pieces; the treasure goals count only
            // Horse and Jewel. index marks the first counted piece so its level seeds the minimum.
            // Example: regular strengthen levels 5, 3 and 7 plus a horse at 1 give 3 for
            // EquipStrengthen and 1 for TreasureStrengthen.
            switch (type) {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:
                    for (int i = 0, n = equipList.Count; i < n; i++) {
                        if (equipList[i].Data.partType == EEquipNewType.Horse || equipList[i].Data.partType == EEquipNewType.Jewel) {
                            continue;
                        }
                        if (index == -1) {
                            index = i;
                        }
                        if (i == index) {
                            level = equipList[i].EquipStrengthenLevel;
                        }
                        else {
                            if (equipList[i].EquipStrengthenLevel < level) {
                                level = equipList[i].EquipStrengthenLevel;
                            }
                        }
                    }
                    break;
                case EEquipNewGoalType.EquipRefine:
                    for (int i = 0, n = equipList.Count; i < n; i++) {
                        if (equipList[i].Data.partType == EEquipNewType.Horse || equipList[i].Data.partType == EEquipNewType.Jewel) {
                            continue;
                        }
                        if (index == -1) {
                            index = i;
                        }
                        if (i == index) {
                            level = equipList[i].EquipRefine;
                        }
                        else {
                            if (equipList[i].EquipRefine < level) {
                                level = equipList[i].EquipRefine;
                            }
                        }
                    }
                   
                    break;
                case EEquipNewGoalType.TreasureStrengthen:
                    for (int i = 0, n = equipList.Count; i < n; i++) {
                        if (equipList[i].Data.partType == EEquipNewType.Horse || equipList[i].Data.partType == EEquipNewType.Jewel) {
                            if (index == -1) {
                                index = i;
                            }
                            if (i == index) {
                                level = equipList[i].EquipStrengthenLevel;
                            } else {
                                if (equipList[i].EquipStrengthenLevel < level) {
                                    level = equipList[i].EquipStrengthenLevel;
                                }
                            }
                        }
                    }
                    break;
                case EEquipNewGoalType.TreasureRefine:
                    for (int i = 0, n = equipList.Count; i < n; i++) {
                        if (equipList[i].Data.partType == EEquipNewType.Horse || equipList[i].Data.partType == EEquipNewType.Jewel) {
                            if (index == -1) {
                                index = i;
                            }
                            if (i == index) {
                                level = equipList[i].EquipRefine;
                            }
                            else {
                                if (equipList[i].EquipRefine < level) {
                                    level = equipList[i].EquipRefine;
                                }
                            }
                        }
                    }
                    break;
            }
            return level;
        }

        #region 大师玩法条件

        //获得相应EEquipNewGoalType 类型的 条件当前是什么状态
        public static EquipNewGoalData GetEquipNewGoalData(uint level, EEquipNewGoalType type) {
            List<EquipNewGoalData> list = EquipNewGoalData.GetGoalDataList(type);
            EquipNewGoalData result = null;
            for (int i = 0, n = list.Count; i < n; i++) {
                if (level < list[i].goalVal) {
                    if (i != 0) {
                        result = list[i - 1];
                    }
                    return result;
                }
            }
            result = list[list.Count - 1];
            return result;
        }

        // 检查大师数据
        public static void CheckEquipMastersIsOpen(List<EquipNewInfo> currEquip, out bool isEquipOpen, out bool isTreasureOpen) {
            isEquipOpen = false;
            isTreasureOpen = false;

            if (currEquip == null || currEquip.Count == 0) { return; }
            int currEquipCount = 0;
            int currTreasureCount = 0;
            for (int i = 0, n = currEquip.Count; i < n; i++) {
                if (currEquip[i].Data.partType != EEquipNewType.Horse && currEquip[i].Data.partType != EEquipNewType.Jewel && currEquip[i].Data.partType != 0) {
                    currEquipCount++;
                }
                if (currEquip[i].Data.partType == EEquipNewType.Horse || currEquip[i].Data.partType == EEquipNewType.Jewel) {
                    currTreasureCount++;
                }
            }

            if (currEquipCount == 4) {
                isEquipOpen = true;
            }
            if (currTreasureCount == 2) {
                isTreasureOpen = true;
            }
        }
            


        #endregion

        #region 装备强化属性

        /// <summary>
        /// Wraps the config row's added strengthen value and percent in one-element lists. The Fit
        /// variant below reads the piece's own ProperStreng values instead.
        /// </summary>
        public static void GetEquipStrengthenPropertyAddition(EquipNewInfo equip, out List<PropertyData> add, out List<PropertyData> percent) {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();

            add.Add(equip.Data.strengAddValue);
            percent.Add(equip.Data.strengAddPercent);
        }

        /// <summary>
        /// 大师装备当前符合条件的属性加成（强化值）
        /// </summary>
        public static void GetEquipFitStrengthenPropertyAddition(EquipNewInfo equip, out List<PropertyData> add, out List<PropertyData> percent) {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();

            add.Add(equip.ProperStrengAdd);
            percent.Add(equip.ProperStrengPercent);
        }

        /// <summary>
        /// 大师装备精炼属性加成
        /// </summary>
        public static void GetEquipRefinePropertyAddition(EquipNewInfo equip, out List<PropertyData> add, out List<PropertyData> percent) {
            // Refine counterpart that reads the config row's added refine value and percent.
            add = new List<PropertyData>();
            percent = new List<PropertyData>();

            add.Add(equip.Data.refineAddValue);
            percent.Add(equip.Data.refineAddPercent);

        }

        /// <summary>
        /// 大师装备当前符合条件的属性加成（精炼值）
        /// </summary>
        public static void GetEquipFitRefinePropertyAddition(EquipNewInfo equip, out List<PropertyData> add, out List<PropertyData> percent) {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();

            add.Add(equip.ProperRefineAdd);
            percent.Add(equip.ProperRefinePercent);
        }

        #endregion

        #region 获得大师玩法相应属性加成

        /// <summary>
        /// Returns one-element lists holding the goal's added property and added percent.
        /// </summary>
        public static void GetMastersPropertyAddtion(EquipNewGoalData mastersData, out List<PropertyData> add, out List<PropertyData> percent) {
            add = new List<PropertyData>();
            percent = new List<PropertyData>();
            add.Add(mastersData._goalPropertyAdd);
            percent.Add(mastersData._goalPropertyPercent);
        }

        #endregion

        #region 替换操作 

        /// <summary>
        /// True when the bag holds at least one unfitted piece of this part type.
        /// </summary>
        public static bool IsHaveEquip(EEquipNewType type) {
            for (int i = 0, n = EquipNewProxy.instance.EquipList.Count; i < n; i++) {
                if (EquipNewProxy.instance.EquipList[i].Data.partType == type && EquipNewProxy.instance.EquipList[i].IsFitOut==false) {
                    return true;
                }
            }
            return false;
        }

        //背包中是否有比我已装备的有比我更高的信息
        public static bool IsHavePerfect(EEquipNewType type, EquipNewInfo info) {
            List<EquipNewInfo> packageEquipList = EquipNewProxy.instance.EquipList;
            for (int i = 0, n = packageEquipList.Count; i < n; i++) {
                if (packageEquipList[i].Data.partType == type && packageEquipList[i].IsFitOut == false) {
                    if (ComparePerfectEquipInfo(packageEquipList[i], info)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Strictly-better test: quality first, then strengthen, then refine, so a full tie returns
        /// false. Strengthen outranks refine here, unlike in CompareEquipInfo: with equal quality,
        /// strengthen 5 beats 4 even at a lower refine.
        /// </summary>
        public static bool ComparePerfectEquipInfo(EquipNewInfo a, EquipNewInfo b) {
            //品质优于我
            if (a.Data.quality > b.Data.quality) {
                return true;
            } else if (a.Data.quality < b.Data.quality) {
                return false;
            }
            //强化优于我
            if (a.EquipStrengthenLevel > b.EquipStrengthenLevel) {
                return true;
            } else if (a.EquipStrengthenLevel < b.EquipStrengthenLevel) {
                return false;
            }
            //精炼优于我
            if (a.EquipRefine > b.EquipRefine) {
                return true;
            } else if (a.EquipRefine < b.EquipRefine) {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the hero's first equipment entry with this part type, or null when there is
        /// none.
        /// </summary>
        public static EquipNewInfo CheckEquipSoltIsHaveByPart(HeroInfo hero, EEquipNewType type) {
            List<EquipNewInfo> currEquips = hero.EquipNewList;
            if (currEquips == null || currEquips.Count == 0) { return null; }
            for (int i = 0, n = currEquips.Count; i < n; i++) {
                if (type == currEquips[i].Data.partType) {
                    return currEquips[i];
                }
            }
            return null;
        }
        #endregion

        #region 获得所有装备 


        /// <summary>
        /// Sorts the proxy's list in place, then returns a new list of unfitted pieces of the part
        /// type, or of all unfitted pieces when type is Null. The result keeps the sorted order.
        /// </summary>
        public static List<EquipNewInfo> GetAllEquip(EEquipNewType type) {
            List<EquipNewInfo> allEquip = EquipNewProxy.instance.EquipList;
            List<EquipNewInfo> result = new List<EquipNewInfo>();

            allEquip.Sort(CompareEquipInfo);
            for (int i = 0, n = allEquip.Count; i < n; i++) {
                if (allEquip[i].IsFitOut == false) {
                    if (type != EEquipNewType.Null) {
                        if (allEquip[i].Data.partType == type) {
                            result.Add(allEquip[i]);
                        }
                    } else {
                        result.Add(allEquip[i]);
                    }
                }
            }
            return result;
        }

        //获取所有可分解的装备
        public static List<EquipNewInfo> GetCanRecycleAllEquip(EEquipNewType type = EEquipNewType.Null) {
            List<EquipNewInfo> allEquip = EquipNewProxy.instance.EquipList;
            List<EquipNewInfo> result = new List<EquipNewInfo>();

            allEquip.Sort(CompareEquipInfo);
            for (int i = 0, n = allEquip.Count; i < n; i++) {
                if (allEquip[i].IsFitOut == false && allEquip[i].Data.CanReclaim) {
                    if (type != EEquipNewType.Null) {
                        if (allEquip[i].Data.partType == type) {
                            result.Add(allEquip[i]);
                        }
                    }
                    else
                    {
                        result.Add(allEquip[i]);
                    }
                }
            }
            return result;
        }
        #endregion

       /// <summary>
       /// Returns unfitted pieces with any refine or strengthen progress, best first.
       /// </summary>
       public static List<EquipNewInfo> GetAllStrengAndRefineEquipNewInfo() {
            List<EquipNewInfo> allEquip = GetAllEquip(EEquipNewType.Null);
            List<EquipNewInfo> result = new List<EquipNewInfo>();
            allEquip.Sort(CompareEquipInfo);
            for (int i = 0, n =allEquip.Count; i < n; i++) {
                if (allEquip[i].EquipRefine > 0 || allEquip[i].EquipStrengthenLevel > 0) {
                    result.Add(allEquip[i]);
                }
            }
            return result;
        }
        #region 合成分解

        /// <summary>
        /// Builds one EQUIP entry of count 1 per piece, keyed by config ID. Duplicates are not
        /// merged, so two copies of one ID give two entries.
        /// </summary>
        public static List<GameResData> GetGameResDataList(List<EquipNewInfo> equipNewList) {
            List<GameResData> result = new List<GameResData>();
            for (int i = 0, n = equipNewList.Count; i < n; i++) {
                GameResData gd = new GameResData();
                gd.eGameResType = EGameResType.EQUIP;
                gd.count = 1;
                gd.subId = equipNewList[i].Data.newEquipID;
                result.Add(gd);
            }
            return result;
        }

        /// <summary>
        /// Like GetGameResDataList, but each entry also carries the piece's Guid, which identifies
        /// the exact instance.
        /// </summary>
        public static List<RecycleResData> GetRecycleResData(List<EquipNewInfo> equipNewList) {
            List<RecycleResData> result = new List<RecycleResData>();
            for (int i = 0, n = equipNewList.Count; i < n; i++) {
                RecycleResData gd = new RecycleResData();
                gd.eGameResType = EGameResType.EQUIP;
                gd.count = 1;
                gd.subId = equipNewList[i].Data.newEquipID;
                gd.guid = equipNewList[i].Guid;
                result.Add(gd);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Returns the first hero entry with this config ID, or null when the hero is null or has
        /// no equipment.
        /// </summary>
        public static EquipNewInfo GetHeroEquipNew(HeroInfo hero, uint equipID) {
            if (hero == null || hero.EquipNewList == null || hero.EquipNewList.Count == 0) { return null; }
            for (int i = 0, n = hero.EquipNewList.Count; i < n; i++) {
                if (hero.EquipNewList[i].Data.newEquipID == equipID) {
                    return hero.EquipNewList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the proxy for all pieces with this config ID and returns the first, or null when
        /// there are none.
        /// </summary>
        public static EquipNewInfo GetHeroEquipNew( uint equipID) {
            List<EquipNewInfo> heroList = EquipNewProxy.instance.GetEquipNewInfoListByXmlId(equipID);
            if (heroList != null && heroList.Count > 0) {
                return heroList[0];
            }
            return null;
        }

        /// <summary>
        /// Maps each listed quality to its localized label; any other value falls back to the
        /// default text ID.
        /// </summary>
        public static string GetEquipNewQuality(EQuality quality) {
            switch (quality) {
                case EQuality.White:
                    return Language.GetLanguageById(10420002);
                case EQuality.Green:
                    return Language.GetLanguageById(10420003);
                case EQuality.Blue:
                    return Language.GetLanguageById(10420004);
                case EQuality.Purple:
                    return Language.GetLanguageById(10420005);
                case EQuality.Golden:
                    return Language.GetLanguageById(10420006);
                case EQuality.Orange:
                    return Language.GetLanguageById(10420007);
                case EQuality.DarkGold:
                    return Language.GetLanguageById(10420008);
                default:
                    return Language.GetLanguageById(10420001);
            }
        }
    }
}
