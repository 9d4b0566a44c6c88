/*
 * Moves the client from the login server to a chosen game server. The public ConnectConfigServer
 * stores the user id and connects through ProtocolProxy. On connect, ConnectConfigServerComplete
 * sends a platform login request. A login result of 0 then leads one of two ways. The normal path
 * requests the server list, whose reply stores the list, the last server and notice texts, shows
 * the notice board once, and raises getedServerList. The session-timeout path instead re-sends
 * ChooseServer for currentServerData. A successful choose reply disconnects, stores the
 * game-server host, port and resource paths, destroys this component and raises choosedServerList.
 */
using System;
using UnityEngine;
using GameBase;
using GameBase.Language;
using GameBase.Protocol;
using Zenlavio.Net;
using Observers;
using Observers.Interfaces;
using Zenlavio.Platform;
using Zenlavio.Game.Model;
using Zenlavio.UI;

namespace Zenlavio.Startup
{
	/// <summary>
	/// Function: 登陆服控制逻辑
	/// </summary>
	public class LoginServerController : MonoBehaviour
	{
		/// <summary>
		/// Raised last in ReqServerListComplete, after the list, last server and notice texts are
		/// already in baseConfigVO.
		/// </summary>
		public Action getedServerList;
		/// <summary>
		/// Raised after a successful choose reply, once the game-server address and resource paths
		/// are stored and this component has been destroyed.
		/// </summary>
		public Action choosedServerList;
		
		/// <summary>
		/// Set in Awake and cleared in OnDestroy; LoginView calls ChooseServer and ReqServerList
		/// through it.
		/// </summary>
		public static LoginServerController instance;
		//当前登录的用户id
		private static string _userId;
		
		//是否是因为自服掉线重新查询一次
		private bool _isConnectConfigServerForSeccionTimeout;
		//是否已经弹过公告板
		private bool _showedNoticeBoardView;
		
		/// <summary>
		/// A second controller throws instead of replacing the first, so only one set of protocol
		/// observers exists at a time.
		/// </summary>
		private void Awake()
		{
			if (instance != null)
				throw (new Exception("LoginServerController must be singleton"));
			instance = this;
		}
		
		// Use this for initialization
		private void Start()
		{
		    // Replies arrive as notifications keyed by the protocol enum member's name; OnDestroy
		    // must remove them with the same keys and handlers.
		    Facade.Instance.RegisterObserver(ProtocolEnum.PServerChooseRet.ToString(), ChooseServerComplete);
			Facade.Instance.RegisterObserver(ProtocolEnum.PServerListRet.ToString(), ReqServerListComplete);
			Facade.Instance.RegisterObserver(ProtocolEnum.PLoginRet.ToString(), LoginLoginServerComplete);
		}

		private void OnDestroy()
		{
			// Removal is skipped when the facade is already gone during teardown.
			if (Observers.Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(ProtocolEnum.PServerChooseRet.ToString(), ChooseServerComplete);
				Facade.Instance.RemoveObserver(ProtocolEnum.PServerListRet.ToString(), ReqServerListComplete);
				Facade.Instance.RemoveObserver(ProtocolEnum.PLoginRet.ToString(), LoginLoginServerComplete);
			}
			// Detaches the connect callback in case the component is destroyed while a connection
			// attempt is still pending.
			ProtocolProxy.Instance.connectedHandler -= ConnectConfigServerComplete;
			// Clearing the static lets a later controller pass the singleton check in Awake.
			instance = null;
		}
		
		/// <summary>
		/// 连接配制服，连接成功后查询登陆服列表
		/// </summary>
		public void ConnectConfigServer(string userId)
		{
			// Normal path: after a successful login the reply handler requests the server list
			// instead of re-choosing a server.
			_isConnectConfigServerForSeccionTimeout = false;
			
			_userId = userId;
			ConnectConfigServer();
			
		}
		
		/// <summary>
		/// 连接配制服，连接成功后登陆游戏
		/// </summary>
		public void ConnectConfigServerForSeccionTimeout()
		{
			// _userId is static, so an id stored by an earlier controller is still used here; with
			// no stored id there is nothing to log in with and the call does nothing.
			if(_userId == null)
				return;
			
			//设置不查询列表，直接登陆，在登陆游戏成功后切换新游戏
			_isConnectConfigServerForSeccionTimeout = true;
			ConnectConfigServer();
		}
		
