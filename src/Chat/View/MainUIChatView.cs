/*
 * Shows a small rolling chat panel on the main screen with at most MAXSHOWNUMBER recent messages.
 * On Start it subscribes to ChatProxy's new-message event and replays the cached list through the
 * same handler. Each accepted message is appended to ChatListInfo, dropping the oldest at the cap,
 * and the whole table is rebuilt. OpenChatView opens the full ChatView on its world tab.
 */
using GameBase.Language;
using Zenlavio.Chat.Controller;
using Zenlavio.Chat.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.View;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Zenlavio.Chat.View
{
	public class MainUIChatView : MonoBehaviour
	{
		public static string PrefabPath = "ui/chat/mainuichat_view"; 
		private const int MAXSHOWNUMBER = 7;
		
		public GameObject core;
		public GameObject chatGo;
		private List<ClientChatInfo> _chatListInfo;
		public UITable chatUITable;
		public TeamChatTempView chatItemView;
		public UIScrollView chatScrollView;
		
		/// <summary>
		/// Cached list from ChatProxy, read once in Start.
		/// </summary>
		private List<ClientChatInfo> _list;

		public  List<ClientChatInfo> ChatListInfo
		{
			get { return _chatListInfo; }
			
			set { _chatListInfo = value; }
		}
		void Start ()
		{
			RegisterChatChange();
			chatItemView.gameObject.SetActive(false);
			_list = ChatProxy.instance.GetChatList();
			for (int i = 0,imax = _list.Count; i < imax; i++)
			{
				AddMainUIChatHandler(_list[i]);
			}
		}


		void OnDestroy()
		{
			UnRegisterChatChange();
		}
		
		void RegisterChatChange()
		{
			ChatProxy.instance.addChatListHandler += AddMainUIChatHandler;

		}
		

		void UnRegisterChatChange()
		{
			ChatProxy.instance.addChatListHandler -= AddMainUIChatHandler;

		}

		
		/// <summary>
		/// 添加聊天 
		/// </summary>
		/// <param name="chatInfo">聊天信息.</param>
		void AddMainUIChatHandler(ClientChatInfo chatInfo)
		{
			//屏蔽跑马灯 
			if (chatInfo.chatType == (uint)EChatType.Marquee) 
			{
				return;
			}

            if (FriendProxy.instance.CanShowChat(chatInfo.srcCharId) == false) { return; }

			string urlString = string.Empty;
			if (chatInfo.issystem == 1)
			{
				EChatSubType subType;
				string[] urlArgs;
				string chatText = Encoding.UTF8.GetString(chatInfo.chatTxt);
				urlString = ChatProxy.instance.GetUrlString(chatText, out subType, out urlArgs);
				if (urlString == string.Empty)
				{
					return;
				}
			}

			
			if (chatInfo.chatType == (uint)EChatType.Private)//如果是私聊的话，
			{
				ulong charId = GameProxy.instance.PlayerInfo.charId;
				if (chatInfo.srcCharId == charId)//如果是自己发的信息，则忽略掉 ，不显示自己发的
				{
					return;
				}
			}
			
			
			if(ChatListInfo == null)
			{
				ChatListInfo = new List<ClientChatInfo>();
			}
			// Keeps the list at MAXSHOWNUMBER by dropping the oldest before appending.
			if (ChatListInfo.Count >= MAXSHOWNUMBER)
			{
				ChatListInfo.RemoveAt(0);
				ChatListInfo.Add(chatInfo);
			}
			else
			{
				ChatListInfo.Add(chatInfo);
			}
			SetChatMessages();
		}
		
		public void RealClose()
		{
			UIMgr.instance.Close (PrefabPath);
		}
		
		//刷新聊天信息
		private void SetChatMessages()
		{
			// Starts from Count minus MAXSHOWNUMBER so at most the newest seven are drawn.
			// Example: 9 entries start at index 2.
			int i = 0;
			if (ChatListInfo.Count >= MAXSHOWNUMBER)
			{
				i = ChatListInfo.Count-MAXSHOWNUMBER ;
			}
			// Every refresh destroys all items and rebuilds them from the list.
			TransformUtil.ClearChildren(chatUITable.transform,true);
			for (int imax = ChatListInfo.Count; i < imax; i++)
			{
				GameObject itemGo = Instantiate(chatItemView.gameObject) as GameObject;
				itemGo.SetActive(true);
				itemGo.transform.SetParent(chatUITable.transform,false);
				TeamChatTempView chatTempView = itemGo.GetComponent<TeamChatTempView>();
				chatTempView.setData(ChatListInfo[i],true);
			}
			
			chatUITable.Reposition();
			chatScrollView.ResetPosition();
		}
		
		
		//打开完整聊天信息界面
		public void OpenChatView()
		{
			// The full view opens only when the Chatting function is unlocked, and it then
			// switches to the first tab.
			if (GameProxy.instance.FunctionIsOpen (FunctionType.Chatting)) 
			{
				ChatView chatView = UIMgr.instance.Open<ChatView> (ChatView.PrefabPath);
                chatView.SetWorldChat();
			}
		}
	}
}
