/*
 * Fills a chat row for a message from another player and reacts to taps on its links. The avatar,
 * level, VIP flag, name and send time all come from the ClientChatInfo itself, and a non-empty
 * title replaces the sender's name. ChatProxy.GetUrlString splits system messages into a subtype
 * and a string array that pick the text bubble or the voice container; other messages clear both.
 * ClickChatBtnView acts on a caller-supplied subtype and array. Voice playback blocks taps until
 * ChatProxy's stop event or OnDestroy restores them.
 */
using System;
using System.Text;

using Zenlavio.Chat.Model;
using Zenlavio.Chat.View.microphone;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Notice.Controller;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.NewHand.Model;

using UnityEngine;

namespace Zenlavio.Chat.View {
	public class ChatOtherTemplateView : MonoBehaviour {

		/*头像*/
		public UISprite spriteIcon;

		/*VIP标志*/
		public UISprite spriteVipTag;

		/*等级*/
		public UILabel labelLV;

		/*名字*/
		public UILabel labelName;

		/*时间*/
		public UILabel labelTime;

		/*聊天内容*/
		public ChatItemView chatItemView;

		public GameObject soundContainer;

		public UILabel labelSoundTime;

		public SoundCarttonView soundCarttonView;

		/// <summary>
		/// Kept so GetChatInfo can hand the shown message to other code.
		/// </summary>
		public ClientChatInfo chatInfoTemp;

		public EChatSubType chatSubType  = EChatSubType.Null; //聊天子类型

		public String[] _strArr;

		/// <summary>
		/// False from the start of a voice clip until SoundCarttonStopHandler runs, so every tap in
		/// between is ignored.
		/// </summary>
		private bool touchEnabled = true;

		public void SetData(ClientChatInfo chatInfo, string titleStr) {

			chatInfoTemp = chatInfo;

			UIUtil.SetHeroPhoto(spriteIcon, chatInfoTemp.srcPhoto);

			// Shown only when the sender's VIP level is above 0 and GameProxy.ShowVip() also
			// returns true.
			spriteVipTag.gameObject.SetActive(chatInfoTemp.vipLevel > 0 && GameProxy.instance.ShowVip());

			labelLV.text = chatInfoTemp.srcLevel.ToString();

			// An empty title falls back to the sender's UTF-8 name; any other title replaces it.
			if (titleStr != string.Empty) {                           
				labelName.text = titleStr;
			} else {
				labelName.text = Encoding.UTF8.GetString(chatInfoTemp.srcName);
			}

			Color labelColor = GameUtil.GetColorByQuality((EQuality)chatInfo.quality);

			// sendTime arrives as UTF-8 bytes and is shown as it is, with no date formatting here.
			labelTime.text = Encoding.UTF8.GetString(chatInfoTemp.sendTime);

			string strContent = Encoding.UTF8.GetString(chatInfoTemp.chatTxt);

			string strRet;

			if (chatInfo.issystem == 1) {

				strRet = ChatProxy.instance.GetUrlString(strContent, out chatSubType, out _strArr);

				chatItemView.BbCode = true;

			} else {
				strRet = strContent;
				chatSubType = EChatSubType.Null;
				// Also cleared, so a reused row does not keep the array from an earlier system
				// message.
				_strArr = null;
				chatItemView.BbCode = false;
			}

		    // chatSubType is reset to Null for non-system messages, so a reused view does not
		    // keep its earlier subtype.
		    switch (chatSubType) {
		        case EChatSubType.Null:
		        case EChatSubType.Team:
		        case EChatSubType.Reward:
		        case EChatSubType.GuildTerritoryHelp:
		        case EChatSubType.GuildWar:

		            chatItemView.gameObject.SetActive(true);
		            soundContainer.gameObject.SetActive(false);

		            chatItemView.TextColor = new Color(80/255f, 37/255f, 7/255f);

		            chatItemView.text = strRet;
		            break;

		        case EChatSubType.Sound:

		            chatItemView.gameObject.SetActive(false);
		            soundContainer.gameObject.SetActive(true);

		            // Needs _strArr to hold at least three elements, because index 2 fills the
		            // formatted duration label.
		            labelSoundTime.text = GameBase.Language.Language.GetLanguageById(10161032, _strArr[2]);
		            return;
		    }
		}


		public ClientChatInfo GetChatInfo() {
			return chatInfoTemp;
		}


		/// <summary>
		/// The parameters shadow the chatSubType field. Team, Reward and GuildTerritoryHelp parse
		/// typeArr[1] as a number, Sound parses typeArr[2], and non-numeric text throws.
		/// </summary>
		public void ClickChatBtnView(EChatSubType chatSubType, String[] typeArr) {

		    if (!touchEnabled) return;

		    switch (chatSubType) {

		        case EChatSubType.Team:

		            ulong charId = GameProxy.instance.PlayerInfo.charId;
		            TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_ENTER, charId, ulong.Parse(typeArr[1]));
		            break;

		        case EChatSubType.Reward:
		            // Reward links are skipped during the new-hand phase.
		            if (NewHandProxy.instance.InNewHand) return;

		            NoticeController.instance.DoGetNoticeItem(uint.Parse(typeArr[1]));
		            break;

		        case EChatSubType.Null:
		            break;

		        // Taps are blocked and other rows' animations stopped before this one starts; the
		        // stop handler is subscribed before LoadAndPlay.
		        case EChatSubType.Sound:
		            touchEnabled = false;
					ChatProxy.instance.StopOtherSoundCartton();
					soundCarttonView.PlayCartton();
					ChatProxy.instance.soundCarttonStopHandler += SoundCarttonStopHandler;
		            ChatProxy.instance.LoadAndPlay(typeArr[1], int.Parse(typeArr[2]));
		            break;

				case EChatSubType.GuildTerritoryHelp:
					if (Guild.Model.GuildProxy.instance.MyGuildInfo != null) {
						// Passes false where the own-message row passes true, and runs only for a
						// player in a guild.
						Guild.Controller.GuildController.instance.OpenVisitTerritory(ulong.Parse(typeArr[1]), false);
					}
					break;

                case EChatSubType.GuildWar:
					if (Guild.Model.GuildProxy.instance.MyGuildInfo != null) {
						Guild.Controller.GuildController.instance.OpenGuildWar();
					}
					break;
            }

		}

        /// <summary>
        /// Removes itself from the event, so each play subscribes once and receives one stop.
        /// </summary>
        private void SoundCarttonStopHandler() {
            touchEnabled = true;
            soundCarttonView.StopCartton();
            ChatProxy.instance.soundCarttonStopHandler -= SoundCarttonStopHandler;
        }

        /// <summary>
        /// Unsubscribes so a destroyed row is not left attached to the ChatProxy event.
        /// </summary>
        private void OnDestroy() {
            touchEnabled = true;
            soundCarttonView.StopCartton();
            ChatProxy.instance.soundCarttonStopHandler -= SoundCarttonStopHandler;
        }

	}
}
