/*
 * Shows one team-battle room entry in a room list: its waiting state, member count against team
 * size, status, total fighting capacity, target, level requirement and reward icons. SetData
 * combines the live room record with static battle data looked up by the room's index, and it
 * keeps the record in roomDataTemp. ClickGameResBigView opens a resource tip for a reward icon
 * that has been tapped.
 */
using UnityEngine;
using GameBase.Language;

using Zenlavio;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Util;


namespace Zenlavio.TeamBattle.View
{
    public class TeamRoomTempletView : MonoBehaviour
    {
        public UILabel m_lbTeamCount;
        public UILabel m_lbTeamFightcacpcity;
        public UILabel m_lbTarget;
        public UILabel m_lbNeedLevel;
        public UIScrollView m_rewardScroll;
        public UIGrid m_rewardGrid;
        public UILabel m_lbWaiting;
        /// <summary>
        /// Last room record passed to SetData, kept for later use by other code.
        /// </summary>
        public TeamBattleRoomInfo roomDataTemp;

        public void SetData(TeamBattleRoomInfo roomData)
        {
            roomDataTemp = roomData;
            // The waiting label is shown only while the room's apply type is Waiting.
            m_lbWaiting.gameObject.SetActive(roomData.appleType == ApplyType.Waiting);
            m_lbWaiting.text = Language.GetLanguageById(14500116 );

            // Static battle data is looked up by roomData.index, and the team size, target, level
            // requirement and rewards all come from it.
            TeamBattleData staticData = TeamBattleData.GetTeamBattleDataByid(roomData.index);

            // A ready room gets one status text, and every other status gets the second one.
            uint lanId = roomData.status == RaidTeamStatus.RTS_READY ? 14500106U : 14500107U;
            string roomStatus = Language.GetLanguageById(lanId);

            // The text is formatted from the current player count, the team size and the status,
            // for example 2, 3 and the ready text.
            m_lbTeamCount.text = Language.GetLanguageById(14500102,roomData.playerCount,staticData.team, roomStatus);
            m_lbTeamFightcacpcity.text = Language.GetLanguageById(14500103, TeamBattleProxy.instance.GetFightingCacpcity(roomData.effctList));
            // staticData.name holds a numeric language id stored as a string; uint.Parse turns it
            // into the key for the target's display name.
            m_lbTarget.text = Language.GetLanguageById(14500105, Language.GetLanguageById(uint.Parse(staticData.name)));
            m_lbNeedLevel.text = Language.GetLanguageById(14500104, staticData.needlv);

            // The reward grid is cleared first so rewards from a room shown earlier do not remain.
            m_rewardGrid.transform.ClearChildren(true);
            for (int k = 0, len = staticData.reward.Length; k < len; k++)
            {
                // One reward icon is created under the grid for each reward entry, with its
                // collider, count and drop info enabled.
                GameResBigView resView = m_rewardGrid.transform.GetBaseResBigView(false);
                resView.isEnabledCollider = true;

                resView.isShowCount = true;
                resView.isShowResDrop = true;
                resView.GameResData = staticData.reward[k];
            }

            // Reposition lays out the new icons, and ResetPosition then returns the scroll view to
            // its start so it matches that layout.
            m_rewardGrid.Reposition();
            m_rewardScroll.ResetPosition();
        }

        /// <summary>
        /// Shows the normal tip for the tapped reward, keyed by its resource type and sub id.
        /// </summary>
        public void ClickGameResBigView(GameResBigView resView)
        {
            ResSystemTips.ResSystemTips.ShowResTips(resView.GameResData.eGameResType, resView.GameResData.subId, ResTipsType.Normal, null);
        }
    }
}
