/*
 * Flattens one reward tier of a ClientActivity into a single row object. The constructor reads
 * entry i from each of the activity's parallel lists. When a list is shorter than i, the field
 * gets 0, an empty string or an empty list instead of throwing. Activity-wide values such as id
 * and value are copied to every row.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Protocol;

namespace Zenlavio.Activity.Model
{
    /// <summary>
    /// 客户端活动处理数据信息
    /// </summary>
    public class ClientData
    {
        public uint id;            // 返回底板数据的时候添加的属性
        public uint value;         // 服务器的数据
        public uint rewardGot;     // 领取的奖励数据
        public uint maxValue;       // 领取这个奖励所需要的value值
        public string childdesc;    // 奖励项目的描述
        public List<ClientSource> sources;  // 奖励的物品  财富，装备，将魂，等
        public uint i;              // 第几次领取
        public uint getTime;        // 可领取的次数
        public uint shareValue; // 分享 活动信息
        public string sharedesc; // 分享描述
        public uint saleValue;
        public uint curTime;//单笔消费当前次数

        public List<ClientSource> rewards;

        /// <summary>
        /// Both item lists are fresh lists filled from the activity's reward groups, so clearing
        /// them does not touch the activity's own lists.
        /// </summary>
        public ClientData(ClientActivity data, int i)
        {
            rewardGot = i >= data.rewardGot.Count ? 0 : data.rewardGot[i];
            childdesc = i >= data.childDesc_l.Count ? string.Empty : Language.GetLanguageFromI18N(data.childDesc_l[i]);
            maxValue = i >= data.values.Count ? 0 : data.values[i];
            sources = new List<ClientSource>();
            if (i < data.rewards.Count)
            {
                sources.AddRange(data.rewards[i].source);
            }
            rewards = new List<ClientSource>();
            if (i < data.values2.Count)
            {
                rewards.AddRange(data.values2[i].source);
            }

            value = data.value;
            getTime = i >= data.getTimes.Count ? 0 : data.getTimes[i];
            saleValue = i >= data.everyValues.Count ? 0 : data.everyValues[i];
            curTime = i >= data.everyDoneValues.Count ? 0 : data.everyDoneValues[i];
            id = data.id;
            this.i = (uint)i;
            sharedesc = i >= data.shareTex.Count ? string.Empty : data.shareTex[i];
            shareValue = i >= data.shareValues.Count ? 0 : data.shareValues[i];
        }
    }

}
