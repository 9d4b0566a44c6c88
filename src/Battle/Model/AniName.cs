/*
 * Holds the animation clip names for battle units as string constants, so every caller uses one
 * shared spelling for each.
 */
using UnityEngine;

namespace Zenlavio.Battle.Model
{
    public class AniName
    {
        public const string SKILL1 = "skill1";
        public const string COMBO_SKILL = "combo_skill";
        public const string ATTACK1 = "attack1";
        public const string WIN = "win";
        public const string HIT = "hit";
        public const string RUN = "run";
        public const string IDLE_ATTACK = "idle_attack";
    }
}
