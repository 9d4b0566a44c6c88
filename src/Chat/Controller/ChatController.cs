/*
 * Carries chat between the server and ChatProxy. On Start it subscribes two handlers with the
 * Facade under numeric message keys, and on destroy it removes them. Incoming notifications are
 * unpacked and handed to ChatProxy, which holds the list and the cooldowns. Outgoing text goes
 * through C2SSendChat, which first diverts GM commands, then validates ordinary messages, sends
 * the packet and arms the cooldown that CheckSendChat reads on the next send.
 */
using System;
using UnityEngine;
using Observers.Interfaces;
using Observers;
using GameBase.Language;
using Zenlavio.Util;
using System.Text;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Chat.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Friend.Controller;

namespace Zenlavio.Chat.Controller
{
	public class ChatController : MonoBehaviour
	{
		#region Member...
		/// <summary>
		/// Set in Awake, where a second instance throws, so the scene must hold only one
		/// ChatController.
		/// </summary>
		public static ChatController instance;
		#endregion

		void Awake()
		{
			if (null != instance){
                throw new Exception("ChatController must be singleton");
            }
			instance = this;
		}
		
		// Use this for initialization
		void Start () 
		{
			RegisterProtocol ();
		}

		void OnDestroy()
		{
			UnregisterProtocol ();
		}

		#region Register...
		void RegisterProtocol()
		{
			// Keys are the decimal strings of the message ids and must match the ones in
			// UnregisterProtocol so removal finds the same handlers.
			Facade.Instance.RegisterObserver(200099.ToString(),LOBBY2CLIENT_CHAT_RECORD_NTF_Handler);
			Facade.Instance.RegisterObserver(200100.ToString(),LOBBY2CLIENT_CHAT_INFO_NTF);
		}

		void UnregisterProtocol()
		{
			// When Facade.Instance is null at destroy time, removal is skipped.
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(200099.ToString(),LOBBY2CLIENT_CHAT_RECORD_NTF_Handler);
				Facade.Instance.RemoveObserver(200100.ToString(),LOBBY2CLIENT_CHAT_INFO_NTF);
			}
		}
		#endregion


		#region S2C...
		/// <summary>
		/// NTF
		/// </summary>
		public bool LOBBY2CLIENT_CHAT_RECORD_NTF_Handler(INotification note)
		{
			LOBBY2CLIENT_ChatRecord pMsg = note.Body as LOBBY2CLIENT_ChatRecord;
			// The record batch is appended to ChatProxy's list rather than replacing it, and the
			// world-chat count passed along is converted there into free sends left.
			ChatProxy.instance.InitedChatList(pMsg.chatList);
			ChatProxy.instance.SetWorldTimes(pMsg.worldChatTimes);
			return true;
		}
		/// <summary>
		/// ACK
		/// </summary>
		public bool LOBBY2CLIENT_CHAT_INFO_NTF(INotification note)
		{
			LOBBY2CLIENT_ChatInfo pMsg = note.Body as LOBBY2CLIENT_ChatInfo;
			// A nonzero ret is used as a language id for the error shown, and nothing is added to
			// the list.
			if (pMsg.ret != 0){
				Alert.FlyWordErr(Language.GetLanguageById(pMsg.ret));
				return false;
			}
			ChatProxy.instance.AddChatList(pMsg.chatInfo);
			return true;
		}
		#endregion


		#region C2S...
		public void C2SSendChat(uint type, string text, ulong charId = 0, EChatKind chatKind = EChatKind.Normal, bool isSystemMessage = false, string playerName = "")
		{
			// Client-side GM commands are consumed here and never reach the server.
			if (GMUtil.ExecuteClientGM(text))
            {
                return;
            }

			// Matches "gm" in any letter case; Substring(3) drops the prefix and one separator, so
			// "GM addgold 5" sends "addgold 5".
			if (text.ToLower().StartsWith("gm"))
			{
				CLIENT2Lobby_GmCmd pMsg = new CLIENT2Lobby_GmCmd();
				pMsg.cmdStr = Encoding.UTF8.GetBytes(text.Substring(3).Trim());
				ProtocolProxy.Instance.SendProtocol(pMsg);
				return;
			}

			// System messages, such as uploaded voice tags, skip the length, cooldown and guild
			// checks.
			if (!isSystemMessage) {
				if (!CheckSendChat(type, text, chatKind)) return;
			}
			CLIENT2LOBBY_ChatInfo pMsg2 = new CLIENT2LOBBY_ChatInfo();
			pMsg2.chattype = type;
			pMsg2.chatTxt = Encoding.UTF8.GetBytes(text);
			pMsg2.dstCharId = charId;
			pMsg2.kind = (uint)chatKind;
			pMsg2.issystem = isSystemMessage;
			pMsg2.name = playerName;
			ProtocolProxy.Instance.SendProtocol(pMsg2);
			// The cooldown is armed right after sending, before any reply, and text and voice keep
			// separate timers.
			if (chatKind == EChatKind.Normal){
				ChatProxy.instance.UiRecoverTime = GameData.GetGameData().chatSpaceTime;
			} else {
				ChatProxy.instance.UiVoiceRecoverTime = GameData.GetGameData().chatVoiceSpaceTime;
			}
			// Also spends one free world-chat send, whatever the chat type.
			ChatProxy.instance.SendChatInfo();
		}

		private bool CheckSendChat(uint type, string text, EChatKind chatKind)
		{
			if (chatKind == EChatKind.Normal) {
				// Only text is length-checked: more than 40 characters or an empty string is
				// rejected with its own message.
				if (text.Length > 40) {
					Alert.FlyWordErr(Language.GetLanguageById(10161014u));
					return false;
				} else if (text.Length <= 0) {
					Alert.FlyWordErr(Language.GetLanguageById(10161010u));
					return false;
				}
			}
			// Type 1 is held back by the text cooldown and type 3 requires a guild; every other
			// type passes.
			switch (type)
			{
			case 1:
				if (CanShowSpaceAlert(chatKind))
					return false;
				break;
			case 3:
				if (GuildProxy.instance.MyGuildInfo == null)
				{
					Alert.FlyWordErr(Language.GetLanguageById(10161013u));
					return false;
				}
				break;
			default:
				break;
			}
			return true;
		}

		private bool CanShowSpaceAlert(EChatKind chatKind)
		{
			if (chatKind == EChatKind.Normal)
			{
				// Returns true when the send must be blocked; UiRecoverTime is counted down each
				// second by ChatProxy's timer, and voice never blocks here.
				if (0 < ChatProxy.instance.UiRecoverTime)
				{
					Alert.FlyWordErr(Language.GetLanguageById(10161012));
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Interface...
		public bool OpenChatPlayerInterface(ClientChatInfo chatInfo)
		{
			// The clicked message is stored for the friend views before the sender's info is
			// requested.
			FriendProxy.instance.CurrentClientChatInfo = chatInfo;
			FriendController.instance.RequestTargetUserInfo(chatInfo.srcCharId, EFriendLookType.LookInfo);
			return true;
		}
		#endregion
	}
}
