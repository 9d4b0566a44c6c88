/*
 * Fills one applicant row from a team member record: keeps the applicant's character id in charId
 * and writes their UTF-8 decoded name and power into the label.
 */
using UnityEngine;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using GameBase;
using GameBase.Language;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    /// <summary>
    /// 请求玩家界面模板
    /// </summary>
    public class TeamBattleRequestView : MonoBehaviour
    {
        // 申请人信息
        [HideInInspector]
        public UILabel m_lbContent;
        // 玩家ID
        [HideInInspector]
        public ulong charId;
        /// <summary>
        /// 设置请求数据
        /// </summary>
        /// <param name="requestPlayer"></param>
        public void SetRequestData(TeamBattlePlayerInfo requestPlayer)
        {
            // Kept in the public field; the label itself shows only the name and power.
            charId = requestPlayer.crti.charId;

            string name = System.Text.Encoding.UTF8.GetString(requestPlayer.crti.charName);
            this.m_lbContent.text = Language.GetLanguageById(14500305, name, requestPlayer.crti.effect);
        }
    }
}
