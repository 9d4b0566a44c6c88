/*
 * Holds two configuration tables for the seven-day event and a per-entry status wrapper. Each
 * table class maps CSV columns to fields through CSVElement and loads its file on first access
 * into a static dictionary keyed by one column. The dictionary stays cached until Clear sets it to
 * null, and the next call parses the file again. Reward columns go through write-only properties
 * that parse the cell into GameResData arrays. SevendaysAwardInfo pairs one SevendaysAwardData row
 * with a finished flag read once from SevendaysAwardProxy.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.SevendaysAward.Model
{
    /// <summary>
    /// 七日狂欢排行榜         （单日排行数据结构）
    /// </summary>
    public class SevenDaysRankData
    {
        /// <summary>
        /// Cached table keyed by Day; null until first requested and again after Clear.
        /// </summary>
        private static Dictionary<uint, SevenDaysRankData> _sevendaysRankDataDic;

        [CSVElement("Day")]
        public uint day;
        [CSVElement("Name")]
        public uint tabName;
        [CSVElement("type")]
        public uint type;
        [CSVElement("UIwordsID")]
        public uint desId;
        [CSVElement("SupplementaryWords")]
        public uint supplementaryWords;
        /// <summary>
        /// Write-only: the raw cell is not kept, only the parsed reward1List.
        /// </summary>
        [CSVElement("Rank1_Reward")]
        public string GetRank1Reward
        {
            set { reward1List = CSVUtil.ParseGameResData(value); }
        }
        public GameResData[] reward1List;

        [CSVElement("Rank2_Reward")]
        public string GetRank2Reward
        {
            set { reward2List = CSVUtil.ParseGameResData(value);}
        }
        public GameResData[] reward2List;

        [CSVElement("Rank3_Reward")]
        public string GetRank3Reward
        {
            set { reward3List = CSVUtil.ParseGameResData(value);}
        }
        public GameResData[] reward3List;


        public static Dictionary<uint, SevenDaysRankData> GetSevendaysRankDataDic()
        {
            if (null == _sevendaysRankDataDic)
            {
                _sevendaysRankDataDic = CSVUtil.Parse<uint, SevenDaysRankData>("config/seven_compare", "Day");
            }
            return _sevendaysRankDataDic;
        }

        /// <summary>
        /// Returns null for a day that has no row.
        /// </summary>
        public static SevenDaysRankData GetSevendaysAwardData(uint sevendaysID)
        {
            GetSevendaysRankDataDic();
            if (_sevendaysRankDataDic.ContainsKey(sevendaysID))
                return _sevendaysRankDataDic[sevendaysID];
            return null;
        }

        public static List<SevenDaysRankData> GetAllSevendaysAward()
        {
            GetSevendaysRankDataDic();
            // Returns a new list on each call, so callers may change it without touching the
            // cache; the order follows dictionary enumeration.
            return new List<SevenDaysRankData>(_sevendaysRankDataDic.Values);
        }

        public static void Clear()
        {
            _sevendaysRankDataDic = null;
        }
    }

    /// <summary>
    /// 七日狂欢   （单个活动数据结构）
    /// </summary>
    public class SevendaysAwardData
    {
        /// <summary>
        /// Cached table keyed by ID; null until first requested and again after Clear.
        /// </summary>
        private static Dictionary<uint, SevendaysAwardData> _sevendaysAwardDataDic;

        [CSVElement("ID")]
        public uint sevendaysAwardId;
        [CSVElement("info")]
        public uint sevendaysAwardUIWord;
        [CSVElement("Type")]
        public uint sevendaysAwardType;
        [CSVElement("TabId")]
        public uint tabId;
        [CSVElement("StartTime")]
        public uint startTime;
        [CSVElement("OverTime")]
        public uint overTime;
        [CSVElement("AchieveId")]
        public uint achieveId;
        [CSVElement("Num")]
        public uint num;

        [CSVElement("Award")]
        public string award
        {
            set { awards = CSVUtil.ParseGameResData(value); }
        }
        public GameResData[] awards;

        [CSVElement("FunctionId")]
        public uint functionId;
        [CSVElement("FunctionTargetVal")]
        public uint functionTargetVal;

        [CSVElement("VipLv")]
        public string vipLv
        {
            // An empty cell still yields one entry, the empty string, because string.Split returns
            // a single empty item; GetSevendaysAwardDataByTabId reads that entry as no VIP
            // restriction.
            set 
            {
                this.vipLvs = new List<string>();
                string[] vipStrings = value.Split(CSVUtil.SYMBOL_FIRST);
                foreach (string s in vipStrings)
                {
                    this.vipLvs.Add(s);
                }
            }
        }
        public List<string> vipLvs;

        [CSVElement("SingleID")]
        public uint SingleID;


        /// <summary>
        /// 获取本地配置数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<uint, SevendaysAwardData> GetSevendaysAwardDataDic()
        {
            if (null == _sevendaysAwardDataDic)
            {
                _sevendaysAwardDataDic = CSVUtil.Parse<uint, SevendaysAwardData>("config/sevenday", "ID");
            }
            return _sevendaysAwardDataDic;
        }

        /// <summary>
        /// 获取本地数据
        /// </summary>
        /// <returns></returns>
        public static SevendaysAwardData GetSevendaysAwardData(uint sevendaysID)
        {
            GetSevendaysAwardDataDic();
            if (_sevendaysAwardDataDic.ContainsKey(sevendaysID))
                return _sevendaysAwardDataDic[sevendaysID];
            return null;
        }

        /// <summary>
        /// 获取全部七日活动数据
        /// </summary>
        /// <returns></returns>
        public static List<SevendaysAwardData> GetAllSevendaysAward()
        {
            GetSevendaysAwardDataDic();
            return new List<SevendaysAwardData>(_sevendaysAwardDataDic.Values);
        }

        /// <summary>
        /// 获取指定页签 指定大分类 下Vip等级显示的 活动数据
        /// </summary>
        /// <param name="tabId"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static List<SevendaysAwardData> GetSevendaysAwardDataByTabId(uint tabId , uint typeId)
        {
            // The player's VIP level is compared as a decimal string against the entries from the
            // VipLv cell.
            uint srcVipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            List<SevendaysAwardData> itemsList = new List<SevendaysAwardData>();
            foreach (KeyValuePair<uint, SevendaysAwardData> kp in GetSevendaysAwardDataDic())
            {
                SevendaysAwardData itemData = kp.Value;
                // typeId is matched against SingleID, not against sevendaysAwardType.
                if (tabId == itemData.tabId && typeId == itemData.SingleID)
                {
                    // Example: a row whose VipLv cell lists 3 and 5 is kept for a player at VIP 5,
                    // because "5" is found, and skipped at VIP 4. A row with an empty cell is kept
                    // for every level. Matching uses exact strings, so a space around a level
                    // stops a match.
                    if( itemData.vipLvs[0]==string.Empty || itemData.vipLvs.IndexOf(srcVipLv.ToString()) != -1 )
                    {
                        itemsList.Add(itemData);
                    }
                }
            }
            return itemsList;
        }

        //清除引用
        public static void Clear()
        {
            _sevendaysAwardDataDic = null;
        }
    }

    /// <summary>
    /// 单条数据
    /// </summary>
    public class SevendaysAwardInfo
    {
        private bool _isFinish;
        private SevendaysAwardData _data;

        /// <summary>
        /// A null row leaves Data null and IsFinish false.
        /// </summary>
        public SevendaysAwardInfo(SevendaysAwardData data)
        {
            if (null == data)
            {
                return;
            }
            this._data = data;
            SevendaysElement sevendays = SevendaysAwardProxy.instance.GetSevendaysDataById(_data.sevendaysAwardId);
            // The status is read once here; a later change in the proxy shows up only when a new
            // SevendaysAwardInfo is built.
            _isFinish = sevendays.status == (uint)ESevendaysAwardStatus.ALREADY_GET ? true : false;
        }

        public bool IsFinish
        {
            get { return _isFinish; }
        }

        public SevendaysAwardData Data
        {
            get { return _data; }
        }
    }
}
