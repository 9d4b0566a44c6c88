/*
 * Turns a server RobPrize into two lists of GameResData, one from its show entries and one from
 * its base entries, each in server order.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using UnityEngine;

namespace Zenlavio.Treasure.Model
{
    public class TreasureRewardInfo
    {
        public List<GameResData> showRewardList;
        public List<GameResData> baseRewardList;
        public uint treasureDedrisID;

        /// <summary>
        /// Each ClientSource maps sourceId to subId, sourceNum cast to uint to count, and
        /// sourceType cast to EGameResType. treasureDedrisID is not set here.
        /// </summary>
        public TreasureRewardInfo(RobPrize robPrize)
        {
            showRewardList = new List<GameResData>();
            baseRewardList = new List<GameResData>();

            for (int i = 0, length = robPrize.show.Count; i < length; i++)
            {
                ClientSource clientSource = robPrize.show[i];
                GameResData resData = new GameResData();
                resData.subId = clientSource.sourceId;
                resData.count = (uint)clientSource.sourceNum;
                resData.eGameResType = (EGameResType)clientSource.sourceType;
                showRewardList.Add(resData);
            }

            for (int i = 0, length = robPrize.@base.Count; i < length; i++)
            {
                ClientSource clientSource = robPrize.@base[i];
                GameResData resData = new GameResData();
                resData.subId = clientSource.sourceId;
                resData.count = (uint)clientSource.sourceNum;
                resData.eGameResType = (EGameResType)clientSource.sourceType;
                baseRewardList.Add(resData);
            }
        }
    }
}