		/// <summary>
		/// 连接登录服务器
		/// </summary>
		private void ConnectConfigServer()
		{
			// The waiting view is hidden again in ConnectConfigServerComplete, whether the connect
			// succeeded or not.
			Util.Alert.ShowWaitingView();
			PlatformController.instance.TalkingUmengDataEvent("Link_Login_Server");
			
			// The login-server flag and the callback are set before Connect so the connect result
			// cannot arrive unhandled.
			ProtocolProxy.Instance.IsLoginServer = true;
			ProtocolProxy.Instance.connectedHandler += ConnectConfigServerComplete;
			ProtocolProxy.Instance.Connect(GameProxy.instance.baseConfigVO.loginServerHost, GameProxy.instance.baseConfigVO.loginServerPort);
		}
		/// <summary>
		/// Detaches itself first, so a later connection through the same proxy does not re-enter
		/// this login flow; on failure the confirm button reloads the game.
		/// </summary>
		private void ConnectConfigServerComplete(bool connected)
		{
			Util.Alert.HideWaitingView();
			ProtocolProxy.Instance.connectedHandler -= ConnectConfigServerComplete;
			if (!connected)
			{
				Util.Alert.Confirm(null, Language.GetLanguageById(10040051), Game.GameController.instance.ReLoadGame);
			}
			else
			{
				PlatformController.instance.TalkingUmengDataEvent("Link_Login_Server_Success");
				LoginLoginServer();
			}
		}

