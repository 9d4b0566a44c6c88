/*
 * Holds one row of the config/xunlong table and caches lookups over it. GetXunLongDataDic parses
 * the table on first use into a dictionary keyed by the id column. The id lookup, the (xunlongID,
 * step) lookup and XunLongChapterDic all go through that cache. XunLongChapterDic groups the rows
 * by xunlongID the first time it is read. Clear drops only the id cache, so a chapter grouping
 * built earlier stays as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.SearchDragonGetGold.View;
using Zenlavio.Map;
using Zenlavio.Map.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using GameBase.Language;
namespace Zenlavio.SearchDragonGetGold.Model
{
    public class XunLongData
    {
        /// <summary>
        /// Lazily filled cache of every row by id; it is null until the first lookup and again
        /// after Clear.
        /// </summary>
        private static Dictionary<uint, XunLongData> _xunLongDataDic;
        /// <summary>
        /// 寻龙记录id
        /// </summary>
        [CSVElement("id")]
        public uint id;
        /// <summary>
        /// 寻龙分组 例如寻龙：挖矿副本1 对应相应的id
        /// </summary>
        [CSVElement("xunlongid")]
        public uint xunlongID;
        /// <summary>
        /// 寻龙名字
        /// </summary>
        [CSVElement("name")]
        public uint nameWordId;

        /// <summary>
        /// 寻龙谜团环节 例如每场玩法总共有6个event：攻占古战场1-5  每个event 就是一个阶段：为第几个阶段（分为menu boss分别为0 1）
        /// </summary>
        [CSVElement("step")]
        public uint step;
        /// <summary>
        /// 寻龙总进度 攻占新地图后，需要走符合数量的格子挑战boss
        /// </summary>
        [CSVElement("total")]
        public uint total;
        /// <summary>
        /// 菜地界面 章节图片
        /// </summary>
        [CSVElement("mapicon_1")]
        public string mapicon_1;
        /// <summary>
        /// 菜单界面 章节图片
        /// </summary>
        [CSVElement("mapicon_2")]
        public string mapicon_2;
        /// <summary>
        /// 寻龙bossid
        /// </summary>
        [CSVElement("bossid")]
        public uint bossid;
        /// <summary>
        /// 寻龙boss的剧情
        /// </summary>
        [CSVElement("bossstory")]
        public uint bossSoryWordId;
        /// <summary>
        /// 寻龙boss的战斗地图
        /// </summary>
        [CSVElement("battlemapid")]
        public uint mapId;
        /// <summary>
        /// 环节音乐
        /// </summary>
        [CSVElement("bgm")]
        public string bgm;
        public static Dictionary<uint, XunLongData> GetXunLongDataDic()
        {
            // Parsing happens once; later calls return the same dictionary until Clear resets it.
            if (_xunLongDataDic == null)
            {
                _xunLongDataDic =
                Zenlavio.Util.CSVUtil.Parse<uint, XunLongData>("config/xunlong", "id");
            }
            return _xunLongDataDic;
        }
        public static XunLongData GetXunLongData(uint id)
        {
            // Called for its side effect of filling the cache before the field is read directly.
            GetXunLongDataDic();
            if (_xunLongDataDic.ContainsKey(id))
            {
                return _xunLongDataDic[id];
            }
            // Unknown ids give null rather than throwing, so callers must check the result.
            return null;
        }
        public static void Clear()
        {
            _xunLongDataDic = null;
        }
        /// <summary>
        /// Rows grouped by xunlongID, built on first read from the id cache and kept afterwards.
        /// </summary>
        private static Dictionary<uint, List<XunLongData>> _xunLongChapterDic;
        public static Dictionary<uint, List<XunLongData>> XunLongChapterDic
        {
            get
            {
                if (_xunLongChapterDic == null)
                {
                    _xunLongChapterDic = new Dictionary<uint, List<XunLongData>>();
                    // Rows go into each list in the id dictionary's enumeration order. For
                    // example, rows 1 and 2 with xunlongid 1 and row 3 with xunlongid 2 give {1:
                    // [row1, row2], 2: [row3]}.
                    foreach (var item in GetXunLongDataDic())
                    {
                        // The first row of a group creates its list; later rows of the same group
                        // join that list.
                        if (!_xunLongChapterDic.ContainsKey(item.Value.xunlongID))
                        {
                            List<XunLongData> data = new List<XunLongData>();
                            data.Add(item.Value);
                            _xunLongChapterDic.Add(item.Value.xunlongID, data);
                        }
                        else
                        {
                            if (_xunLongChapterDic.ContainsKey(item.Value.xunlongID))
                            {
                                // The Contains check keeps the same row object from being added to
                                // a group twice.
                                if (!_xunLongChapterDic[item.Value.xunlongID].Contains(item.Value))
                                {
                                    _xunLongChapterDic[item.Value.xunlongID].Add(item.Value);
                                }
                            }
                        }
                    }
                }
                return XunLongData._xunLongChapterDic;
            }
        }
        /// <summary>
        /// 通过chapterid和step找到对应的item
        /// </summary>
        /// <param name="xunLongid"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public static XunLongData GetXunLongData(uint xunLongid,uint step)
        {
            // Linear scan over all rows that returns the first row matching both the group and the
            // step, or null when none matches.
            GetXunLongDataDic();
            foreach (var item in _xunLongDataDic)
            {
                if(item.Value.xunlongID == xunLongid && item.Value.step == step)
                {
                    return item.Value;
                }
            }
            return null;
        }
    }
}
