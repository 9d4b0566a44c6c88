/*
 * Describes one row of the VIP configuration table and keeps the rows in a static dictionary keyed
 * by the VIP column. The table is parsed from config/vipinfo on first access and reused until
 * Clear drops it, after which the next lookup parses it again. The two write-only string
 * properties are parsed into reward arrays while rows are read.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.RechargeShop.Model
{
    public class VipInfoData
    {
        private static Dictionary<uint, VipInfoData> _vipInfoDataDic;
        [CSVElement("VIP")]
        public uint vipLevel;
        [CSVElement("V1Man")]
        public string V1Man { set { manPresent = CSVUtil.ParseGameResData(value); } }
        [CSVElement("V1Woman")]
        public string V1Woman { set { womanPresent = CSVUtil.ParseGameResData(value); } }

        public GameResData[] manPresent;
        public GameResData[] womanPresent;

        [CSVElement("vipdes")]
        public uint vipdes;
        [CSVElement("vipchan")]
        public uint vipchan;

        public static Dictionary<uint, VipInfoData> GetVipInfoDataDic()
        {
            if (_vipInfoDataDic == null)
            {
                _vipInfoDataDic = CSVUtil.Parse<uint, VipInfoData>("config/vipinfo", "VIP");
            }
            return _vipInfoDataDic;
        }

        /// <summary>
        /// 通过vip等级获取对应的VipInfoData
        /// </summary>
        /// <param name="vip">玩家vip等级</param>
        public static VipInfoData GetVipInfoData(uint vip)
        {
            // Loads the table on demand before the lookup; an unknown level returns null.
            GetVipInfoDataDic();

            if (_vipInfoDataDic.ContainsKey(vip))
            {
                return _vipInfoDataDic[vip];
            }
            return null;
        }
        public static void Clear()
        {
            _vipInfoDataDic = null;
        }
    }
}
