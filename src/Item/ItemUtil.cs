/*
 * Static helpers for items: they parse drop-spec strings into DropData arrays, compare ItemInfo
 * entries when the player's item lists are sorted, turn items into GameResData and RecycleResData
 * records, and build and check the use restrictions of consumables. CompareItemInfo reads the
 * highlighted item id from NewHandController. The restriction check reads the player's level,
 * fighting power, VIP level and gender from GameProxy. Both therefore need those singletons to
 * exist. The ItemData overload of CheckItemRestric only lets non-consumables through and hands
 * everything else to the dictionary overload, which does the real checking.
 */
using System.Collections.Generic;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.NewHand.Controller;
using Zenlavio.Util;

namespace Zenlavio.Item
{
    /// <summary>
    /// 物品相关工具类
    /// </summary>
    public static class ItemUtil
    {
        /// <summary>
        /// Parses a two-level delimited string. CSVUtil.SYMBOL_FIRST separates entries, and
        /// CSVUtil.SYMBOL_SECOND splits each entry into a numeric drop type and a sub id. Empty
        /// pieces are dropped, so a trailing separator adds no entry. Fields after the second are
        /// ignored. An entry with fewer than two fields throws IndexOutOfRangeException, and a
        /// non-numeric field throws FormatException.
        /// </summary>
        public static DropData[] ParseGameResData(string value)
        {
            string[] valueArray = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
            int count = valueArray.Length;
            DropData[] gameResDataArray = new DropData[count];
            for (int i = 0; i < count; i++)
            {
                string[] splitArray = valueArray[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                DropData dropData = new DropData();
                // Example: an entry whose fields are 3 and 1001 yields type (EDropType)3 and subID
                // 1001. The cast also accepts numbers that have no named enum member.
                dropData.type = (EDropType)int.Parse(splitArray[0]);
                dropData.subID = uint.Parse(splitArray[1]);
                gameResDataArray[i] = dropData;
            }
            return gameResDataArray;
        }
        #region 默认自动排序 不允许外部修改 

        /// <summary>
        /// Sort comparison where a negative result puts a before b. When NewHandController has a
        /// positive SpeicificItemID, that item goes ahead of all others; otherwise items follow
        /// ascending itemId. Example with SpeicificItemID 500: a=500, b=100 gives -1 and a=100,
        /// b=500 gives 1. With no special id, a=100, b=500 gives -1.
        /// </summary>
        public static int CompareItemInfo(ItemInfo a, ItemInfo b)
        {
            if (NewHandController.instance.SpeicificItemID>0)
            {
                // b being the special item makes a sort after it; two equal special IDs give 0.
                if (b.data.itemId == NewHandController.instance.SpeicificItemID)
                {
                    return a.data.itemId == NewHandController.instance.SpeicificItemID ? 0 : 1;
                }
                if (a.data.itemId == NewHandController.instance.SpeicificItemID)
                {
                    return -1;                   
                }               
            }
            int result = 0;
            // A null entry sorts before a non-null one, and two nulls compare equal.
            if (a == null && b == null)
            {
                return 0;
            }
            else if (a != null && b == null)
            {
                return 1;
            }
            else if (a == null && b != null)
            {
                return -1;
            }
            // Equal ids leave result at 0, and List.Sort does not keep a fixed order for ties.
            if (a.data.itemId > b.data.itemId)
            {
                result = 1;
            }
            else if (a.data.itemId < b.data.itemId)
            {
                result = -1;
            }
            return result;
        }

        #endregion

        #region 转换成基础资源信息
        /// <summary>
        /// 转换成资源数据
        /// </summary>
        public static List<GameResData> GetGameResDataList(List<ItemInfo> itemList)
        {
            // Wraps each ItemInfo as an ITEM resource with its count and config id, in list order.
            // An empty input gives an empty list.
            List<GameResData> gameResDataList = new List<GameResData>();
            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.eGameResType = EGameResType.ITEM;
                gameResData.count = itemList[i].m_uiCount;
                gameResData.subId = itemList[i].data.itemId;
                gameResDataList.Add(gameResData);
            }
            return gameResDataList;
        }
        /// <summary>
        /// 转换成回收数据
        /// </summary>
        public static RecycleResData GetRecycleResData(ItemInfo item)
        {
            // Builds one ITEM recycle record. The guid gets the config item id, the same value as
            // subId, because ItemInfo holds only a count and its config data.
            RecycleResData resData = new RecycleResData();
            resData.eGameResType = EGameResType.ITEM;
            resData.count = item.m_uiCount;
            resData.subId = item.data.itemId;
            resData.guid = item.data.itemId;
            return resData;
        }
        /// <summary>
        /// 转换成回收数据列表
        /// </summary>
        public static List<RecycleResData> GetRecycleResDataList(List<ItemInfo> itemList)
        {
            // Applies the GetRecycleResData mapping to each element in order.
            List<RecycleResData> resDataList = new List<RecycleResData>();
            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                RecycleResData resData = new RecycleResData();
                resData.eGameResType = EGameResType.ITEM;
                resData.count = itemList[i].m_uiCount;
                resData.subId = itemList[i].data.itemId;
                resData.guid = itemList[i].data.itemId;
                resDataList.Add(resData);
            }
            return resDataList;
        }
        #endregion

