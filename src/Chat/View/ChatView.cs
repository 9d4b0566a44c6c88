/*
 * Runs the full chat window, which has three tabs. Tab index i owns contentList[i], toggleList[i],
 * uiScrollViewList[i], uiGridList[i] and uiInputList[i], and chat type i+1 maps back to that tab.
 * Awake first copies the cached history from ChatProxy into tab grids, then subscribes to
 * ChatProxy events so new messages, private-chat requests and send confirmations update the view
 * live. OnDestroy removes those subscriptions. Start fills the face picker from the "chat" atlas.
 * Sends, both text and voice, go to ChatController or ChatProxy with the current tab's chat type
 * and the private target name.
 */
using GameBase.Language;
using Zenlavio.Chat.Controller;
using Zenlavio.Chat.Model;
using Zenlavio.Chat.View.face;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Zenlavio.Chat.View
{
	    public class ChatView : MonoBehaviour
    {
        public static string PrefabPath = "ui/chat/chat_view_new"; 
        /// <summary>
        /// Cap both for the initial history copy and for live child items in each tab grid.
        /// </summary>
        private const int MAX_SHOW_NUMBER = 30;

        public GameObject core;

		public List<GameObject> contentList;
		public List<UIToggle> toggleList;
		public List<UIScrollView> uiScrollViewList;
		public List<UIGrid> uiGridList;
		public List<UIInput> uiInputList;

		public GameObject templateMySlef;
		public GameObject templateOther;

		public UILabel labelFreeCount;		//剩余免费发送次数
		public UILabel labelWorldChatPrice;	//世界聊天房的售价
		public UISprite spriteWorldChatPriceTag;	//世界聊天费用的标签

		public UILabel labelSend;
		public UILabel labelPrivateChatName;
		public UILabel labelPrivateTile1;
		public UISprite spritePrivateTag;
		public UILabel[] labelInputLabel;


		public UIPanel panelFaceList;
		public UIGrid gridFaceList;
		public UIScrollView scrollFaceList;
		public ChatFaceTempletView chatFaceTempletView;

		public UIPanel panelAlert;
		public UILabel labelAlert;

		/// <summary>
		/// Zero-based tab index. Chat type sent to the server is this plus one.
		/// </summary>
		private int _currentSelectIndex;
		/// <summary>
		/// Snapshot of at most MAX_SHOW_NUMBER cached messages, used only to build the grids in
		/// Awake.
		/// </summary>
		private List<ClientChatInfo> _showChatList;
		void Awake ()
		{
			// Must run before DynamicCreateChatList, which reads _showChatList.
			SetShowChatList ();
			Initialize ();
			DynamicCreateChatList ();
			// Subscribes only after the history is built, so cached messages are not added twice
			// by the live handler.
			RegisterHeroChange ();

			panelFaceList.gameObject.SetActive(false);
			chatFaceTempletView.gameObject.SetActive(false);
		}

		void Start ()
		{
			KeyboardMover.Do (this.gameObject);
			UIUtil.PlayOpenViewAni (core, UIUtil.EViewAniType.NormalView);

			UIAtlas uiAtlas = UIMgr.instance.GetAtlas ("chat");
			// One picker entry per sprite in the atlas, so adding sprites to the atlas adds faces
			// with no code change.
			for (int i = 0, imax = uiAtlas.spriteList.Count; i < imax; i++) {
				AddFaceToList (uiAtlas.spriteList [i]);
			}
			gridFaceList.Reposition ();
			scrollFaceList.ResetPosition ();

			for(int i = 0, imax = uiInputList.Count; i < imax; i++) {
				// Stops the input labels from interpreting NGUI encoding markup typed by the
				// player.
				uiInputList [i].label.supportEncoding = false;
			}
		}

		void AddFaceToList(UISpriteData uISpriteData)
		{
			// The template itself is hidden in Awake; each clone is activated and parented under
			// the picker grid.
			GameObject go = Instantiate (chatFaceTempletView.gameObject) as GameObject;
			go.SetActive (true);
			go.transform.SetParent (gridFaceList.transform, false);

			ChatFaceTempletView view = go.GetComponent<ChatFaceTempletView> ();
			view.SetData (uISpriteData);

		}

		void OnDestroy()
		{
			// Pairs with RegisterHeroChange; without it ChatProxy would keep calling into a
			// destroyed view.
			UnRegisterTaskChange ();
		}

		void RegisterHeroChange()
		{
			ChatProxy.instance.addChatListHandler += AddChatListHandler;
			ChatProxy.instance.openPrivateChatTagHandler += ShowPrivateChatTagHandler;
			ChatProxy.instance.sendChatInfoHandler += SendChatInfoFinishHandler;
			ChatProxy.instance.setPrivateChatObjectHandler += SetPrivateChatHandler;
		}

		void UnRegisterTaskChange()
		{
			ChatProxy.instance.addChatListHandler -= AddChatListHandler;
			ChatProxy.instance.openPrivateChatTagHandler -= ShowPrivateChatTagHandler;
			ChatProxy.instance.sendChatInfoHandler -= SendChatInfoFinishHandler;
			ChatProxy.instance.setPrivateChatObjectHandler -= SetPrivateChatHandler;
		}

		void Initialize()
		{

			labelFreeCount.text = Language.GetLanguageById (10161003,ChatProxy.instance.GetWorldTimes());
			labelWorldChatPrice.text = Language.GetLanguageById (10161004,GameData.GetGameData().chatCost);
			labelAlert.text = Language.GetLanguageById (10161031);
			panelAlert.gameObject.SetActive (false);
			labelSend.text = Language.GetLanguageById (10161001);

			for (int i = 0, imax = labelInputLabel.Length; i < imax; i++) {
				labelInputLabel[i].text = Language.GetLanguageById (10161002);
			}
			labelPrivateTile1.text = Language.GetLanguageById (10161006);


			// With no free world sends left, the price tag and price replace the free-count label.
			// SendChatInfoFinishHandler repeats this after each send.
			if (ChatProxy.instance.GetWorldTimes () <= 0) {
				spriteWorldChatPriceTag.enabled = true;
				labelWorldChatPrice.enabled = true;
				labelFreeCount.enabled = false;
			} else {
				spriteWorldChatPriceTag.enabled = false;
				labelWorldChatPrice.enabled = false;
				labelFreeCount.enabled = true;
			}

			// Labels and grouping run only when exactly three toggles are wired. A shared group
			// index makes them mutually exclusive.
			if (toggleList.Count == 3) {
				int uigroup = UIMgr.ToggleGroupIndex;
				UIToggle uiToggle = null;
				uiToggle =toggleList [0];
				uiToggle.GetComponentInChildren<UILabel> ().text = Language.GetLanguageById(10160001);
				uiToggle.group = uigroup;

				uiToggle = toggleList [1];
				uiToggle.GetComponentInChildren<UILabel> ().text = Language.GetLanguageById(10160002);
				uiToggle.group = uigroup;

				uiToggle = toggleList [2];
				uiToggle.GetComponentInChildren<UILabel> ().text = Language.GetLanguageById(10160003);
				uiToggle.group = uigroup;
			}

			for (int i = 0, imax = contentList.Count; i < imax; i++) {

				if (i == _currentSelectIndex) {
					contentList [i].gameObject.SetActive (true);
				} else {
					contentList [i].gameObject.SetActive (false);
				}
			}

			// The private-message marker starts hidden and is set by ShowPrivateChatTagHandler.
			spritePrivateTag.enabled = false;
			labelPrivateChatName.text = ChatProxy.instance.StrPrivateCharName;

		}

		public void ClickToggleHandler (UIToggle uiToggle)
		{
			// NGUI fires the handler for the toggle being switched off too; only the newly
			// selected one is acted on.
			if (!uiToggle.value) {
				return;
			}

			int selectIndex = toggleList.IndexOf(uiToggle);

			switch (selectIndex) {
			case 2:
			{
				// The third tab (guild) opens only when the player has guild info. Otherwise the
				// previous toggle is re-selected and nothing changes.
				bool isOpen = (GuildProxy.instance.MyGuildInfo!=null);

				if (!isOpen) {
					Alert.FlyWordErr(Language.GetLanguageById(10161018));
					toggleList [_currentSelectIndex].value = true;
					return;
				}
			}
			break;
			default:
			{

			}
			break;

			}
			contentList [_currentSelectIndex].SetActive(false);

			_currentSelectIndex = selectIndex;
			contentList [_currentSelectIndex].SetActive (true);

			// Entering the second tab clears the private-message marker.
			if(_currentSelectIndex+1==2&&spritePrivateTag.enabled)
			{
				spritePrivateTag.enabled = false;
			}
		}

		public void ClickSendHandler ()
		{
			string privateChatName = labelPrivateChatName.text;

			string content = "";
			// Example: tab index 1 gives chat type 2.
			uint chatType = (uint)(_currentSelectIndex + 1);
			int faceCount = GetFaceCount ();

			// Same face count rule as AddFaceToText, re-checked here because faces can also be
			// typed by hand.
			if (faceCount > 3) {
				string languageId = Language.GetLanguageById (10161025);
				Alert.FlyWordErr (languageId);
				return;
			}

			content = uiInputList [_currentSelectIndex].value;

            ulong charId;
			switch (chatType)
			{
			case (uint)EChatType.Private://私聊
			{
					// The stored character id is sent only when the typed target name still
					// matches the sender name of ChatProxy.UiPrivatechatInfo. Otherwise 0 is sent
					// along with the name from the label.
					charId = 0;
					ClientChatInfo uiPrivatechatInfo = ChatProxy.instance.UiPrivatechatInfo;
					if (uiPrivatechatInfo != null) {
						string tempStrName= Encoding.UTF8.GetString (uiPrivatechatInfo.srcName);
						if(privateChatName==tempStrName)
						{
							charId = ChatProxy.instance.UlPrivateCharId;
						}
					}
					ChatController.instance.C2SSendChat (chatType, content, charId, EChatKind.Normal,false, privateChatName);
			}
			break;
			default:
				ChatController.instance.C2SSendChat (chatType, content, 0, EChatKind.Normal,false,string.Empty);
				break;
			}

			// The input is cleared right after the request is handed off, before any reply.
			uiInputList [_currentSelectIndex].value = string.Empty;
		}

		public void ClickPlayerHeadHandler(ChatOtherTemplateView view)
		{
			ChatController.instance.OpenChatPlayerInterface (view.GetChatInfo ());
		}

		public void ClickCloseHandler ()
		{
			// Clears the private target id so a later open starts without it.
			ChatProxy.instance.UlPrivateCharId = 0;
            if (core != null)
            {
                // Passes RealClose by name. Without a core to animate, RealClose is called
                // directly.
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
            
		}
		public void RealClose()
		{
			UIMgr.instance.Close (PrefabPath);
		}


		/// <summary>
		/// Keeps only the last MAX_SHOW_NUMBER cached messages. Example: 45 cached entries leave
		/// entries 15 through 44.
		/// </summary>
		void SetShowChatList()
		{
			List<ClientChatInfo> cacheCharInfos = ChatProxy.instance.GetChatList ();
			_showChatList = new List<ClientChatInfo> ();
			for (int i = 0, imax = cacheCharInfos.Count; i < imax; i++) {
				if (_showChatList.Count >= MAX_SHOW_NUMBER) {
					_showChatList.RemoveAt (0);
				}
				_showChatList.Add (cacheCharInfos [i]);
			}

		}

		void DynamicCreateChatList()
		{
			// Templates stay hidden; only their activated clones appear in the grids.
			templateMySlef.SetActive (false);
			templateOther.SetActive (false);

			for (int i = 0, imax = _showChatList.Count; i < imax; i++) {
				AddChatListHandler (_showChatList [i]);
			}

		}

		/// <summary>
		/// 添加聊天 
		/// </summary>
		/// <param name="chatInfo">聊天信息.</param>
		void AddChatListHandler(ClientChatInfo chatInfo)
		{
            // Messages from senders the friend list hides are dropped.
            if (FriendProxy.instance.CanShowChat(chatInfo.srcCharId) == false) { return; }

			string urlString = string.Empty;
			// System messages show only when ChatProxy turns their text into a non-empty link
			// string. The string itself is not used here.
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

			//屏蔽跑马灯 
			if (chatInfo.chatType == (uint)EChatType.Marquee) 
			{
				return;
			}

			if (!FriendProxy.instance.CanShowChat (chatInfo.srcCharId)) 
			{
				return;
			}

			// Chat type picks the tab: type 1 goes to grid 0, type 3 to grid 2. Types outside 1 to
			// 3 would index past the lists.
			UIGrid uiGrid = uiGridList [ (int)(chatInfo.chatType-1)];
			UIScrollView uiScrollView = uiScrollViewList[(int)(chatInfo.chatType-1)];
			GameObject itemGo = null;

			List<Transform> uiGridChildList = uiGrid.GetChildList ();
			// Keeps each grid at MAX_SHOW_NUMBER items by destroying the oldest child before
			// adding one.
			if (uiGridChildList.Count >= MAX_SHOW_NUMBER) {
				uiGrid.RemoveChild (uiGridChildList [0]);
				Destroy (uiGridChildList [0].gameObject);
			}

			// The sender id decides the layout: own messages use templateMySlef, all others use
			// templateOther.
			if (chatInfo.srcCharId == GameProxy.instance.PlayerInfo.charId) {
				itemGo = Instantiate (templateMySlef) as GameObject;

			} else {
				itemGo = Instantiate (templateOther) as GameObject;
			}
			itemGo.transform.SetParent (uiGrid.transform,false);
			itemGo.SetActive (true);

			string privateName;
			string privateChatTag  = string.Empty;
			if (chatInfo.srcCharId == GameProxy.instance.PlayerInfo.charId) {//如果是自己说的
				// Private messages get a tag naming the other party: the receiver for own
				// messages, the sender otherwise.
				if(chatInfo.dstName!=null&&chatInfo.chatType == (uint)EChatType.Private)
				{
					privateName = Encoding.UTF8.GetString(chatInfo.dstName);
					privateChatTag = Language.GetLanguageById(10161026,privateName);
				}
				ChatMyselfTemplateView chatMyselfTemplateView = itemGo.GetComponent<ChatMyselfTemplateView>();
				chatMyselfTemplateView.SetData(chatInfo,privateChatTag);
			} else {
				if(chatInfo.srcName!=null&&chatInfo.chatType == (uint)EChatType.Private)
				{
					privateName = Encoding.UTF8.GetString(chatInfo.srcName);
					privateChatTag = Language.GetLanguageById(10161027,privateName);
				}
				ChatOtherTemplateView chatOtherTemplateView = itemGo.GetComponent<ChatOtherTemplateView>();
				chatOtherTemplateView.SetData(chatInfo,privateChatTag);
			}

			uiGrid.Reposition ();
			uiGrid.enabled = true;
			uiScrollView.ResetPosition ();
			// Resets the scroll view to a fixed offset and zero clip offset after each add.
			uiScrollView.transform.localPosition = new Vector3(-50,0,0);
			uiScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);

		}
			
		void ShowPrivateChatTagHandler()
		{
			spritePrivateTag.enabled = true;
		}

		void SendChatInfoFinishHandler()
		{
			labelFreeCount.text = Language.GetLanguageById (10161003,ChatProxy.instance.GetWorldTimes());

			// Same price and free-count switch as Initialize, applied with the updated count.
			if (ChatProxy.instance.GetWorldTimes () <= 0) {
				spriteWorldChatPriceTag.enabled = true;
				labelWorldChatPrice.enabled = true;
				labelFreeCount.enabled = false;
			} else {
				spriteWorldChatPriceTag.enabled = false;
				labelWorldChatPrice.enabled = false;
				labelFreeCount.enabled = true;
			}
		}

		public void SetPrivateChatHandler(ClientChatInfo chatInfo)
		{
			// Shows the second tab's content directly, then also selects its toggle, so the
			// private tab opens with the sender as target.
			for (int i = 0, imax = contentList.Count; i < imax; i++) {

				if (i == 1) {
					contentList [i].gameObject.SetActive (true);
				} else {
					contentList [i].gameObject.SetActive (false);
				}
			}

			labelPrivateChatName.text = Encoding.UTF8.GetString(chatInfo.srcName);
            toggleList[1].Set(true);
            // Called explicitly so the tab switch and marker clearing run even if setting the
            // toggle fires no handler.
            ClickToggleHandler(toggleList[1]);
		}

        public void SetWorldChat()
        {
            // The direct call acts only if toggle 0 is already on, since the handler returns early
            // for an off toggle.
            ClickToggleHandler(toggleList[0]);
            toggleList[0].Set(true);
        }

		//左下角的语音按钮 beign
		public void OnPressMicroPhoneBtn()
		{//按下语音按钮
			// The recording hint appears only when ChatProxy allows recording to start.
			bool isCanStartSaveSound = ChatProxy.instance.CanStartSaveSound ();
			if (isCanStartSaveSound) {
				panelAlert.gameObject.SetActive (true);
			}
		}

		public void OnReleaseMicroPhoneBtn()
		{//松开语音按钮

			// Release always hides the hint. ChatProxy decides whether the sound is sent, using
			// the current tab's type and the private target name.
			panelAlert.gameObject.SetActive (false);

			string privateChatName = labelPrivateChatName.text;
			uint chatType = (uint)(_currentSelectIndex + 1);
			ChatProxy.instance.CanSendSound (chatType, privateChatName);

		}
		//左下角的语音按钮 end

		#region 输入表情管理 Beginc
		public void ClickFaceMenuBtn()
		{
			panelFaceList.gameObject.SetActive (true);
		}


		public void ClickChatView(ClientChatInfo chatInfo)
		{

			// Only on the second tab does clicking a message retarget private chat to the other
			// party of that message.
			if (_currentSelectIndex + 1 == 2)
			{
				if (chatInfo.srcCharId == GameProxy.instance.PlayerInfo.charId) {
					labelPrivateChatName.text = Encoding.UTF8.GetString (chatInfo.dstName);
				} else {
					labelPrivateChatName.text = Encoding.UTF8.GetString (chatInfo.srcName);
				}
			}
		}
		public void AddFaceToText(string faceName)
		{
			// Blocks a fourth face: at most three can be added through the picker.
			if (GetFaceCount () >= 3) {
				string languageId = Language.GetLanguageById (10161025);
				Alert.FlyWordErr (languageId);
				return;
			}
			uiInputList [_currentSelectIndex].value += faceName;
			HideFaceListView ();
		}

		public int GetFaceCount()
		{
			string content = uiInputList [_currentSelectIndex].value;
			// Counts '@' followed by two word characters. Example: "hi@01@ab" gives 2.
			string pattern = @"\@\w\w";

			MatchCollection matches = Regex.Matches(content, pattern);
			return matches.Count;
		}

		public void HideFaceListView()
		{
			panelFaceList.gameObject.SetActive (false);
		}
		#endregion

	}
}
