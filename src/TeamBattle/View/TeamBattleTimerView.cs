/*
 * Shows the countdown before a team battle and sends the battle-start request when it runs out.
 * The proxy's timer-start and timer-stop events start and stop a coroutine. Every half second,
 * that coroutine reads the remaining time from the proxy and writes it into the label.
 */
using UnityEngine;
using System.Collections;
using GameBase;
using Zenlavio.TeamBattle.Model;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.Game.Model;
using GameBase.Language;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    /// <summary>
    /// 界面使用time计时器
    /// </summary>
    public class TeamBattleTimerView : MonoBehaviour
    {
        //预制路径
        public static string PrefabPath = "ui/team_battle/team_battle_timer_view";
        // 显示计时器
        [HideInInspector]
        public UILabel m_lbTimer;

        private void Awake()
        {
            // Subscribed in Awake rather than Start, so events arrive from the moment the object
            // exists.
            TeamBattleProxy.instance.battleTimerStartHandler += this.TimerStart;
            TeamBattleProxy.instance.battleTimerStopHandler += this.TimerStop;
        }

        private void OnDestroy()
        {
            TeamBattleProxy.instance.battleTimerStartHandler -= this.TimerStart;
            TeamBattleProxy.instance.battleTimerStopHandler -= this.TimerStop;
        }

        private void TimerStart()
        {
            // Started by name so that StopCoroutine with the same name can stop it.
            StartCoroutine("ShowRecoverTime");
        }

        private void TimerStop()
        {
            StopCoroutine("ShowRecoverTime");
        }


        private IEnumerator ShowRecoverTime()
        {
            while (true)
            {
                int needTime = TeamBattleProxy.instance.GetBattleStartNT();
                // A remaining time of 0 or less stops the coroutine and sends RTO_BATTLE_START
                // with the player's id and the leader's id.
                if(needTime > 0)
                {
                    this.m_lbTimer.text = Language.GetLanguageById(14500209, needTime);
                }
                else
                {
                    TimerStop();
                    MDebug.Log("进入组队挂机");
                    ulong charid = GameProxy.instance.PlayerInfo.charId;
                    ulong leaderid = TeamBattleProxy.instance.GetLeaderId();
                    TeamBattleController.instance.C2SOptRaidTeam(Protocol.RaidTeamOpt.RTO_BATTLE_START, charid, leaderid);
                }
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
