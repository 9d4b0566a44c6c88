/*
 * A behaviour-tree action that plays the named animation and succeeds on the same tick. If this
 * soldier is the one BattleProxy has marked in WaitPlaySoundWinSI, it also plays the soldier's
 * battle-win effect and the map-win background sound.
 */
using System;
using GameBase.BT;
using GameBase.BT.Actions;
using Zenlavio.Battle.Model;
using UnityEngine;
using Zenlavio.Mgr;
using Zenlavio.Game.Model;
using GameBase.Language;

namespace Zenlavio.Battle.Soldier.AI
{
    public class ShowAni : GameBase.BT.Actions.Action<SoldierInstance>
    {
        private readonly string _aniName;

        public ShowAni(string aniName)
        {
            _aniName = aniName;
        }

        protected override ENodeStatus OnStart()
        {
            Context.PlayAni(_aniName);


            // The null check lets this node run where BattleProxy.instance is null.
            if (BattleProxy.instance != null && Context == BattleProxy.instance.WaitPlaySoundWinSI)
            {
                SoundMgr.PlayEff(Context.gameObject, Context.BattleSoldierInfo.soundBattleWin);
                SoundMgr.PlayBG(GameData.GetGameData().soundUImapwin, false);
            }


            return OnUpdate(0);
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
