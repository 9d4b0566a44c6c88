/*
 * A singleton registry that maps node names in XML behaviour-tree configs to factories that build
 * soldier action nodes. Each parser builds a new node for each occurrence, so per-node state such
 * as speeds, distances and counters is not shared between trees. Only show_ani and talk read
 * attributes, ani_name and talk_content.
 */
using System.Xml;
using GameBase.BT;
using GameBase.BT.Actions;
using Zenlavio.Battle.Soldier.AI;
using Zenlavio.Battle.Soldier.AI.Home;


namespace Zenlavio.Battle.Soldier
{
    /// <summary>
    /// NPC行为树配置
    /// </summary>
    public sealed class SoldierBTLib : BehaviourTreeLib<SoldierInstance>
    {
        /// <summary>
        /// Created on the first read of Instance and kept for the life of the program.
        /// </summary>
        private static SoldierBTLib _instance;

        public static SoldierBTLib Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoldierBTLib();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The constructor is private, so every node parser is registered here once, when the
        /// singleton is first built.
        /// </summary>
        private SoldierBTLib()
        {
            AddNodeParser(
             "show_ani",
                (XmlReader xml, string xmlMark) =>
                 {
                     // XmlReader's indexer gives null when the attribute is absent, so the node
                     // receives null.
                     return new ShowAni(xml["ani_name"]);
                 });


            AddNodeParser(
                "find",
                (XmlReader xml, string xmlMark) =>
                {
                    return new Find();
                });
            AddNodeParser(
                 "move_to_ready_pos",
                (XmlReader xml, string xmlMark) =>
                {
                    return new MoveToReadyPos();
                });
            AddNodeParser(
                 "move_to_target",
                (XmlReader xml, string xmlMark) =>
                {
                    return new MoveToTarget();
                });

            AddNodeParser(
                "waiting_move",
                (XmlReader xml, string xmlMark) =>
                {
                    return new WaitingMove();
                });
            AddNodeParser(
                 "attack",
                (XmlReader xml, string xmlMark) =>
                {
                    return new Attack();
                });
            AddNodeParser(
                "battle_ready",
                (XmlReader xml, string xmlMark) =>
                {
                    return new BattleReady();
                });

            AddNodeParser(
                           "killed_all_enemy",
                           (XmlReader xml, string xmlMark) =>
                           {
                               return new KilledAllEnemy();
                           });


            AddNodeParser(
                        "adjust_pos",
                        (XmlReader xml, string xmlMark) =>
                        {
                            return new AdjustPos();
                        });



            AddNodeParser(
                "talk",
                (XmlReader xml, string xmlMark) =>
                {
                    // The home-scene nodes are fully qualified. A missing talk_content gives null,
                    // which Talk treats as clearing the bubble.
                    return new Zenlavio.Battle.Soldier.AI.Home.Talk(xml["talk_content"]);
                });

            AddNodeParser(
                        "move_to_random",
                        (XmlReader xml, string xmlMark) =>
                        {
                            return new Zenlavio.Battle.Soldier.AI.Home.MoveToRandom();
                        });

            AddNodeParser(
            "adjust_pos_home",
            (XmlReader xml, string xmlMark) =>
            {
                // adjust_pos_home builds the home variant, AdjustPosHome, separately from
                // adjust_pos.
                return new Zenlavio.Battle.Soldier.AI.Home.AdjustPosHome();
            });
        }
    }
}
