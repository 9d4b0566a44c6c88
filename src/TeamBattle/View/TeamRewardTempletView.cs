/*
 * Empty placeholder behaviour for a team-battle reward entry; both Unity callbacks do nothing.
 */
using UnityEngine;

using Zenlavio;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.TeamBattle.View
{
    public class TeamRewardTempletView : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
