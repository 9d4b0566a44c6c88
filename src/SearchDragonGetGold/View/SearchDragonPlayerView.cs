/*
 * Fills the encounter panel for an opposing player with their name, level, guild and effect text
 * and the half-body portrait of their first hero. It keeps that player for the friend and fight
 * buttons.
 */
using UnityEngine;
using Zenlavio.UI;
using GameBase.ResMgr;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Map.Model;
using Zenlavio.Friend.Controller;
using Zenlavio.Protocol;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;

namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchDragonPlayerView : MonoBehaviour
    {

        public UILabel getFriend;
        public UILabel fightPlayer;
        public UILabel needRecCount;
        public UISprite needResIcon;
        public UILabel playerName;
        public UILabel playerLevel;
        public UILabel playerArmyGroup;
        public UILabel fightEffect;

        public UITexture playTexture;

        private ClientBattlePlayer _player;

        public void Init(ClientBattlePlayer player)
        {
            // The required-resource icon is always hidden on this panel.
            needResIcon.gameObject.SetActive(false);

            ClientBattlePlayer p = player;

            _player = p;
            playerName.text = p.charName;
            playerLevel.text = Language.GetLanguageById(14900009, p.charLevel);
            playerArmyGroup.text = Language.GetLanguageById(14900010, p.guild_name);

            fightEffect.text = Language.GetLanguageById(14900011, p.effect);

            getFriend.text = Language.GetLanguageById(14900007);
            fightPlayer.text = Language.GetLanguageById(14900008);

            // Uses the first hero's template; the portrait keeps its previous material when no
            // HeroData row matches.
            HeroData hd = HeroData.GetHeroData(p.hero[0].templateId);
            if (null != hd)
            {
                playTexture.material = HeroUtil.LoadHeroBodyMat(hd.halfBody);
            }
        }

        public void GetFriendHandler()
        {
            // Sends the friend request using the charId of the player stored by Init, so Init must
            // run first.
            FriendController.instance.RequestAddFriendById((uint)_player.charId);
        }

        public void FightToPlayer()
        {
            // The battle is started through the proxy; the stored player is not passed here.
            SearchDragonGetGoldProxy.instance.PlayerBattle();
        }

    }

}
