/*
 * Holds one robbable player's data, copied from a ClientBattlePlayer entry in a reply.
 */
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace Zenlavio.Treasure.Model
{
    public class TreasurePlayerInfo
    {
        public string name;
        public uint level;
        public List<ClientBattleHero> heroFateList;
        public string probability;
        public ulong charId;
        public uint effect;
        public uint isRobot;

        public TreasurePlayerInfo(ClientBattlePlayer cbp)
        {
            name = cbp.charName;
            level = cbp.charLevel;
            charId = cbp.charId;
            effect = cbp.effect;
            isRobot = cbp.isRobot;
            heroFateList = new List<ClientBattleHero>();
            // The hero list is a new list holding the same hero objects, so later changes to the
            // reply's list do not affect it.
            for (int i = 0, j = cbp.hero.Count; i < j; i++)
            {
                heroFateList.Add(cbp.hero[i]);
            }
        }
    }
}
