/*
 * One opponent slot in the zhengba screen. Assigning null to Data hides the slot. Any other value
 * fills the server and character name, the rank and power texts, and the avatar, which is looked
 * up from hero data by the player's photo id.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Hero.Model;

namespace Zenlavio.ServerWar.View
{
    public class ZhengbaOpponentView : MonoBehaviour
    {
        public UILabel serverNameLabel;
        public UILabel rankLabel;
        public UILabel powerLabel;
        public UISprite avatarSprite;
        
        /// <summary>
        /// Position within a group of five, written by ZhengbaView as slot index % 5 and saved to
        /// PlayerPrefs when this slot is clicked.
        /// </summary>
        [HideInInspector]
        public int posIndex;

        ClientServerWarPlayer _data;
        public ClientServerWarPlayer Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                if (_data == null)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    serverNameLabel.text = string.Format("{0} {1}", _data.battle_player.server_name, _data.battle_player.charName);
                    rankLabel.text = Language.GetLanguageById(14810074, _data.rank);
                    powerLabel.text = Language.GetLanguageById(14810058, _data.battle_player.effect);

                    HeroData heroData = HeroData.GetHeroData(_data.battle_player.photo);
                    // When the photo id has no hero data, the avatar keeps whatever atlas and
                    // sprite it already had.
                    if (heroData != null)
                    {
                        avatarSprite.atlas = UIMgr.instance.GetAtlas(heroData.iconAtlas100);
                        avatarSprite.spriteName = heroData.iconName;
                    }
                }
            }
        }
    }
}
