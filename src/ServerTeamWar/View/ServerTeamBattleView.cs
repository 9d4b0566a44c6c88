/*
 * Plays back a server team battle as a sequence of rounds, driving the two
 * ServerTeamFighterSubNode panels and a shared animator from the turn data held by
 * ServerTeamWarController. Start-up loads both rosters and plays the intro state. After that, each
 * round asks the controller for its turn info, and the battle ends once no turn is returned.
 * Within a round, progress passes through three barriers: entry, HP bar update and death handling.
 * Each barrier counts one signal per side and is reset when the round starts, while combo counters
 * carry across rounds and feed the round-result text.
 */
using System;
using UnityEngine;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Hero;
using Zenlavio.ServerTeamWar.Model;
using MDebug;
using Zenlavio.Mgr;
using GameBase.ResMgr;
using GameBase.Language;
using Zenlavio;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamBattleView : BaseView
    {
        public const String PrefabPath = "ui/server_team_war/server_team_battle_view";

        public List<ServerTeamPlayerTemplate> myTeamMembers;
        public List<ServerTeamPlayerTemplate> oppTeamMembers;

        public UITexture myTeamFighter;
        public UITexture oppTeamFighter;

        public UILabel labelBattleStart;

        public UILabel lbTween4;

        public Animator animB;

        public UITexture texBg;

        public ServerTeamFighterSubNode myFighterNode;
        public ServerTeamFighterSubNode oppFighterNode;

        int _currentRound;

        /// <summary>
        /// Consecutive round wins per side: a win raises the winner's count and zeroes the loser's,
        /// and a draw or an automatic leave zeroes the side concerned; as bytes they wrap to 0
        /// after 255.
        /// </summary>
        byte _myTeamCombo;
        byte _oppTeamCombo;

        /// <summary>
        /// Roster slots of the current fighters, used after the HP update to mark a dead member as
        /// left.
        /// </summary>
        int _myTeamCurPos;
        int _oppTeamCurPos;

        bool _myFighterIsDead;
        bool _oppFighterIsDead;

        ServerTeamMemberBattleInfo _myFighterInfo;
        ServerTeamMemberBattleInfo _oppFighterInfo;

        /// <summary>
        /// Barrier counters: each reaches 2 once both nodes have reported, fires the next step and
        /// returns to 0.
        /// </summary>
        int _bothEntered;
        int _bothHpBarDecreased;
        /// <summary>
        /// Set on the first PlayDuelEffect call of a round, so the shared effect and sound play
        /// once even though both nodes request it.
        /// </summary>
        bool _startedDuelEffect;
        int _startedDieHintEffect;

        protected override void RegisterDelegates() { }

        protected override void InitFixedObjects()
        {
            // The whole battle runs from this coroutine; the delegate and close overrides do
            // nothing in this view.
            StartCoroutine(BattleFlowControl());
        }

        protected override void UnregisterDelegates() { }

        public override void RealClose() { }

        IEnumerator BattleFlowControl()
        {
            // 战斗开始
            SoundMgr.PlayBG(GameData.GetGameData().soundBgServerTeamBattle, true);

            myFighterNode.gameObject.SetActive(false);
            oppFighterNode.gameObject.SetActive(false);

            texBg.mainTexture = ResMgr.instance.Load<Texture>("texture/shengxing_bg");

            _currentRound = 0;

            yield return new WaitForEndOfFrame();

            EnterBattleProc();
            // 战斗开始结束
        }

        void EnterBattleProc()
        {
            // Slot i of each UI roster shows the controller's member at position i, so the
            // template lists set how many positions are displayed.
            for (int i = 0, count = myTeamMembers.Count; i < count; ++i)
            {
                myTeamMembers[i].LoadData(ServerTeamWarController.instance.GetTeamMemberAtPos(true, i));
            }

            for (int i = 0, count = oppTeamMembers.Count; i < count; ++i)
            {
                oppTeamMembers[i].LoadData(ServerTeamWarController.instance.GetTeamMemberAtPos(false, i));
            }

            labelBattleStart.text = Language.GetLanguageById(14833001u);
            animB.enabled = true;
            // State 1 starts the battle-start animation; AnimBattleStartEndCallback later reveals
            // the fighters and starts round 0.
            animB.SetInteger("stat", 1);
        }

        public void AnimBattleStartEndCallback()
        {
            myFighterNode.gameObject.SetActive(true);
            oppFighterNode.gameObject.SetActive(true);

            RoundStartProc();
        }

        /// <summary>
        /// Each node calls this once per round, whether or not it plays an entry animation; the
        /// second call starts both duel states together.
        /// </summary>
        public void FighterEntered()
        {
            _bothEntered += 1;

            if (_bothEntered >= 2)
            {
                _bothEntered = 0;

                myFighterNode.PlayerDuel();
                oppFighterNode.PlayerDuel();
            }
        }

        /// <summary>
        /// Each node reports once after its HP bar update. A fighter the turn marks dead is flagged
        /// as left in the roster with 0 and plays its death state, and its node reports FighterDied
        /// afterwards. A survivor reports FighterDied at once, so the death barrier collects one
        /// signal per side.
        /// </summary>
        public void HpBarFinishedDecreasing()
        {
            _bothHpBarDecreased += 1;

            if (_bothHpBarDecreased >= 2)
            {
                _bothHpBarDecreased = 0;

                if (ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDead)
                {
                    myTeamMembers[_myTeamCurPos].SetLeft(true, 0);
                    myFighterNode.PlayerDie();
                }
                else
                {
                    FighterDied();
                }

                if (ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDead)
                {
                    oppTeamMembers[_oppTeamCurPos].SetLeft(true, 0);
                    oppFighterNode.PlayerDie();
                }
                else
                {
                    FighterDied();
                }
            }
        }

        public void PlayDuelEffect()
        {
            if (!_startedDuelEffect)
            {
                _startedDuelEffect = true;

                // State 2 plays the duel effect on the shared animator; DuelFinished returns it to
                // 0.
                animB.SetInteger("stat", 2);

                SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIServerTeamBattle);
            }
        }

        public void DuelFinished()
        {
            animB.SetInteger("stat", 0);
        }

        /// <summary>
        /// After the second signal, the round result coroutine is started by name.
        /// </summary>
        public void FighterDied()
        {
            _startedDieHintEffect += 1;

            if (_startedDieHintEffect >= 2)
            {
                _startedDieHintEffect = 0;
                StartCoroutine("ShowRoundResult");
            }
        }

        /// <summary>
        /// After a half-second pause, the result is chosen from the turn's death flags. Example:
        /// the opponent dies, my fighter survives and my combo is 1; my combo becomes 2, the
        /// opponent's becomes 0, and the text is built from combo 2 with my fighter named first.
        /// </summary>
        IEnumerator ShowRoundResult()
        {
            yield return new WaitForSeconds(0.5f);

            // A draw zeroes both combos, so the text is built from combo 0.
            if (ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDead && ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDead) // 本回合平局
            {
                _myTeamCombo = 0;
                _oppTeamCombo = 0;

                lbTween4.text = ShowRoundResultWord(_myTeamCombo, _myFighterInfo, _oppFighterInfo);

                // The next round begins from AnimRoundEndCallback, which the branch where neither
                // fighter died calls directly without playing state 3.
                animB.SetInteger("stat", 3);
            }
            else if (ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterDead) // 本回合对方胜
            {
                ++_oppTeamCombo;
                _myTeamCombo = 0;

                lbTween4.text = ShowRoundResultWord(_oppTeamCombo, _oppFighterInfo, _myFighterInfo);

                animB.SetInteger("stat", 3);
            }
            else if (ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterDead) // 本回合我方胜
            {
                ++_myTeamCombo;
                _oppTeamCombo = 0;

                lbTween4.text = ShowRoundResultWord(_myTeamCombo, _myFighterInfo, _oppFighterInfo);

                animB.SetInteger("stat", 3);
            }
            else
            {
                lbTween4.text = string.Empty;
                AnimRoundEndCallback();
            }
        }

        /// <summary>
        /// Loads the turn for _currentRound into the controller. A null turn means no rounds
        /// remain, and the battle ends after 0.8 seconds. Otherwise the method resets the barriers,
        /// prepares both nodes and starts their entry.
        /// </summary>
        void RoundStartProc()
        {
            ServerTeamWarController.instance.SetTurnDetailByRound(_currentRound);

            if (ServerTeamWarController.instance.CurrentTurnInfo != null)
            {
                _bothEntered = 0;
                _bothHpBarDecreased = 0;
                _startedDuelEffect = false;
                _startedDieHintEffect = 0;

                _myFighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(true, ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterPos);
                _oppFighterInfo = ServerTeamWarController.instance.GetTeamMemberAtPos(false, ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterPos);

                lbTween4.text = string.Empty;

                // InitTurnInfo must run before TryPlayerEnter, which reads the round it stores. A
                // node whose fighter is unchanged reports FighterEntered synchronously, so both
                // nodes may already be dueling when this method continues.
                myFighterNode.InitTurnInfo(_currentRound);
                oppFighterNode.InitTurnInfo(_currentRound);

                myFighterNode.TryPlayerEnter();
                oppFighterNode.TryPlayerEnter();

                _myTeamCurPos = ServerTeamWarController.instance.CurrentTurnInfo.MyTeamFighterPos;
                _oppTeamCurPos = ServerTeamWarController.instance.CurrentTurnInfo.OppTeamFighterPos;

                // When a side's fighter left automatically this round, that side's combo is broken
                // and the roster member one slot before the current position is marked left with
                // 2; a new fighter at position 3, for example, marks slot 2.
                if (ServerTeamWarController.instance.IsAutoLeft(true, _currentRound))
                {
                    _myTeamCombo = 0;
                    myTeamMembers[_myTeamCurPos - 1].SetLeft(true, 2);
                }
                if (ServerTeamWarController.instance.IsAutoLeft(false, _currentRound))
                {
                    _oppTeamCombo = 0;
                    oppTeamMembers[_oppTeamCurPos - 1].SetLeft(true, 2);
                }
            }
            else
            {
                Invoke("EndBattleProc", 0.8f);
            }
        }

        public void AnimRoundEndCallback()
        {
            animB.SetInteger("stat", 0);

            RoundEndProc();
        }

        /// <summary>
        /// The text id is offset by the combo: combo 0 uses the base id and combo 2 the id two
        /// above it, with the attacker's and defender's names as arguments.
        /// </summary>
        String ShowRoundResultWord(byte combo, ServerTeamMemberBattleInfo attacker, ServerTeamMemberBattleInfo defender)
        {
            return Language.GetLanguageById(14833100u + combo, attacker.CharName, defender.CharName);
        }

        /// <summary>
        /// Advancing the round and starting it again repeats until the controller has no turn for
        /// the round.
        /// </summary>
        void RoundEndProc()
        {
            _currentRound++;

            RoundStartProc();
        }

        /// <summary>
        /// Restores the home background music, stops the shared animator and hands the end of the
        /// battle to the controller.
        /// </summary>
        void EndBattleProc()
        {
            SoundMgr.PlayBG(GameData.GetGameData().soundBgHome, true);

            animB.enabled = false;
            ServerTeamWarController.instance.DoEndBattleProc();
        }
    }
}
