/*
 * Holds one row of the shop configuration table and a lazily built, process-wide cache of all rows
 * keyed by ShopID. CSV columns are bound through CSVElement attributes. Several columns bind to
 * string properties whose setters parse the raw text into the arrays kept in the fields below.
 * GetShopData and GetShopDataDic build the cache from "config/shop" on first use, and Clear drops
 * it so the next lookup parses the file again.
 */
namespace Zenlavio.Shop.Model
{
    using Game;
    using Game.Model;
    using System.Collections.Generic;
    using Util;

    public class ShopData
    {
        [CSVElement("ShopID")]
        public uint shopID;
        [CSVElement("ShopName")]
        public uint shopNameUIWordsID;
        [CSVElement("ShopChat")]
        public uint shopChatUIWordsID;
        [CSVElement("ShopType")]
        public byte shopType;
        [CSVElement("MoneyType")]
        public EBaseResType moneyType;
        [CSVElement("RefershType")]
        public uint refershType;
        [CSVElement("RefreshCost")]
        public string _refreshCost
        {
            set
            {
                // An empty or missing cell leaves refreshCost untouched, so it keeps its default
                // of null rather than becoming an empty array.
                if (!string.IsNullOrEmpty(value))
                {
                    this.refreshCost = CSVUtil.ParseGameResData(value);
                }
            }
        }
        [CSVElement("CloseTime")]
        public uint closeTime;
        [CSVElement("DayNum")]
        public uint dayNum;
        [CSVElement("RefreshTime")]
        public string refreshTimeStr
        {
            // The getter returns an empty string; the parsed values can only be read through
            // GetRefreshTimeArrByIndex.
            get
            {
                return string.Empty;
            }
            set
            {
                this.refreshTimeArr = CSVUtil.GetArrayByString(value);
            }
        }
        [CSVElement("GoodsList")]
        public string GoodsLibraryStr
        {
            get
            {
                return string.Empty;
            }
            set
            {
                this.GoodsLibraryArr = CSVUtil.GetArrayByString(value);
            }
        }
        [CSVElement("CoinType")]
        public string ShopCoinTypesString
        {
            set
            {
                this.ShopCoinTypes = CSVUtil.ParseGameResData(value);
            }
        }

        public GameResData[] refreshCost;
        private uint[] refreshTimeArr;
        private uint[] GoodsLibraryArr;
        public GameResData[] ShopCoinTypes;

        /// <summary>
        /// Shared by every lookup; null means the table has not been parsed yet, or Clear has
        /// dropped it.
        /// </summary>
        private static Dictionary<uint, ShopData> _shopDataDic;

        public static Dictionary<uint, ShopData> GetShopDataDic()
        {
            if (_shopDataDic == null)
            {
                _shopDataDic = CSVUtil.Parse<uint, ShopData>("config/shop", "ShopID");
            }
            return _shopDataDic;
        }

        public static ShopData GetShopData(uint shopID)
        {
            // Called only to make sure the cache is loaded; a shopID with no row gives null rather
            // than throwing.
            GetShopDataDic();
            if (_shopDataDic.ContainsKey(shopID))
            {
                return _shopDataDic[shopID];
            }
            else
            {
                return null;
            }
        }

        public static void Clear()
        {
            _shopDataDic = null;
        }

        public uint GetRefreshTimeArrByIndex(uint Index)
        {
            // An index past the end returns 0 instead of throwing, so 0 is also the "no value"
            // result.
            if (Index < 0 || Index >= this.refreshTimeArr.Length)
            {
                return 0;
            }
            return refreshTimeArr[Index];
        }

        public uint GetGoodsLibraryArrByIndex(uint Index)
        {
            if (Index < 0 || Index >= this.GoodsLibraryArr.Length)
            {
                return 0;
            }
            return GoodsLibraryArr[Index];
        }
    }
}
