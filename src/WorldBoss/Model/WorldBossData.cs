/*
 * Loads the rebel army table once, keyed by its Id column, and looks bosses up by the index the
 * server sends, giving null for an unknown index.
 */
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// One row of the world boss table, keyed by the boss index the server sends.
    /// </summary>
    public class WorldBossData
    {
        /// <summary>
        /// Filled on the first lookup. Clear sets it back to null so the table is read again.
        /// </summary>
        private static Dictionary<uint, WorldBossData> _dataDic;

        [CSVElement("Id")]
        public uint id;

        [CSVElement("BossType")]
        public uint bossType;

        [CSVElement("Name")]
        public uint nameUIWordsID;

        [CSVElement("HeroId")]
        public uint heroID;

        [CSVElement("HalfBody")]
        public string halfBody;

        [CSVElement("CloseTime")]
        public uint closeTime;

        [CSVElement("MapId")]
        public uint mapID;

        [CSVElement("MonsterId")]
        public uint monsterID;

        /// <summary>
        /// An unknown id gives null. WorldBossController relies on that to drop bosses the table
        /// does not know.
        /// </summary>
        public static WorldBossData GetWorldBossData(uint id)
        {
            if (_dataDic == null)
            {
                _dataDic = CSVUtil.Parse<uint, WorldBossData>("config/rebelarmy", "Id");
            }
            WorldBossData data = null;
            _dataDic.TryGetValue(id, out data);
            return data;
        }

        public static void Clear()
        {
            _dataDic = null;
        }
    }
}
