/*
 * Fills one slot of a team-battle member list from a player record, or shows an empty slot when no
 * record is given. setMemberData writes the name, the fighting-capacity text and the captain and
 * clear-button visibility, which it asks TeamBattleProxy for, and rebuilds a small 3D hero model
 * under m_heroModelTransfrom. An empty slot instead shows a help button, and ClickHelpHandler
 * opens the friend-help window for that button. charId stays in step with the slot, and a value of
 * 0 marks it as empty.
 */
using System.Text;
using GameBase.Language;
using UnityEngine;

using Zenlavio;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Helper;

namespace Zenlavio.TeamBattle.View
{
    public class TeamMemberTempletView : MonoBehaviour
    {
        public Transform m_heroModelTransfrom;
        public UISprite m_captainMark;
        public UIButton m_clearBtn;
        public UILabel m_memberName;
        public UILabel m_fightingCapacity;
        public UIButton m_btnHelp;

        /// <summary>
        /// Id of the player shown in this slot, or 0 when the slot is empty.
        /// </summary>
        public ulong charId;
        
        /// <summary>
        /// Passing null, the default, turns the slot into an empty placeholder.
        /// </summary>
        public void setMemberData(TeamBattlePlayerInfo clientFriendInfo = null)
        {

            if (clientFriendInfo != null)
            {
                // The character name arrives as a byte array and is decoded as UTF-8.
                m_memberName.text = Encoding.UTF8.GetString(clientFriendInfo.crti.charName);
                m_fightingCapacity.text = Language.GetLanguageById(10161016U, new object[] { Util.UIUtil.ParseResCount(clientFriendInfo.crti.effect) });
                m_captainMark.gameObject.SetActive(TeamBattleProxy.instance.IsCaptain(clientFriendInfo.crti.charId));
                m_clearBtn.gameObject.SetActive(TeamBattleProxy.instance.GetClearBtnVisible(clientFriendInfo.crti.charId));

                // Old models are removed first, so repeated calls never stack hero models in one
                // slot.
                m_heroModelTransfrom.ClearChildren(true);
                // The model is built from the player's portrait id through a mock hero record, not
                // from the player's full hero data.
                HeroInfo heroInfo = HeroInfo.GetMockInitHeroInfo(clientFriendInfo.crti.photo);

                
                // "idle" is passed as the animation state the soldier starts in.
                SoldierInstance instance = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");            
                // Passing false keeps the model's local transform, so it sits at the slot's anchor
                // and not at its old world position.
                instance.transform.SetParent(m_heroModelTransfrom, false);
                instance.ShowCapsuleCollider(true);
                // Moving the whole hierarchy to the NGUI layer lets the UI camera render the model
                // among the widgets.
                instance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));                
                // Particle effects are scaled to 0.3 so they fit the small UI-sized model.
                ParticleSystemScaler.SetParticleSystemScale(instance.gameObject, 0.3f);

                charId = clientFriendInfo.crti.charId;
                m_btnHelp.gameObject.SetActive(false);

            }
            else
            {
                // An empty slot still clears any model left by an earlier member.
                m_heroModelTransfrom.ClearChildren(true);                                
                m_memberName.text = Language.GetLanguageById(14500215);
                m_fightingCapacity.text = Language.GetLanguageById(10161016, 0);
                m_captainMark.gameObject.SetActive(false);
                m_clearBtn.gameObject.SetActive(false);
                m_btnHelp.gameObject.SetActive(true);
                m_btnHelp.GetComponentInChildren<UILabel>().text =Language.GetLanguageById(14500217);
                // 0 marks the slot as having no member.
                charId = 0;
            }
        }


        public void ClickHelpHandler()
        {
            // The help window is opened by its prefab path and then told it serves the team-battle
            // feature.
            TeamBattleFriendHelpView view = UI.UIMgr.instance.Open<TeamBattleFriendHelpView>("ui/team_battle/team_battle_friend_help_view");
            view.SetFunc(FunctionType.TeamBattle);
        }
    }
}
