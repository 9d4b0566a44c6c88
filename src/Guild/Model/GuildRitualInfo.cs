/*
 * Builds a guild ritual snapshot from the ClientGuildRitual protocol message: the ritual day
 * count, the ritual index, whether the seven-day reward was taken, and four progress-chest flags
 * unpacked from a bitmask.
 */
namespace Zenlavio.Guild.Model
{
    using Zenlavio.Protocol;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class GuildRitualInfo
    {
        public GuildRitualInfo()
        {
        }

        public GuildRitualInfo(ClientGuildRitual info)
        {
            this.myRitualDays = info.days;
            this.hasReceivedSevenDayReward = info.rewardgot == 1;
            this.ritualIndex = info.ritual;
            // Each bit of ratereward maps to one chest, from bit 0 (value 1) for chest 0 to bit 3
            // (value 8) for chest 3. For example, ratereward 5 marks chests 0 and 2. Higher bits
            // are ignored.
            this.hasReceivedProgressReward = new List<bool> { false, false, false, false };
            if ((info.ratereward & 1) == 1)
            {
                this.hasReceivedProgressReward[0] = true;
            }
            if ((info.ratereward & 2) == 2)
            {
                this.hasReceivedProgressReward[1] = true;
            }
            if ((info.ratereward & 4) == 4)
            {
                this.hasReceivedProgressReward[2] = true;
            }
            if ((info.ratereward & 8) == 8)
            {
                this.hasReceivedProgressReward[3] = true;
            }
        }

        /// <summary>
        /// Valid indexes are 0 to 3 on a list built by the message constructor. The parameterless
        /// constructor leaves the list null.
        /// </summary>
        public bool HasReceivedChest(uint index)
        {
            return this.hasReceivedProgressReward[(int) index];
        }

        public uint myRitualDays { get; set; }

        public bool hasReceivedSevenDayReward { get; set; }

        public uint ritualIndex { get; set; }

        public List<bool> hasReceivedProgressReward { get; set; }
    }
}