		/// <summary>
		/// 登录服务器
		/// </summary>
		private void LoginLoginServer()
		{
			PlatformController.instance.TalkingUmengDataEvent("Login_Server");
			// Sends the device id, the stored user id, sdkSign narrowed to ushort, the platform
			// and graphics API names, and two empty fields. The narrowing keeps only the low 16
			// bits, so 70000 would be sent as 4464.
			PPlateformLoginReq msg = new PPlateformLoginReq(SystemInfo.deviceUniqueIdentifier, _userId, (ushort)GameProxy.instance.baseConfigVO.sdkSign, Application.platform.ToString(), SystemInfo.graphicsDeviceVersion, string.Empty, string.Empty);
            MDebug.Log("LoginLoginServer" + GameProxy.instance.baseConfigVO.sdkSign + ":" + _userId);
			ProtocolProxy.Instance.SendProtocol(msg);
		}
		/// <summary>
		/// Only result 0 continues the flow and returns true. Every other code shows a localized
		/// confirm, returns false and leaves the login-server connection open.
		/// </summary>
		private bool LoginLoginServerComplete(INotification note)
		{
			PLoginRet msg = note.Body as PLoginRet;
			switch(msg.LoginResult)
			{
				case 0:
					PlatformController.instance.TalkingUmengDataEvent("Login_Server_Result");
					// On the session-timeout path the server list is skipped and the server stored
					// by the last ChooseServer is chosen again.
					if(_isConnectConfigServerForSeccionTimeout)
						ChooseServer(GameProxy.instance.baseConfigVO.currentServerData);
					else
						ReqServerList();
					return true;
				case 1:
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000003), null);
					break;
				case 2:
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000004), null);
					break;
				case 3:
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000002), null);
					break;
				// Besides the message, the login view's selection is reset to lastServerData so
				// the player can pick again.
				case 5: //服务器维护中, 需要重新选服
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000005), null);
					LoginView loginView = UIMgr.instance.Get<LoginView>(LoginView.PrefabPath);
					loginView.CurrentServerData = GameProxy.instance.baseConfigVO.lastServerData;
					break;
				default:
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000001), null);
					break;
			}
			return false;
		}

		/// <summary>
		/// 请求游戏服务器列表
		/// </summary>
		public void ReqServerList()
		{
			PlatformController.instance.TalkingUmengDataEvent("Request_GameServerList");
			//build message and send message
			PServerListReq msg = new PServerListReq(GameProxy.instance.baseConfigVO.serverVer, GameProxy.instance.baseConfigVO.clientVerString);
			ProtocolProxy.Instance.SendProtocol(msg);
		}
		private bool ReqServerListComplete(INotification note)
		{
			PServerListRet msg = note.Body as PServerListRet;
			// Each reply overwrites the stored list completely.
			GameProxy.instance.baseConfigVO.serverDataList = msg.ServerDataList;
			PlatformController.instance.TalkingUmengDataEvent("Request_GameServerList_Success");
			MDebug.Log("server list count=" + msg.ServerDataList.Count);
            MDebug.Log("msg.LastLoginServerId=" + msg.LastLoginServerId + ",msg.Note=" + msg.Note);
			// Zero or below means no previous server. Otherwise a linear search finds the matching
			// id; if none matches, lastServerData keeps its earlier value.
			if(msg.LastLoginServerId > 0)
			{
				for (int i = 0, length = msg.ServerDataList.Count; i < length; ++i)
				{
					ServerData serverData = msg.ServerDataList[i];
					if(serverData.serverId == msg.LastLoginServerId)
					{
						GameProxy.instance.baseConfigVO.lastServerData = serverData;
						PlatformController.instance.TalkingUmengDataEvent("Choose_Recently_Server");
						break;
					}
				}
			}
			if(!string.IsNullOrEmpty(msg.Note))
			{
				//接受后台公告数据
				string[] messageData = msg.Note.Split(NOTE_SPLITER, StringSplitOptions.None);
				if(messageData.Length >= 4)
				{
					GameProxy.instance.baseConfigVO.noticeTitle1 = messageData[0];
					GameProxy.instance.baseConfigVO.noticeContent1 = messageData[1];
					GameProxy.instance.baseConfigVO.noticeTitle2 = messageData[2];
					GameProxy.instance.baseConfigVO.noticeContent2 = messageData[3];
				}
			}
			// The flag is an instance field, so the board opens at most once per controller. Only
			// the first title and content are shown. The content may come from an earlier reply,
			// because the values persist in baseConfigVO.
			if(!string.IsNullOrEmpty(GameProxy.instance.baseConfigVO.noticeContent1) && !_showedNoticeBoardView)
			{
				_showedNoticeBoardView = true;
				PlatformController.instance.TalkingUmengDataEvent("Pop_BulletinBoard");
				NoticeBoardView noticeBoardView = UIMgr.instance.Open<NoticeBoardView>(NoticeBoardView.PrefabPath);
				noticeBoardView.SetTitle(GameProxy.instance.baseConfigVO.noticeTitle1);
				noticeBoardView.SetContent(GameProxy.instance.baseConfigVO.noticeContent1);
			}
			
			if(getedServerList != null)
				getedServerList();
			return true;
		}
		
		/// <summary>
		/// 选服务器
		/// </summary>
		public void ChooseServer(ServerData serverData)
		{
			//流程3.1   log信息：ToLoginserver_Request_GameserverMessage
			PlatformController.instance.TalkingUmengDataEvent("ToLoginserver_Request_GameserverMessage");
            // currentServerData is stored before sending, so the session-timeout path can choose
            // the same server again later.
            PServerChooseReq msg = new PServerChooseReq(serverData.serverId, GameProxy.instance.baseConfigVO.serverVer);
			//选服后保存ServerData对象
			GameProxy.instance.baseConfigVO.currentServerData = serverData;

			ProtocolProxy.Instance.SendProtocol(msg);
		}
		/// <summary>
		/// Returns true for every result code; failures are handled inside the switch.
		/// </summary>
		private bool ChooseServerComplete(INotification note)
		{
            MDebug.Log("ChooseServerComplete");
			PServerChooseRet msg = note.Body as PServerChooseRet;
			//流程4.1  log信息：GetLoginserver_Return_GameserverMessage
			PlatformController.instance.TalkingUmengDataEvent("GetLoginserver_Return_GameserverMessage");
			
			switch(msg.Result)
			{
				case 0://成功,1.清除界面 2.连接游戏服务器
					//断开登录服连接
					ProtocolProxy.Instance.connectedHandler -= ConnectConfigServerComplete;
					ProtocolProxy.Instance.DisConnect(true);
					PlatformController.instance.TalkingUmengDataEvent("Break_Login_Server");
					
					GameProxy.instance.baseConfigVO.gameServerHost = msg.Host;
					GameProxy.instance.baseConfigVO.gameServerPort = msg.Port;
					GameProxy.instance.baseConfigVO.accountId = (int)msg.AccountId;
					// For example, ResBasePath "res/" and ResVer "s12" give the base path
					// "res/s12/". Because "s12" starts with s in any case, the dynamic suffix
					// becomes ".s12"; other versions leave the suffix unchanged.
					GameBase.ResMgr.ResMgr.instance.basePath = string.Format("{0}{1}/", msg.ResBasePath, msg.ResVer);
					GameProxy.instance.baseConfigVO.resVer = msg.ResVer;
					if(msg.ResVer.ToLower().StartsWith("s"))
					{
						GameBase.ResMgr.ResUtil.dynamicSuffix = "." + msg.ResVer;
					}
					// instance is this component, so OnDestroy runs here, removing the observers
					// and clearing instance before choosedServerList is raised.
					DestroyImmediate(instance);
					if(choosedServerList != null)
						choosedServerList();
					break;
				// Codes 1, 4 and the default re-request the server list after the message; codes
				// 2, 3 and 5 do not.
				case 1://服务器维护中, 需要重新查询服务器列表信息
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000010), null);
					ReqServerList();
					break;
				case 2://客户端版本过低, 弹出提示, 客户端打开下载路径后关闭游戏
					// The confirm callback opens the download path from the reply and then quits
					// the application.
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000011), ()=>
					{
						Application.OpenURL(msg.ClientDownLoadPath);
						MDebug.Log("版本不符合，新版本下载地址：" + msg.ClientDownLoadPath);
						Application.Quit();
					});
					break;
				case 3://请求配置服务器IP地址错误
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000012), null);
					break;
				case 4://找不到游戏服务器
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000002), null);
					ReqServerList(); //最好重新请求服务器列表
					break;
				case 5:  //游戏服务器维护
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000005), null);
					LoginView loginView = UIMgr.instance.Get<LoginView>(LoginView.PrefabPath);
					loginView.CurrentServerData = GameProxy.instance.baseConfigVO.lastServerData;
					break;
				default:
					Util.Alert.Confirm(string.Empty, Language.GetLanguageById(10000001), null);
					ReqServerList();
					break;
			}
			return true;
		}

		
		/// <summary>
		/// Separator between the four notice fields in PServerListRet.Note.
		/// </summary>
		private static string[] NOTE_SPLITER = new string[]{"^|^"};
	}
}
