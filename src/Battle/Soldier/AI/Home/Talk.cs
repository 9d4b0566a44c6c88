/*
 * A behaviour-tree action that shows a speech bubble over the soldier's head and succeeds on the
 * same tick. The configured text only decides between clearing the bubble and speaking. The words
 * shown come from the NPC's random word id or, for a player hero, its joke word id.
 */
using System;
using GameBase.BT;
using GameBase.BT.Actions;
using GameBase.Language;
using Zenlavio.Home.Model;
using UnityEngine;
using Zenlavio.Home;
using Zenlavio.Hero.Model;
using Zenlavio.Mgr;

namespace Zenlavio.Battle.Soldier.AI.Home
{
    public class Talk : GameBase.BT.Actions.Action<SoldierInstance>
    {
        private readonly string _talkContent;

        public Talk(string talkContent)
        {
            _talkContent = talkContent;
        }

        protected override ENodeStatus OnStart()
        {
            // Empty or null content clears the bubble by passing null.
            if (string.IsNullOrEmpty(_talkContent))
            {
                Context.SoldierHeadView.Talk(null);
            }
            else
            {
                // NPC data takes priority. Player heroes also play the "win" animation.
                if (Context.npcData != null)
                {
                    Context.SoldierHeadView.Talk(Language.GetLanguageById(Context.npcData.GetRandomWordsId()));
                }
                else
                {
                    // A soldier with neither NPC data nor player info shows nothing.
                    if (Context.homePlayerInfo != null)
                    {
                        Context.SoldierHeadView.Talk(Language.GetLanguageById(Context.homePlayerInfo.HeroData.jokeDescWordsId));
                        Context.PlayAni("win", true);
                    }
                }
            }
            return ENodeStatus.Success;
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {

            return ENodeStatus.Success;
        }

        protected override void OnReset()
        {

        }
    }
}
