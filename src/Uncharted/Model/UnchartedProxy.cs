/*
 * Keeps the player's chapter progress in a single scene singleton: a map from chapter id to
 * progress, the highest chapter and stage reached, the best star total and the shop goods on sale.
 * RefreshAllChapters rebuilds the map from the server list, records the highest chapter and its
 * stage count, then unlocks the next chapter when the last one is cleared. Later results update
 * single stages or whole chapters, and the query methods give the views names, entry checks,
 * history text, buff totals and battle attempt counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Vip.Model;
using GameBase.Language;
using Zenlavio.Refresh.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;

namespace Zenlavio.Uncharted.Model
{
    public class UnchartedProxy : MonoBehaviour
    {
        #region field
        /// <summary>
        /// Holds only the chapters the player has reached. A missing key means the chapter is still
        /// locked, which CanEnterChapter and the chapter cards rely on.
        /// </summary>
        Dictionary<int, UnchartedChapterInfo> _chapterDic = new Dictionary<int, UnchartedChapterInfo>();

        // 最高历史获得的星数
        uint _historyStarCount;

        // 历史最大层
        uint _historyRecordMaxChapter;
        /// <summary>
        /// Number of star entries recorded for the highest chapter id.
        /// </summary>
        int _historyRecordMaxStage;

        // 购物商店在售的物品
        Protocol.ClientGoodsInfo _onSaleGoodsInfo;
        #endregion

        #region property
        
        public uint HistoryRecordMaxChapter
        {
            get
            {
                return _historyRecordMaxChapter;
            }
        }

        public uint HistoryStarCount
        {
            get
            {
                return _historyStarCount;
            }
        }

        public ClientGoodsInfo OnSaleGoodsInfo
        {
            get
            {
                return _onSaleGoodsInfo;
            }
        }

        #endregion

        #region singleton
        public static UnchartedProxy instance;

        void Awake()
        {
            // A second instance throws, so only one proxy may exist in the scene.
            if (UnchartedProxy.instance != null)
                throw new Exception("ServerTeamWarController must be singleton");
            UnchartedProxy.instance = this;
        }

        #endregion

        #region method


        // 刷新所有的信息
        internal void RefreshAllChapters(List<SecretHole> list)
        {
            // This is a full rebuild, so the old chapters and the old record are discarded before
            // the list is read.
            _chapterDic.Clear();
            _historyRecordMaxChapter = 0;
            _historyRecordMaxStage = 0;

            SecretHole sh;
            for (int i = 0, imax = list.Count; i < imax; i++ )
            {
                sh = list[i];
                _chapterDic[(int)sh.id] = new UnchartedChapterInfo(sh.id, sh);
                
                // A higher chapter id resets the stage record. For example, id 1 with 5 entries
                // followed by id 2 with 3 entries ends at chapter 2, stage 3.
                if (_historyRecordMaxChapter < sh.id)
                {
                    _historyRecordMaxChapter = sh.id;
                    _historyRecordMaxStage = 0;
                }

                // The record stage is the stage count in the highest chapter id, whatever the
                // list order.
                if (_historyRecordMaxChapter == sh.id && _historyRecordMaxStage < sh.star.Count)
                {
                    _historyRecordMaxStage = sh.star.Count;
                }
            }

            TryAddNextNewChapter();
        }

        void TryAddNextNewChapter()
        {
            // With no progress at all, chapter 1 is unlocked. Otherwise the highest id is found by
            // sorting the keys, and the next id is added only when that chapter is cleared and the
            // config row count is larger than it. For example, a cleared chapter 4 with 6
            // configured rows adds chapter 5.
            if (_chapterDic.Count == 0)
            {
                _chapterDic[1] = new UnchartedChapterInfo(1, null);
            }
            else
            {
                List<int> keyList = new List<int>(_chapterDic.Keys);
                keyList.Sort(CustomSort);

                int lastKey = keyList[keyList.Count - 1];

                UnchartedChapterInfo info = _chapterDic[lastKey];
                if (info.IsChapterCleared() && UnchartedChapterData.GetTotalCount() > lastKey)
                {
                    _chapterDic[lastKey + 1] = new UnchartedChapterInfo((uint)(lastKey + 1), null);
                }
            }
        }

        private static int CustomSort(int a, int b)
        {
            if (a < b) return -1;
            return 1;
        }

        // 刷新章节战斗结果
        public void RestoreChapterInfo(UnchartedChapterInfo info)
        {
            UnchartedChapterInfo info2;
            // A chapter not yet in the map gets a fresh entry. Either way, its stars and total are
            // replaced by those in info.
            _chapterDic.TryGetValue(info.Data.id, out info2);
            if (info2 == null)
            {
                info2 = new UnchartedChapterInfo((uint)info.Data.id, info.TotalStarCount);
            }

            info2.RefreshStageStarByInfo(info);
            _chapterDic[info.Data.id] = info2;
        }

        // 刷新历史获得的星星数
        internal void RefreshStarCount(uint historyStarCount)
        {
            // Zero is ignored, so an earlier nonzero count is kept.
            if (historyStarCount > 0)
            {
                _historyStarCount = historyStarCount;
            }
        }

        // 读取Buff加成的属性
        public void ReadUnchartedBuffs(List<uint> list, ref PropertyData basePropData,
            ref PropertyData percentPropData)
        {
            // Both outputs are reset before summing, so whatever the caller passed in is
            // discarded. Only the base value and base percent of each buff are added, using
            // PropertyData's + operator.
            basePropData = new PropertyData();
            percentPropData = new PropertyData();
            UnchartedBuffData data;
            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                data = UnchartedBuffData.GetDataById((int)list[i]);
                if (data == null)
                {
                    continue;
                }

                basePropData = basePropData + data.pdBaseValue;
                percentPropData = percentPropData + data.pdBasePercent;
            }
        }

        // 获得历史战绩文字
        internal string GetHistoryRecordWord()
        {
            // Needs a recorded chapter with at least one stage entry; otherwise the fallback text
            // is returned.
            if (_chapterDic.Count > 0 && _historyRecordMaxChapter > 0 && _historyRecordMaxStage > 0)
            {
                UnchartedChapterData data = UnchartedChapterData.GetDataById((int)_historyRecordMaxChapter);
                return Language.GetLanguageById(15001010, 
                    Language.GetLanguageById(data.nameId), _historyRecordMaxStage);
            }
            else
            {
                return Language.GetLanguageById(15001011);
            }

        }

        // 根据章节Id读取章节显示出来的信息
        public UnchartedChapterInfo GetChapterInfoById(int chapterId)
        {
            UnchartedChapterInfo info;
            _chapterDic.TryGetValue(chapterId, out info);
            return info;
        }

        // 根据章节Id读取章节名称
        public string GetChapterNameById(int chapterId)
        {
            UnchartedChapterData data = UnchartedChapterData.GetDataById(chapterId);
            if (data == null)
            {
                return chapterId.ToString();
            }
            return Language.GetLanguageById(data.nameId);
        }

        // 判断是否可进入章节
        internal bool CanEnterChapter(int chapterId)
        {
            // The checks run in order (chapter unlocked, config present, level high enough), and
            // each failure shows its own message before returning false.
            if (!_chapterDic.ContainsKey(chapterId))
            {
                Alert.FlyWordErr(Language.GetLanguageById(15000901));
                return false;
            }

            UnchartedChapterData data = UnchartedChapterData.GetDataById(chapterId);
            if (data == null)
            {
                Alert.FlyWordErr(Language.GetLanguageById(15000903));
                return false;
            }

            if (data.requiredLevel > GameProxy.instance.GetBaseRes(EBaseResType.Level))
            {
                Alert.FlyWordErr(Language.GetLanguageById(15000902, data.requiredLevel));
                return false;
            }

            return true;
        }

        // 读取开启关卡的次数维度信息：还剩多少次、开启关卡需要的金钱
        internal void ReadOpenChapterTimes(out uint remainTimes, out uint totalAllowedTimes,
            out uint costForNextTime)
        {
            VipData vipData = VipData.GetVipData(GameProxy.instance.GetBaseRes(EBaseResType.VipLevel));
            // Allowed attempts are VIP attempts plus free attempts, and the next cost comes from
            // the refresh price table indexed by the number of attempts already bought. For
            // example, with 2 free, 1 bought and 3 used, 3 is at least 3, so the cost is the price
            // at index 1; with only 1 used, the next attempt is free.
            totalAllowedTimes = vipData.unchartedBattleTimes + 
                GameData.GetGameData().unchartedFreeBattleTimes;

            uint currentUsedTimes = GameProxy.instance.GetRefreshCount(ERefershType.UnchartedBattleTimes);
            remainTimes = totalAllowedTimes - currentUsedTimes;

            // 如果用掉的次数超过了免费次数+已购次数
            if (currentUsedTimes >=
                GameData.GetGameData().unchartedFreeBattleTimes +
                GameProxy.instance.GetBuyTimes(ERefershType.UnchartedBattleTimes))
            {
                RefreshData data = RefreshData.GetRefreshData((uint)ERefershType.UnchartedBattleTimes);
                costForNextTime = data.GetrefreshValueArrByIndex(
                    GameProxy.instance.GetBuyTimes(ERefershType.UnchartedBattleTimes));
            }
            else
            {
                costForNextTime = 0; // 该次挑战免费
            }
        }

        // 刷新章节关卡的星数、并视情况开启章节
        internal void RefreshStageStar(uint chapterId, uint stageIndex, uint star)
        {
            UnchartedChapterInfo info;
            _chapterDic.TryGetValue((int)chapterId, out info);
            
            // An unknown chapter id above zero gets a new empty entry so the stage star can be
            // stored, while chapter 0 is ignored.
            if (info == null && chapterId > 0)
            {
                info = new UnchartedChapterInfo(chapterId, (Protocol.SecretHole)null);
                _chapterDic[(int)chapterId] = info;
            }

            if (info != null)
            {
                info.RefreshStageStar((int)stageIndex, (byte)star);
            }
        }

        // 刷新大米商店信息
        internal void RefreshOnSaleGoods(Protocol.ClientGoodsInfo info)
        {
            _onSaleGoodsInfo = info;
        }
        #endregion
    }
}
