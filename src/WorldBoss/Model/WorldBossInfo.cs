using System.Text;
using Zenlavio.Protocol;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// One live world boss as the server reports it, with its table row.
    /// </summary>
    public class WorldBossInfo
    {
        public ulong ownerUserId;
        public string discovererName;
        public uint level;
        public ulong maxHealth;
        public ulong curHealth;
        public uint createTime;
        public bool isShared;
        public WorldBossData worldBossData;

        public WorldBossInfo(RebelArmyBoss boss)
        {
            ownerUserId = boss.ownerUserId;
            discovererName = boss.name == null ? string.Empty : Encoding.UTF8.GetString(boss.name);
            level = boss.lv;
            // The big fields carry health past the uint range; 0 means they are unused.
            maxHealth = boss.maxHealthBig != 0 ? boss.maxHealthBig : boss.maxHealth;
            curHealth = boss.curHealthBig != 0 ? boss.curHealthBig : boss.curHealth;
            createTime = boss.createTime;
            isShared = boss.share != 0;
            worldBossData = WorldBossData.GetWorldBossData(boss.index);
        }
    }
}
