/*
 * Drives one seat slot in the team arrange screen. An occupied slot shows the member's hero
 * half-body, name, power, VIP and rank text and a leader or ready tag; an empty slot shows the
 * invite button. Member details come from ServerTeamWarProxy by player id. PlayerId and HeroId are
 * 0 for an empty slot.
 */
using UnityEngine;
using GameBase.ResMgr;
using Zenlavio.Hero.Model;
using Zenlavio.Hero;
using Zenlavio.Util;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using GameBase.Language;

namespace Zenlavio.ServerTeamWar.View {
    public class ArrangePlayerItemSubNode : MonoBehaviour {
        private const string HALO_TEXTURE = "guanka_chuzhan_guangquan";
        public UITexture haloTexture;
        public GameObject inviteBtn;
        public Transform heroContainer;
        private UITexture texHeroModel;
        public GameObject playerInfoNode;
        public UILabel lbPlayerName;
        public UILabel lbVIP;
        public UILabel lbPower;
        public UILabel lbReady;

        /// <summary>
        /// Stays 0 while the slot is empty; set only when SetModel finds both the player and the
        /// hero data.
        /// </summary>
        private ulong _playerId;
        private uint _heroId;
        public ulong PlayerId {
            get {
                return _playerId;
            }
        }
        public uint HeroId {
            get {
                return _heroId;
            }
        }

        /// <summary>
        /// The halo texture is loaded once when the component starts.
        /// </summary>
        void Start() {
            haloTexture.mainTexture = ResMgr.instance.Load<Texture>("texture/" + HALO_TEXTURE);
        }

        /// <summary>
        /// The slot is shown empty when playerId is 0, the proxy has no such player or no hero data
        /// exists for heroId. heroContainer must have a child named "heroModelRoot" with a
        /// UITexture, looked up on every call.
        /// </summary>
        internal void SetModel(uint heroId, ulong playerId) {
            texHeroModel = TransformUtil.FindChildAccurately(heroContainer, "heroModelRoot").GetComponent<UITexture>();
            HeroData heroData = null;
            ClientServerTeamPlayer player = null;
            if (playerId != 0) {
                player = ServerTeamWarProxy.instance.GetPlayerById(playerId);
                heroData = HeroData.GetHeroData(heroId);
            }
            if (heroData != null && player != null) {
                texHeroModel.material = HeroUtil.LoadHeroBodyMat(heroData.halfBody);
                texHeroModel.gameObject.SetActive(true);
                _heroId = heroId;
                _playerId = playerId;
                inviteBtn.SetActive(false);
                // The text is picked by leader status, but the label is shown only when isready is
                // set, so a leader's tag appears only if the leader is marked ready.
                if (player.isleader) {
                    lbReady.text = Language.GetLanguageById(14831102); //队长
                } else {
                    lbReady.text = Language.GetLanguageById(14831101);//已准备
                }
                lbReady.gameObject.SetActive(player.isready);
                lbPlayerName.text = player.battle_player.charName;
                // Power goes through UIUtil.ParseResCount before being put into the format text.
                lbPower.text = Language.GetLanguageById(14830002, UIUtil.ParseResCount(player.battle_player.effect));
                lbVIP.text = ServerTeamWarProxy.instance.GetVipAndRank(player.battle_player.vipLevel, player.battle_player.steamwin);
                playerInfoNode.SetActive(true);
            } else {
                texHeroModel.gameObject.SetActive(false);
                texHeroModel.mainTexture = null;
                inviteBtn.SetActive(true);
                _heroId = 0;
                _playerId = 0;
                playerInfoNode.SetActive(false);
                lbReady.gameObject.SetActive(false);
            }
        }
    }
}
