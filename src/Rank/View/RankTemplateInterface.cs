/*
 * Abstract base for leaderboard rows, which bind one ClientRank entry and its rank type through
 * SetData.
 */
using UnityEngine;
using Zenlavio.Protocol;

namespace Zenlavio.Rank.View
{
    public abstract class RankTemplateInterface : MonoBehaviour
    { 

        public abstract void SetData(ClientRank cr, ERankType type);

    }
}
