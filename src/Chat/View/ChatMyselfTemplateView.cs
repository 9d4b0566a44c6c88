/*
 * Fills a chat row for a message sent by the local player and reacts to taps on its embedded
 * links. SetData takes the avatar, VIP tag and level from GameProxy rather than from the message.
 * It decodes the UTF-8 text, and for system messages lets ChatProxy.GetUrlString split it into a
 * subtype and a string array that choose between a text bubble and a voice-clip container.
 * ClickChatBtnView then acts on a subtype and array passed in by the caller. Starting voice
 * playback sets touchEnabled to false and subscribes to ChatProxy's stop event;
 * SoundCarttonStopHandler or OnDestroy restores touch and unsubscribes.
 */
using System;
using System.Text;

using Zenlavio.Chat.Model;
using Zenlavio.Chat.View.microphone;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Notice.Controller;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.NewHand.Model;

using UnityEngine;

namespace Zenlavio.Chat.View {
	public class ChatMyselfTemplateView : MonoBehaviour {

		/*头像*/
		public UISprite spriteIcon;

		/*VIPTAG*/
		public UISprite vipTagSprite;

		/*等级Label*/
		public UILabel levelLabel;

		/*聊天内容*/
		public ChatItemView chatItemView;

		public GameObject soundContainer;

	    public UILabel labelSoundTime;

	    public SoundCarttonView soundCarttonView;

		public UILabel titleLabel;

		/// <summary>
		/// Written by SetData; it is Null unless the message is a system one.
		/// </summary>
		public EChatSubType chatSubType = EChatSubType.Null; //聊天子类型

		public String[] _strArr;
	
		//ChatInfo
		public ClientChatInfo chatInfoTemp;

		/// <summary>
		/// Cleared while a voice clip of this row plays, so every tap is ignored until
		/// SoundCarttonStopHandler or OnDestroy sets it again.
		/// </summary>
		private bool touchEnabled = true;

		public void SetData(ClientChatInfo chatInfo, string titleStr) {
			chatInfoTemp = chatInfo;

			// With no title the label is hidden and the bubble moves 30 units up (y 28 instead of
			// -2) to take its place.
			if (titleStr == string.Empty) {
				titleLabel.gameObject.SetActive(false);
				chatItemView.transform.localPosition = new Vector3(-400, 28);	
			} else {
				titleLabel.gameObject.SetActive(true);
				titleLabel.text = titleStr;
				chatItemView.transform.localPosition = new Vector3(-400, -2);
			}

			// Avatar, VIP tag and level are read from the local player's state, not from chatInfo.
			uint uiIcon = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.AvatarId);

			UIUtil.SetHeroPhoto(spriteIcon, uiIcon);

			if ((GameProxy.instance.GetBaseRes(EBaseResType.VipLevel) > 0)) {
				//打开VIP显示模式
				vipTagSprite.enabled = true;
			} else {
				vipTagSprite.enabled = false;
			}

			levelLabel.text = GameProxy.instance.GetBaseRes(EBaseResType.Level).ToString();

			string strContent = Encoding.UTF8.GetString(chatInfo.chatTxt);

			string strRet;

			// Only issystem == 1 is parsed for links and shown with BBCode markup; any other value
			// is shown as plain text.
			if (chatInfo.issystem == 1) {
				strRet = ChatProxy.instance.GetUrlString(strContent, out chatSubType, out _strArr);
				chatItemView.BbCode = true;
			} else {
				strRet = strContent;
				chatSubType = EChatSubType.Null;
				chatItemView.BbCode = false;
			}

			// For non-system messages chatSubType is Null.
			switch (chatSubType) {
				case EChatSubType.Null:
				case EChatSubType.Team:
				case EChatSubType.Reward:
				case  EChatSubType.GuildTerritoryHelp:
				case  EChatSubType.GuildWar:

					chatItemView.gameObject.SetActive(true);
					soundContainer.gameObject.SetActive(false);

					// A fixed dark brown, about (0.31, 0.15, 0.03) in 0–1 RGB.
					chatItemView.TextColor = new Color(80 / 255f, 37 / 255f, 7 / 255f);

					chatItemView.text = strRet;
					break;

				case EChatSubType.Sound:

					chatItemView.gameObject.SetActive(false);
					soundContainer.gameObject.SetActive(true);

					// Indexes _strArr[2], so a Sound message must parse into at least three
					// elements or this line throws.
					labelSoundTime.text = GameBase.Language.Language.GetLanguageById(10161032, _strArr[2]);
					return;
			}
		}
			
		/// <summary>
		/// The parameters shadow the fields set by SetData, so the caller decides what data is
		/// acted on. Team, Reward and GuildTerritoryHelp parse typeArr[1] as a number and Sound
		/// parses typeArr[2]; non-numeric text throws.
		/// </summary>
		public void ClickChatBtnView(EChatSubType chatSubType, String[] typeArr) {

			if(!touchEnabled) return;

			switch (chatSubType) {

				case  EChatSubType.Team:
					ulong charId = GameProxy.instance.PlayerInfo.charId;
					TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_ENTER, charId, ulong.Parse(typeArr[1]));
					break;

				case  EChatSubType.Reward:

					// Reward links do nothing at all during the new-hand phase.
					if (NewHandProxy.instance.InNewHand) return;
					NoticeController.instance.DoGetNoticeItem(uint.Parse(typeArr[1]));
					break;

				case  EChatSubType.Null:
					break;

				// Taps are blocked, other rows' animations are stopped and this one started, and
				// the stop handler is subscribed before LoadAndPlay is called.
				case EChatSubType.Sound:
				    touchEnabled = false;
                    ChatProxy.instance.StopOtherSoundCartton();
                    soundCarttonView.PlayCartton();
                    ChatProxy.instance.soundCarttonStopHandler += SoundCarttonStopHandler;
				    ChatProxy.instance.LoadAndPlay(typeArr[1], int.Parse(typeArr[2]));
                    break;

				case EChatSubType.GuildTerritoryHelp:

					// Runs only for a player in a guild; this row passes true where the row for
					// other players passes false.
					if (Guild.Model.GuildProxy.instance.MyGuildInfo != null) {
						Guild.Controller.GuildController.instance.OpenVisitTerritory(ulong.Parse(typeArr[1]), true);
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
        /// Unsubscribing here keeps the ChatProxy event from calling into this view after it is
        /// destroyed while a clip still plays.
        /// </summary>
        private void OnDestroy() {
            touchEnabled = true;
            soundCarttonView.StopCartton();
            ChatProxy.instance.soundCarttonStopHandler -= SoundCarttonStopHandler;
        }

    }
}
