/*
 * Holds the client's chat state: the message list with per-type counts, free world-chat sends,
 * text and voice cooldowns, red-packet notices and the private-chat target. Data arrives from
 * ChatController and leaves through public delegate fields that views subscribe to. Start creates
 * the collections and a one-second timer that counts both cooldowns down, so the list methods must
 * not run before Start. Voice chat records, compresses, uploads through ChatMgr and then announces
 * the file as a tagged system message; playback loads from disk or queues a download and decodes
 * 16-bit samples. GetUrlString turns tagged messages into display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase.Util;
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Mgr;
using Zenlavio.Chat.View.microphone;
using Zenlavio.Chat.Controller;
using Zenlavio.TeamBattle.Model;
using System.Text.RegularExpressions;
using System.Timers;

namespace Zenlavio.Chat.Model
{
	public class ChatProxy : MonoBehaviour {
		#region Member...
		//聊天信息列表数量
		private const int ISERVERSCHATLISTCOUNT = 10;
		/// <summary>
		/// Per-type cap: when a type's count passes 30, the oldest entry of that type is removed.
		/// </summary>
		private const int IMAXCHATLISTCOUNT = 30;

		public delegate void InitedChatListHandler(List<ClientChatInfo> list);
		public delegate void AddChatListHandler(ClientChatInfo chatInfo);
		public delegate void OpenPrivateChatTagHandler();
		public delegate void SendChatInfoHandler();
		public delegate void SetPrivateChatObjectHandler(ClientChatInfo chatInfo);
		public delegate void SoundCarttonStopHandler();

		public InitedChatListHandler initedChatListHandler;
		public AddChatListHandler addChatListHandler;
		public OpenPrivateChatTagHandler openPrivateChatTagHandler;
		public SendChatInfoHandler sendChatInfoHandler;
		public SetPrivateChatObjectHandler setPrivateChatObjectHandler;
		public SoundCarttonStopHandler soundCarttonStopHandler;

		public static ChatProxy instance;

		private ulong _ulPrivateCharId;
		private ClientChatInfo _uiPrivatechatInfo = null;
		private uint _uiWorldChatTimes;
		
		/// <summary>
		/// Per-type message counts indexed by chatType - 1, so chat types 1 to 4 map to slots 0 to
		/// 3.
		/// </summary>
		private int[] _iChatCount;

		//时间控制
		private System.Timers.Timer _timerClock;
		/// <summary>
		/// Seconds left before another text message may be sent; set by ChatController and lowered
		/// by OnRestoreTime.
		/// </summary>
		private uint _uiRecoverTime = 0;
		private uint _uiVoiceRecoverTime = 0;

		private List<ClientChatInfo> _chatInfoList;
		//聊天富文本替换
		private string _startString = string.Empty;
		private string _endString = string.Empty;
		/// <summary>
		/// Red-packet notices by id, holding only those that have items; read when a Reward tag is
		/// shown.
		/// </summary>
		private Dictionary<uint, ClientNoticeInfo> _redPacketDic;
		private string _strPrivateCharName = string.Empty;
		private bool bgEnable;
		#endregion

		#region Get/Set

		public ulong UlPrivateCharId {
			get { return _ulPrivateCharId; }
			set { _ulPrivateCharId = value; }
		}

		public ClientChatInfo UiPrivatechatInfo {
			get { return _uiPrivatechatInfo; }
		}

		public string StrPrivateCharName {
			get { return _strPrivateCharName; }
			set { _strPrivateCharName = value; }
		}

		public uint UiRecoverTime {
			get {return _uiRecoverTime;}
			set {_uiRecoverTime = value;}
		}

		public uint UiVoiceRecoverTime {
			get {return _uiVoiceRecoverTime;}
			set {_uiVoiceRecoverTime = value;}
		}
		#endregion
		
		void Awake()
		{
			if (null != instance){
				throw new Exception("TaskProxy must be singleton");
			}
			instance = this;
		}

		// Use this for initialization
		void Start () {
			_chatInfoList = new List<ClientChatInfo>();
			_redPacketDic = new Dictionary<uint, ClientNoticeInfo>();
			_iChatCount = new int[4];
			for (int i = 0, j = _iChatCount.Length; i < j; i++) {
				_iChatCount[i] = 0;
			}
			// Elapsed fires every 1000 ms on a thread-pool thread, not Unity's main thread, and
			// ticks both cooldowns.
			_timerClock = new System.Timers.Timer();
			_timerClock.Elapsed += new ElapsedEventHandler(OnRestoreTime);
			_timerClock.Interval = 1000;
			_timerClock.Enabled = true;
			// Downloads queued by LoadAndPlay finish through LoaderCompleteAction.
			ChatMgr.instance.loaderCompleteAction += LoaderCompleteAction;
		}

		#region 数据维护...
		public List<ClientChatInfo> GetChatList()
		{
			return _chatInfoList;
		}

		/// <summary>
		/// Inited聊天信息
		/// </summary>
		public void InitedChatList(List<ClientChatInfo> list)
		{
			for (int i = 0, j = list.Count; i < j; i++) {
				ClientChatInfo _chatInfo = list[i];
				// Counts are added to, not reset, so a second record batch adds on top of the
				// first.
				_iChatCount[_chatInfo.chatType - 1] = _iChatCount[_chatInfo.chatType - 1] + 1;
				_chatInfoList.Add(_chatInfo);
			}
			for (int k = 0, l = _iChatCount.Length; k < l; k++) {
				// A type with more than 10 entries is only logged; nothing is trimmed here.
				if (_iChatCount[k] > ISERVERSCHATLISTCOUNT) {
					GameBase.MDebug.Log("ChatProxy:: Inited count is failed...");
				}
			}
			if (initedChatListHandler != null) {
				// Handlers receive just the new batch, not the whole list.
				initedChatListHandler(list);
			}
		}

		/// <summary>
		/// 添加聊天信息
		/// </summary>
		public void AddChatList(ClientChatInfo chatInfo)
		{
			// Counting and trimming happen before the add, so the entry removed is never the new
			// one.
			_iChatCount[chatInfo.chatType - 1] = _iChatCount[chatInfo.chatType - 1] + 1;
			CheckChatListCount(chatInfo.chatType);
			_chatInfoList.Add(chatInfo);

			// Private messages (type 2) from another player raise the private-tab handler; the
			// player's own echoed messages do not.
			if (chatInfo.chatType == 2 && chatInfo.srcCharId != GameProxy.instance.PlayerInfo.charId){
				if (openPrivateChatTagHandler != null){
					openPrivateChatTagHandler();
				}
			}
			if (addChatListHandler != null)
			{
				addChatListHandler(chatInfo);
			}
		}

		/// <summary>
		/// 发送聊天信息
		/// </summary>
		public void SendChatInfo()
		{
			// Floors at zero instead of wrapping the unsigned count: 3 becomes 2, 0 stays 0.
			if (_uiWorldChatTimes <= 0) {
				_uiWorldChatTimes = 0;
			} else {
				_uiWorldChatTimes = _uiWorldChatTimes - 1;
			}
			if (sendChatInfoHandler != null)
			{
				sendChatInfoHandler();
			}
		}

		private void CheckChatListCount(uint type)
		{
			//超过的聊天数量的清理处理：
			if (_iChatCount[type - 1] > IMAXCHATLISTCOUNT)
			{
				// Removes only the first, oldest entry of this type; the count is not lowered, so
				// every later add of that type removes one more.
				for (int i = 0, j = _chatInfoList.Count; i < j; i++)
				{
					if (_chatInfoList[i].chatType == type)
					{
						_chatInfoList.Remove(_chatInfoList[i]);
						break;
					}
				}
			}
		}

		public void SetWorldTimes(uint count)
		{
			GameData _gameData = GameData.GetGameData();
			// The server sends sends used; free sends left are the allowance minus that, floored
			// at zero: allowance 5 and used 2 give 3, used 7 gives 0.
			if (count >= _gameData.chatFreeTimes) {
				_uiWorldChatTimes = 0;
			} else {
				_uiWorldChatTimes = _gameData.chatFreeTimes - count;
			}
		}

		public uint GetWorldTimes()
		{
			return _uiWorldChatTimes;
		}

		#endregion

		#region  Restore Time ...
		public void OnRestoreTime(object source, ElapsedEventArgs e){
			// A zero value is left untouched so the unsigned count cannot wrap.
			if (_uiRecoverTime != 0){
				_uiRecoverTime--;
				if (_uiRecoverTime <= 0){
					_uiRecoverTime = 0;
				}
			}
			if (_uiVoiceRecoverTime != 0){
				_uiVoiceRecoverTime--;
				if (_uiVoiceRecoverTime <= 0){
					_uiVoiceRecoverTime = 0;
				}
			}
		}

		#endregion


		/// <summary>
		/// 密聊
		/// </summary>
		public void SetPrivateChat(ClientChatInfo chatInfo)
		{
			// Stored before the handler runs, so subscribers reading UiPrivatechatInfo see the new
			// target.
			_uiPrivatechatInfo = chatInfo;
			if (setPrivateChatObjectHandler != null)
			{
				setPrivateChatObjectHandler(chatInfo);
			}
		}

		public string GetUrlString(string chatStr, out EChatSubType chatSubType,
		                           out string[] _strArr)
		{
			string _enableStr = string.Empty;
			// Matches '<', one or more non-space characters and '>', so a tag cannot contain
			// spaces.
			string pattern="\\<\\S+\\>";

			// Also sets _startString and _endString for the cases below; when nothing matches they
			// keep the previous message's values.
			CanSubString(chatStr, pattern, out chatSubType, out _strArr);
			switch (chatSubType) {
			case EChatSubType.Null:
			case EChatSubType.Sound:
				_enableStr = chatStr;
				break;

			case EChatSubType.Team:
				// Team tags carry the team-battle id in their third field.
				TeamBattleData _teamBattle = TeamBattleData.GetTeamBattleDataByid(uint.Parse(_strArr[2]));
				string leve = GameBase.Language.Language.GetLanguageById(10161030u, _teamBattle.needlv);
				string modeName = GameBase.Language.Language.GetLanguageById(uint.Parse(_teamBattle.name));
				_enableStr = _startString + "[u]" + leve +  modeName + "[/u]" + _endString;
				break;

			case EChatSubType.Reward:
				ClientNoticeInfo	clientNoticeInfo;
				// Reward tags carry the red-packet id in their second field; an unknown id returns
				// an empty string instead of display text.
				_redPacketDic.TryGetValue(uint.Parse(_strArr[1]),out clientNoticeInfo);
				string redPacketStr = string.Empty;
				if (clientNoticeInfo != null){
					redPacketStr = UIUtil.GetNoticeDesc(clientNoticeInfo);
				} else {
					return string.Empty;
				}
				_enableStr = redPacketStr + "@hb";
				break;
			case EChatSubType.GuildTerritoryHelp:
				_enableStr = GameBase.Language.Language.GetLanguageById(14420030,_startString);
				break;
			case EChatSubType.GuildWar:
				_enableStr = _endString;
				break;
			default:
				_enableStr = chatStr;
				break;
			}
			return _enableStr;
		}

		/// <summary>
		/// Splits chatStr around its first tag: the text before goes to _startString (empty when
		/// there is none), the text after to _endString.
		/// </summary>
		private bool CanSubString(string chatStr, string pattern, out EChatSubType chatSubType,
		                          out string[] _strArr)
		{
			int _startIndex = 0;
			int _endIndex = 0;
			string _startStr;
			string _endStr = chatStr;

			Match _rm = Regex.Match(chatStr, pattern);
			chatSubType = EChatSubType.Null;
			_strArr = new string[]{};
			// With no match, the subtype stays Null, the array empty, and false is returned.
			if (_rm.Value != string.Empty) {
				string _curStr = _rm.Value;
				_startIndex = _endStr.IndexOf(_curStr);
				_endIndex = _startIndex + _curStr.Length;
				if (_startIndex > -1){
					_startStr = _endStr.Substring(0, _startIndex);
					if (!string.IsNullOrEmpty(_startStr)){
						_startString = _startStr;
					} else {
						_startString = string.Empty;
					}
					if (!string.IsNullOrEmpty(_curStr)){
						// Brackets are stripped and the body split on '|'; e.g.
						// "<type:Sound|1001|5>" gives ["type:Sound","1001","5"] and subtype Sound.
						// A name not in EChatSubType, or a missing name, gives subtype Null.
						_curStr = _curStr.Remove(0, 1);
						_curStr = _curStr.Remove(_curStr.Length - 1, 1);
						_strArr = _curStr.Split(new char[]{'|'});
						string[] _byte = _strArr[0].Split(new char[]{':'});
						if (_byte.Length > 1 && _byte[0] == "type"){
							try {
								chatSubType = (EChatSubType)System.Enum.Parse(typeof(EChatSubType), _byte[1]);
							} catch (Exception) {
								chatSubType = EChatSubType.Null;
							}
						} else {
							chatSubType = EChatSubType.Null;
						}
					}
					// Only the first tag is handled; any later tag stays inside _endString as
					// plain text.
					_endStr = _endStr.Substring(_endIndex);
					_endString = _endStr;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 开始录制声音
		/// </summary>
		public bool CanStartSaveSound(){
			// Voice unlocks only after chatOnlineTime seconds online; a positive result is the
			// seconds left, shown in the alert.
			int time = GetOnlineInterval();
			if(time > 0)
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10161024, time));
				return false;
			}

			// Then the voice cooldown, reported with the same message id and its remaining
			// seconds.
			if (0 < ChatProxy.instance.UiVoiceRecoverTime)
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10161024, ChatProxy.instance.UiVoiceRecoverTime));
				return false;
			}

			if (GameProxy.instance.FunctionIsOpen(FunctionType.Voice, true))
			{
				MicroPhoneInput.getInstance().StartRecord();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 结束录制声音
		/// </summary>
		public void CanSendSound(uint type, string curPlayerName)
		{
			// Repeats the start checks without alerts and returns silently when any fails.
			if (0 < GetOnlineInterval() || 0 < instance.UiVoiceRecoverTime)
			{
				return;
			}
			if (!GameProxy.instance.FunctionIsOpen(FunctionType.Voice, false))
			{
				return;
			}
			MicroPhoneInput.getInstance().StopRecord();
			// A null clip ends here without an upload.
			byte[] _clip = MicroPhoneInput.getInstance().GetClipData();
			if (_clip == null)
			{
				return;
			}
			int time = MicroPhoneInput.getInstance().Time;
			
			byte[] _newClip = ZipUtil.Compress(_clip);
			// The file name is the character id followed by the server seconds, so id 42 at 1700
			// gives "421700".
			string _fileName = Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.charId.ToString() + Zenlavio.Game.Model.GameProxy.instance.ServerTimeTicksSEC.ToString();
			ChatObj _chatObj = new ChatObj(_fileName, _newClip, type, time, curPlayerName);
			ChatMgr.instance.UpLoad(_chatObj);
			// Any earlier subscription is removed first, so at most one is held; it stays for the
			// uploads still queued, each of which is sent once as it completes.
			ChatMgr.instance.uploaderCompleteAction -= uploaderCompleteAction;
			ChatMgr.instance.uploaderCompleteAction += uploaderCompleteAction;
		}

		public int GetOnlineInterval()
		{
			long chatOnLineTime = GameData.GetGameData().chatOnlineTime;
			long onlineTime = GameProxy.instance.GetOnlineTime();
			// Both are narrowed to int before subtracting: 300 required and 120 online give 180
			// seconds to wait; zero or less means allowed.
			int tempCount = (int)chatOnLineTime - (int)onlineTime;
			
			return tempCount;
		}

		private void uploaderCompleteAction(ChatObj arg)
		{
			// Builds the tag CanSubString parses; sending it as a system message skips
			// CheckSendChat and arms the voice cooldown.
			string _type = "<type:"+EChatSubType.Sound+"|"
				+arg.FileName+"|"
					+arg.Time+">";
			switch(arg.ChatType)
			{
			// Private chat carries the stored name; other types send an empty name, and the
			// destination id is 0 in both.
			case 2://密聊
				ChatController.instance.C2SSendChat(arg.ChatType, _type, 0, EChatKind.Sound, true, arg.ChatName);
				break;
			default:
				ChatController.instance.C2SSendChat(arg.ChatType, _type, 0, EChatKind.Sound, true, string.Empty);
				break;
			}
		}

		/// <summary>
		/// 播放声音
		/// </summary>
		public void LoadAndPlay(string fileName, int time)
		{
			ChatObj _chatObj = new ChatObj( fileName, null, 0, time ,string.Empty);
			// A cached clip plays at once; otherwise ChatMgr downloads it and calls
			// LoaderCompleteAction through the subscription made in Start.
			byte[] _clip = ChatMgr.instance.GetChatFromDisk( _chatObj );
			if (_clip == null) {
				ChatMgr.instance.PushloaderChatRes( _chatObj );
			} else {
				// LoaderCompleteAction reads the file from disk again, so the bytes passed here
				// are not used for playback.
				LoaderCompleteAction( string.Empty, new ChatObj(fileName, _clip, 0, time, string.Empty));
			}
		}

		private void LoaderCompleteAction(string arg1, ChatObj arg2)
		{
			byte[] _bytes = ChatMgr.instance.GetChatFromDisk( arg2 );
			byte[] _zipClip = ZipUtil.Decompress(_bytes);
			int num1=0;
			List<short> _clipInfo = new List<short>();
			// Samples are read two bytes at a time while more than two remain, so 6 bytes give
			// samples from offsets 0 and 2.
			while (_zipClip.Length - num1>2) {
				_clipInfo.Add(System.BitConverter.ToInt16(_zipClip, num1));
				num1 = num1 + 2;
			}
			short[] clip = _clipInfo.ToArray();

			// The background-music setting is saved so StopMainMusic can restore it after
			// playback.
			bgEnable = SoundMgr.BgEnable;
			
			if(bgEnable == true)
			{
				SoundMgr.BgEnable = false;
			}

			MicroPhoneInput.getInstance().PlayClipData( clip );

			StartCoroutine(StopMainMusic(arg2));
		}

		IEnumerator StopMainMusic(ChatObj arg2){
			// Waits the clip's length plus one second, then restores the music setting and tells
			// views the sound animation has stopped.
			yield return new WaitForSeconds(arg2.Time+1);
			SoundMgr.BgEnable = bgEnable;//设置背景
			if (soundCarttonStopHandler != null)
			{
				soundCarttonStopHandler();
			}
			StopCoroutine(StopMainMusic(arg2));
		}

		public void StopOtherSoundCartton()
		{
			if (soundCarttonStopHandler != null)
			{
				soundCarttonStopHandler();
			}
		}

		public void SetRedPacket(List<ClientNoticeInfo> list)
		{
			for (int i = 0, j = list.Count; i < j; i++) {
				ClientNoticeInfo	clientNoticeInfo = list[i];
				// Only notices with items are kept, and an existing id is replaced by the newer
				// notice; ids absent from the list stay stored.
				if (clientNoticeInfo.hasitem){
					if (_redPacketDic.ContainsKey(clientNoticeInfo.id)){
						_redPacketDic.Remove(clientNoticeInfo.id);
					}
					_redPacketDic.Add(clientNoticeInfo.id, clientNoticeInfo);
				}
			}
		}

		public bool GetRedPacket(uint key)
		{
			ClientNoticeInfo cnt = null;
			// Reports only whether a notice with this id is stored; the notice itself is
			// discarded.
			if (_redPacketDic.TryGetValue(key, out cnt)){
				return true;
			}
			return false;
		}
	}
}
