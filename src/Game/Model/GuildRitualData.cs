/*
 * Holds a guild ritual's resource cost and rewards, and turns the cost into a GameResData entry.
 */
using Zenlavio.Game.Model;

namespace Zenlavio.Game.Model
{
    public class GuildRitualData
    {
        public EBaseResType costType; //资源类型
        public uint cost; //资源数量
        public uint contribution; //贡献
        public uint guildExp; //公会经验
        public uint ritualProgress;//仪式进度

        public GuildRitualData()
        {
        }

        /// <summary>
        /// Uses costType's numeric value as subId, with the type always set to RES.
        /// </summary>
        internal GameResData ConvertToResData()
        {
            return new GameResData
            {
                subId = (uint)costType,
                eGameResType = EGameResType.RES,
                count = cost
            };
        }
    }
}