        #region 获取物品限制描述

        /// <summary>
        /// 物品使用限制访问
        /// </summary>
        public static string GetItemRestric(ItemData itemData)
        {
            // Returns an empty string for null data, for non-consumables and for items with no
            // restrictions. Otherwise each known restriction adds a localized text formatted with
            // its required value plus a comma, and a closing localized text goes last. Example:
            // Level 30 and VIP 2 give the level text with 30, a comma, the VIP text with 2, a
            // comma, then the closing text, in the dictionary's enumeration order.
            if (itemData == null)
            {
                return string.Empty;
            }
            if (itemData.itemType != EItemType.Consumable)
            {
                return string.Empty;
            }
            if (itemData.restrictDic == null || itemData.restrictDic.Count == 0)
            {
                return string.Empty;
            }
            string restrinInfo = string.Empty;
            foreach (var item in itemData.restrictDic)
            {
                switch (item.Key)
                {
                    case EItemUseRestrict.Null:
                        break;
                    case EItemUseRestrict.Level:
                        restrinInfo += GameBase.Language.Language.GetLanguageById(10140046, new object[] { item.Value }) + ",";
                        break;
                    case EItemUseRestrict.FightingCapacity:
                        restrinInfo += GameBase.Language.Language.GetLanguageById(10140047, new object[] { item.Value }) + ",";
                        break;
                    case EItemUseRestrict.VIP:
                        restrinInfo += GameBase.Language.Language.GetLanguageById(10140048, new object[] { item.Value }) + ",";
                        break;
                    case EItemUseRestrict.Genders:
                        // A stored gender value of 1 picks one localized gender word and any other
                        // value picks the other; that word is inserted into the gender text.
                        restrinInfo += GameBase.Language.Language.GetLanguageById(10140049, new object[] { item.Value != 1 ? GameBase.Language.Language.GetLanguageById(10140061, new object[] { }) : GameBase.Language.Language.GetLanguageById(10140060, new object[] { }) }) + ",";
                        break;
                }
            }
            restrinInfo += GameBase.Language.Language.GetLanguageById(10140050, new object[] { });
            return restrinInfo;
        }

        /// <summary>
        /// 检查物品使用限制是否满足
        /// </summary>
        public static void CheckItemRestric(ItemData itemData, out bool isUse, out string restricContent)
        {
            // Null data and non-consumables always pass with empty content.
            restricContent = string.Empty;
            isUse = true;
            if (itemData == null)
            {
                return;
            }
            if (itemData.itemType != EItemType.Consumable)
            {
                return;
            }
            CheckItemRestric(itemData.restrictDic,out isUse,out restricContent);
        }

        /// <summary>
        /// 检查物品使用限制是否满足
        /// </summary>
        public static void CheckItemRestric(Dictionary<EItemUseRestrict, uint> restrictDic, out bool isUse, out string restricContent)
        {
            // Checks each restriction against the player and stops at the first one that fails. It
            // then returns isUse false, and restricContent holds the text built so far, including
            // the failing restriction's text. Example: {Level: 30} with player level 25 sets isUse
            // to false and the content to the level text with 30. A null or empty dictionary
            // passes with empty content.
            restricContent = string.Empty;
            isUse = true;
            if (restrictDic == null || restrictDic.Count == 0)
            {
                return; 
            }

            foreach (var item in restrictDic)
            {
                switch (item.Key)
                {
                    case EItemUseRestrict.Null:
                        break;
                    case EItemUseRestrict.Level:
                        // A check fails only when the player's value is below the required one, so
                        // meeting it exactly passes.
                        if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level) < item.Value)
                        {
                            isUse = false;
                        }
                        restricContent = GameBase.Language.Language.GetLanguageById(10140046, new object[] { item.Value });
                        break;
                    case EItemUseRestrict.FightingCapacity:
                        if (GameProxy.instance.PlayerInfo.PlayerEffect < item.Value)
                        {
                            isUse = false;
                        }
                        restricContent += GameBase.Language.Language.GetLanguageById(10140047, new object[] { item.Value });
                        break;
                    case EItemUseRestrict.VIP:
                        if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel) < item.Value)
                        {
                            isUse = false;
                        }
                        restricContent += GameBase.Language.Language.GetLanguageById(10140048, new object[] { item.Value });
                        break;
                    case EItemUseRestrict.Genders:
                        // Gender is read from GameProxy itself rather than PlayerInfo, and it must
                        // equal the stored value exactly.
                        EGender playerGender = (EGender)GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender);
                        if (playerGender != (EGender)item.Value)
                        {
                            isUse = false;
                        }
                        restricContent += GameBase.Language.Language.GetLanguageById(10140049, new object[] { item.Value != 1 ? GameBase.Language.Language.GetLanguageById(10140061, new object[] { }) : GameBase.Language.Language.GetLanguageById(10140060, new object[] { }) });
                        break;
                }
                // Returning here skips the remaining restrictions, so their text is never added.
                if (!isUse)
                {
                    return;
                }
            }
            // Reached only when every restriction passed.
            isUse = true;
        }
        #endregion
    }
}
