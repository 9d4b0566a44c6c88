/*
 * Fills one row of a world boss leaderboard from a ClientRank record. A caller picks
 * SetAsExploitRankingItem or SetAsHarmRankingItem, which stores the record, shows the rank badge
 * and player details, then writes the two number labels in that board's format. ClickCharInfo
 * reads the stored record again, so one of the two setters has to run before the row is clicked.
 * The local player's own row hides its details button and ignores clicks.
 */
using UnityEngine;

using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;

namespace Zenlavio.WorldBoss.View
{
	public class RankingItemView : MonoBehaviour
	{
        /// <summary>
        /// Set by either public setter and read by every other method except Init; null until a
        /// setter has run.
        /// </summary>
        private ClientRank _clientRank;

        public UISprite championSprite;
        public UISprite secondPlaceSprite;
        public UISprite thirdPlaceSprite;
        public UILabel rankingLabel;
        public UISprite playerAvatarSprite;
        public UILabel playerVipLevelLabel;
        public UILabel playerLevelLabel;
        public UILabel playerNameLabel;
        public UILabel combatForcesLabel;
        public UILabel rankingValueLabel;
        public UILabel inspectLabel;
        public UIButton viewDetailsButton;


        void Start()
        {
            Init();
        }

        private void Init()
        {
            inspectLabel.text = GameBase.Language.Language.GetLanguageById( 14100609 );
        }

        /// <summary>
        /// Ranks 1, 2 and 3 each show their own sprite, and any other rank, 0 included, shows the
        /// text label with the number. All four are hidden first so only one is ever visible. For
        /// example, rank 7 leaves the three sprites hidden and shows the label.
        /// </summary>
        private void SetRanking()
        {
            championSprite.gameObject.SetActive(false);
            secondPlaceSprite.gameObject.SetActive(false);
            thirdPlaceSprite.gameObject.SetActive(false);
            rankingLabel.gameObject.SetActive(false);

            if (_clientRank.rank == 1)
            {
                championSprite.gameObject.SetActive(true);
            }
            else if (_clientRank.rank == 2)
            {
                secondPlaceSprite.gameObject.SetActive(true);
            }
            else if (_clientRank.rank == 3)
            {
                thirdPlaceSprite.gameObject.SetActive(true);
            }
            else
            {
                rankingLabel.text = GameBase.Language.Language.GetLanguageById(14100613, _clientRank.rank);
                rankingLabel.gameObject.SetActive(true);
            }
        }

        private void SetPlayerBaseInfo()
        {
            UIUtil.SetHeroPhoto(playerAvatarSprite, _clientRank.photo);
            // Any vipLev at or below zero leaves the label empty; any positive value shows the
            // same localized text, without the level number itself.
            playerVipLevelLabel.text = (_clientRank.vipLev <= 0) ? string.Empty : GameBase.Language.Language.GetLanguageById(14100618);
            playerLevelLabel.text = _clientRank.playerLev.ToString();
            playerNameLabel.text = _clientRank.playerName;

            // Only hides the button here; ClickCharInfo repeats the same id check, so the own row
            // stays inert either way.
            if (_clientRank.charid == GameProxy.instance.PlayerInfo.charId)
            {
                viewDetailsButton.gameObject.SetActive(false);
            }
        }

        public void SetAsExploitRankingItem(ClientRank clientRank)
        {
            _clientRank = clientRank;
            SetRanking();
            SetPlayerBaseInfo();
            // Exploit rows cast the combat figure to long and format it with UIUtil.ParseResCount,
            // while harm rows print it with plain ToString; the value text id also differs between
            // the two.
            combatForcesLabel.text = GameBase.Language.Language.GetLanguageById(14100606, UIUtil.ParseResCount((long)_clientRank.effect));
            rankingValueLabel.text = GameBase.Language.Language.GetLanguageById(14100607, _clientRank.value.ToString());
        }

        public void SetAsHarmRankingItem(ClientRank clientRank)
        {
            _clientRank = clientRank;
            SetRanking();
            SetPlayerBaseInfo();
            combatForcesLabel.text = GameBase.Language.Language.GetLanguageById(14100606, _clientRank.effect.ToString());
            rankingValueLabel.text = GameBase.Language.Language.GetLanguageById(14100608, _clientRank.value.ToString());
        }


        /// <summary>
        /// Asks the friend controller for another player's details; on the local player's own row
        /// it returns without sending a request.
        /// </summary>
        public void ClickCharInfo()
        {
            if (_clientRank.charid == GameProxy.instance.PlayerInfo.charId)
            {
                return;
            }

            Friend.Controller.FriendController.instance.RequestTargetUserInfo(_clientRank.charid, Game.EFriendLookType.LookDetail);
        }

    }
}
