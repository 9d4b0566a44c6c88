/*
 * Shows one row of a server war ranking. Assigning ClientServerWarPlayer either hides the row for
 * null or fills in rank, server, name, power, score and avatar. Clicking the avatar opens a detail
 * view for any player other than the local one.
 */
using GameBase.Language;
using Zenlavio.Friend.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Task;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.ServerWar.View
{
    public class ServerWarRankItemView : MonoBehaviour
    {
        public UILabel labelServer;
        public UILabel labelName;
        public UILabel labelPower;
        public UILabel labelScore;
        public UILabel labelRank;
        public UISprite avatarSprite;

        private ClientServerWarPlayer _clientServerWarPlayer;

        public ClientServerWarPlayer ClientServerWarPlayer
        {
            get
            {
                return _clientServerWarPlayer;
            }
            set
            {
                _clientServerWarPlayer = value;
                // A null entry deactivates the row; ServerWarRankView uses this to clear rows it
                // has no data for.
                if (_clientServerWarPlayer == null)
                {
                    gameObject.SetActive(false);
                    return;
                }
                gameObject.SetActive(true);
                labelRank.text = Language.GetLanguageById(14810074, _clientServerWarPlayer.rank);
                labelServer.text =_clientServerWarPlayer.battle_player.server_name ;
                labelName.text =  _clientServerWarPlayer.battle_player.charName;
                labelPower.text =  Language.GetLanguageById(14810058,_clientServerWarPlayer.battle_player.effect) ;
                labelScore.text = Language.GetLanguageById(14810072,_clientServerWarPlayer.score) ;

                // The avatar sprite comes from the hero data for the player's photo id, using that
                // hero's 100-size icon atlas fetched from UIMgr.
                HeroData hData = HeroData.GetHeroData(_clientServerWarPlayer.battle_player.photo);
                avatarSprite.atlas = UIMgr.instance.GetAtlas( hData.iconAtlas100);
                avatarSprite.spriteName = hData.iconName;
            }
        }

		/// <summary>
		/// 点击头像
		/// </summary>
        public void ClickAvatar()
        {
            if (_clientServerWarPlayer== null)
            {
                return;
            }
            // The entry counts as the local player only when both charId and name match. In that
            // case an error message is shown instead of opening the detail view.
            if (_clientServerWarPlayer.battle_player.charId ==GameProxy.instance.PlayerInfo.charId 
                && _clientServerWarPlayer.battle_player.charName == GameProxy.instance.PlayerInfo.playerName )
            {
                Alert.FlyWordErr(Language.GetLanguageById(14810076));
                return;
            }
            // The detail view receives the whole ranking entry so it can build that player's
            // formation heroes.
            var f = UIMgr.instance.Open<FriendDetailInfoView>("ui/friend/friend_detail_info_view");

            f.CreateFormationHeros(this._clientServerWarPlayer);
        }
    }
}
