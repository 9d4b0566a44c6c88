/*
 * Holds one row of the config/xunlongevent table, with a cache keyed by the id column that is
 * filled on first lookup. Assigning keyitem fills needRes, which the gear view reads to show an
 * event's cost. GetXunLongEventData returns null for unknown ids, and Clear drops the cache so the
 * next lookup parses the table again.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.SearchDragonGetGold.View;
using Zenlavio.Map;
using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.Game.Model;
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Protocol;
namespace Zenlavio.SearchDragonGetGold.Model
{
    public class XunLongEventData
    {
        private static Dictionary<uint, XunLongEventData> _xunLongEventDataDic;
        /// <summary>
        /// 环节记录id
        /// </summary>
        [CSVElement("id")]
        public uint id;
        /// <summary>
        /// 事件id
        /// </summary>
        [CSVElement("eventid")]
        public uint eventId;
        /// <summary>
        /// 事件类型
        /// </summary>
        [CSVElement("eventtype")]
        public ESearchDragonEventType eventType;
        /// <summary>
        /// 玩家战斗时所使用的装备
        /// </summary>
        [CSVElement("keyitem")]
        public string keyItem
        {
            set
            {
                
                // The text "0" means the event needs nothing; it gives an empty list rather than
                // null, so Count checks work.
                if (value == "0")
                {
                    this.needRes = new List<GameResData>();
                }
                else
                {
                    // Any other text is parsed into resource entries and copied into a new list.
                    this.needRes = new List<GameResData>(CSVUtil.ParseGameResData(value));
                }
            }
        }
        /// <summary>
        /// 战斗以外的图片
        /// </summary>
        [CSVElement("icon")]
        public string iconString;
        /// <summary>
        /// 对话内容
        /// </summary>
        [CSVElement("chatid")]
        public uint chatid;
        /// <summary>
        /// 需求资源
        /// </summary>
        public List<GameResData> needRes;
        /// <summary>
        /// 成功多少格
        /// </summary>
        [CSVElement("jindusuccess")]
        public uint success;
        /// <summary>
        /// 失败多少格
        /// </summary>
        [CSVElement("jindufail")]
        public uint fail;
        /// <summary>
        /// 环节特效
        /// </summary>
        [CSVElement("effect")]
        public string effect;
        public static Dictionary<uint, XunLongEventData> GetXunLongEventDataDic()
        {
            // Parsing happens only when the cache is null, that is on first use or after Clear.
            if (_xunLongEventDataDic == null)
            {
                _xunLongEventDataDic =
                Zenlavio.Util.CSVUtil.Parse<uint, XunLongEventData>("config/xunlongevent", "id");
            }
            return _xunLongEventDataDic;
        }
        public static XunLongEventData GetXunLongEventData(uint id)
        {
            // Ensures the cache exists before the dictionary is read directly.
            GetXunLongEventDataDic();
            if (_xunLongEventDataDic.ContainsKey(id))
            {
                return _xunLongEventDataDic[id];
            }
            return null;
        }
        public static void Clear()
        {
            _xunLongEventDataDic = null;
        }
    }
}
