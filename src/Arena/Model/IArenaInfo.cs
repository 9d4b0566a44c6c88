/*
 * Plain data holders for the arena: ArenaInfo carries current rank, best rank and the opponent
 * list, while ArenaReward carries coin amounts, ranks, item and source lists, and a show flag.
 */
using System.Collections.Generic;
using Zenlavio.Protocol;
namespace Zenlavio.Arena.Model
{
    public struct ArenaInfo
    {
        public uint rank;
        public List<ClientArenaOpponent> opponentList;
        public uint bestRank;
    }

    public struct ArenaReward
    {
        public uint coinCopper;//铜钱(两种展示情况:竞技场战斗结束后的新人奖励 竞技场任务奖励)
        public uint coinConquer;//金币锭(两种展示情况:竞技场战斗结束后的新人奖励 竞技场任务奖励)
        public uint newRank;//排名(竞技场战斗结束后的新人奖励的排名,也用来验证是否是今天第一次竞技场战斗)
        public uint bestRank;//历史最佳排名
        public uint coinDiamond;
        public List<ItemInfo> items;//道具
        public List<ClientSource> csLst;
        public bool isShow; //模块显示与否
    }
}
