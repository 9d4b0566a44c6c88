/*
 * Loads the online-reward table from CSV into a static dictionary built on first use and keyed by
 * id, and wraps each row with its claim state. OnlineRewardInfo compares the row's required online
 * time with the player's online time and the server's got flag to decide whether the reward can be
 * claimed.
 */
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using System.Collections.Generic;

namespace Zenlavio.OnLinePrize.Model
{
    public class OnlineRewardData
    {
        private static Dictionary<uint, OnlineRewardData> onlineRewardDataDic;
        [CSVElement("id")]
        public uint id;
        [CSVElement("OnlineTime")]
        public uint onlineTime;
        [CSVElement("OnlinePrize")]
		public string onlinePrize { set { this.prizeArray = CSVUtil.ParseGameResData (value); } }
        public GameResData[] prizeArray;

        public static Dictionary<uint, OnlineRewardData> GetOnlineRewardDataDic()
        {
            if (onlineRewardDataDic == null)
                onlineRewardDataDic = CSVUtil.Parse<uint, OnlineRewardData>("config/onlinereward", "id");
            return onlineRewardDataDic;
        }

        /// <summary>
        /// Builds the cache if needed; unknown ids return null.
        /// </summary>
        public static OnlineRewardData GetGetOnlineRewardData(uint id)
        {
            GetOnlineRewardDataDic();
            if (onlineRewardDataDic.ContainsKey(id))
                return onlineRewardDataDic[id];
            return null;
        }

        /// <summary>
        /// Drops the cache so the next lookup parses the table again.
        /// </summary>
        public static void Clear()
        {
            onlineRewardDataDic = null;
        }
    }

    public class OnlineRewardInfo
    {
        OnlineRewardData _data;
        bool _isGot;
        PrizeInfo _prize;

        public OnlineRewardInfo(OnlineRewardData rewardData)
        {
            _data = rewardData;
            // _prize is still unset here, so a new info reports not got until UpdateRewardInfo is
            // called.
            if (_prize == null) _isGot = false;
            else _isGot = _prize.got == 1 ? true : false;
        }

        public OnlineRewardData Data
        {
            get { return _data; }
        }

        public bool IsCanGet
        {
            get
            {
                // Claimable once online time reaches the requirement (600 against 600 counts), and
                // only while not yet got.
                if (Game.Model.GameProxy.instance.OnlineTime >= _data.onlineTime && !IsGot)
                    return true;
                else
                    return false;
            }
        }

        public bool IsGot
        {
            get
            {
                return _isGot;
            }
        }

        public void UpdateRewardInfo(PrizeInfo prize)
        {
            _prize = prize;
            // Only got == 1 counts as got; null or any other value means not got.
            if (_prize == null) _isGot = false;
            else _isGot = _prize.got == 1 ? true : false;
        }
    }
}
