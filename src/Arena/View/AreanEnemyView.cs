/*
 * Shows one arena opponent row: a VIP tag, a hero half-body portrait, level, name, rank and power.
 * SetData stores the protocol opponent and its list index. PlayEffCallBack later uses that index
 * and the displayed name to send the challenge, and it registers this view on ArenaProxy as the
 * current enemy.
 */
using Zenlavio.Arena.Controller;
using Zenlavio.Arena.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Arena.View
{
    public class AreanEnemyView : MonoBehaviour
    {

        public UISprite spriteVipTag;

        public UITexture texIcon;

        public UILabel labelLV;

        public UILabel labelName;

        public UILabel labelRank;

        public UILabel labelFight;

        public UILabel labelChallenging;

        public UILabel labelContinuous;

        private Zenlavio.Protocol.ClientArenaOpponent _enemy;
        public uint uiMapId;

        /// <summary>
        /// Stays -1 until SetData runs, so a challenge sent before then carries no real list
        /// position.
        /// </summary>
        public int iIndex = -1;

        void Start()
        {
            labelChallenging.text = GameBase.Language.Language.GetLanguageById(13360051);
            labelContinuous.text = GameBase.Language.Language.GetLanguageById(13360050);
        }
        public void SetData(Protocol.ClientArenaOpponent enemy, int index)
        {
            _enemy = enemy;
            iIndex = index;
            // Taken from the global game data at bind time, not from the opponent.
            uiMapId = GameData.GetGameData().pvpMapID;
            // The tag is shown for any VIP level above 0 and hidden at level 0.
            if (enemy.battle_player.vipLevel > 0)
            {
                spriteVipTag.enabled = true;
            }
            else
            {
                spriteVipTag.enabled = false;
            }
            // The portrait comes from the half-body asset of the hero whose id is stored in the
            // player's photo field.
            texIcon.material = HeroUtil.LoadHeroBodyMat(new HeroInfo(enemy.battle_player.photo).data.halfBody);
            labelLV.text = enemy.battle_player.charLevel.ToString();
            labelName.text = enemy.battle_player.charName;

            // Rank 0 is shown with its own text instead of a number.
            if (enemy.rank > 0)
            {
                labelRank.text = GameBase.Language.Language.GetLanguageById(13360013, enemy.rank.ToString());
            }
            else
            {
                labelRank.text = GameBase.Language.Language.GetLanguageById(13360030);
            }
            labelFight.text = GameBase.Language.Language.GetLanguageById(13360014, UIUtil.ParseResCount(enemy.battle_player.effect));

        }

        public Protocol.ClientArenaOpponent GetData()
        {
            return _enemy;
        }

        /// <summary>
        /// Uses the name label text as the opponent name, so SetData must have run first.
        /// </summary>
        private void PlayEffCallBack()
        {
            ArenaController.instance.C2SChallengeArena(iIndex, labelName.text, EChallengeType.Arena);
            ArenaProxy.instance.ArenaEnemy = this;
        }

    }
}
