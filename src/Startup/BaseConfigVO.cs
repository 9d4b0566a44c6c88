/*
 * Holds the client's startup configuration: SDK and payment signs, version, language flag, login
 * and game server addresses, notices and the server list, which Startup and the startup views
 * read. InitSdkMsg writes the SDK values both into the instance fields and into static copies
 * shared by every instance, and marks them as set. It then fetches the login server address from
 * SdkChannelData and initializes precompiled language text. InitSdkMsgTry lets an instance created
 * later replay those static copies, so SDK data that arrived earlier is not lost. sdkSignGuid
 * derives a string key from the two sign fields.
 */
namespace Zenlavio.Startup
{
    using System.Collections.Generic;
    using UnityEngine;
	using GameBase;
	using System;

    /// <summary>
    /// 基础配置信息VO.
    /// </summary>
    [System.Serializable]
    public class BaseConfigVO
    {
		///如果client初始化比 GameProxy构造函数快,会导致InitSdkMsg在GameProxy构造函数之前调用,所以存一个静态变量, GameProxy构造函数再赋值
		private static int _sdkSign;
        /// <summary>
        /// Static copies written alongside the instance fields by InitSdkMsg; they are shared by
        /// all instances and outlive any single one.
        /// </summary>
        private static int _paySign;
		private static int _sdkSignSub;
		private static string _clientVerString;
		/// <summary>
		/// Set only by InitSdkMsg; while it is false, InitSdkMsgTry does nothing.
		/// </summary>
		private static bool _initedSdkMsg;
		private static string _i18nFlag;

        /// <summary>
        /// i18n Flag.
        /// </summary>
        public string i18nFlag;

        /// <summary>
        /// 平台的标识.
        /// </summary>
        public int sdkSign;

        /// <summary>
        /// 服标识补充标识.
        /// </summary>
        public int sdkSignSub;

        /// <summary>
        /// 支付平台标识.
        /// </summary>
        public int paysign;

        /// <summary>
        /// 认证服IP.
        /// </summary>
        public string loginServerHost;

        /// <summary>
        /// 认证服端口.
        /// </summary>
        public int loginServerPort;

        /// <summary>
        /// 账号服务器IP.
        /// </summary>
        public string gameServerHost;

        /// <summary>
        /// 账号服务器端口.
        /// </summary>
        public int gameServerPort;

        /// <summary>
        /// 客户端版本号字符串.
        /// </summary>
        public string clientVerString;

        /// <summary>
        /// 客户端版本号整数.
        /// </summary>
        public int clientVerInt;

        /// <summary>
        /// 资源版本.
        /// </summary>
        public string resVer = string.Empty;

        //精简客户端的Account用来区分不同玩家
        [UnityEngine.SerializeField]
        public int accountId;

        /// <summary>
        /// 服务器版本.
        /// </summary>
        public string serverVer;

        /// <summary>
        /// 公告标题.
        /// </summary>
        public string noticeTitle1 = string.Empty;

        /// <summary>
        /// 公告内容.
        /// </summary>
        public string noticeContent1 = string.Empty;

        /// <summary>
        /// 公告标题.
        /// </summary>
        public string noticeTitle2 = string.Empty;

        /// <summary>
        /// 公告内容.
        /// </summary>
        public string noticeContent2 = string.Empty;

        /// <summary>
        /// 服务器列表.
        /// </summary>
        public List<ServerData> serverDataList;
        
        /// <summary>
        /// 最后登陆服务器数据.
        /// </summary>
        public ServerData lastServerData;
		
        /// <summary>
        /// 当前服务器数据.
        /// </summary>
        public ServerData currentServerData;


        /// <summary>
        /// 构造函数.
        /// </summary>
        public BaseConfigVO()
        {
        }

		/// <summary>
		/// 设置sdk信息.
		/// </summary>
		public void InitSdkMsg(int msdkSign, int msdkSignSub, int mpaySign, string mclientVerString, string i18nFlag)
		{
			// The start log shows the stored static sub sign and language flag, which at this
			// point still hold their values from before this call.
			GameBase.MDebug.Log("InitSdkMsg START msdkSign:" + msdkSign + 
			                    "mpaySign:" + mpaySign + 
			                    "mclientVerString:" + mclientVerString +
			                    "_sdkSignSub:" + _sdkSignSub + "_i18nFlag" + _i18nFlag);

			// Each chained assignment sets the static copy and the instance field to the same
			// value, so both match after the call.
			sdkSign = _sdkSign = msdkSign;
			sdkSignSub = _sdkSignSub = msdkSignSub;
			paysign = _paySign = mpaySign;
			clientVerString = _clientVerString = mclientVerString;
			this.i18nFlag = _i18nFlag = i18nFlag;

			GameBase.MDebug.Log("InitSdkMsg END sdkSign:" + sdkSign +
			                    "paysign:" + paysign +
			                    "clientVerString:" + clientVerString +
			                    "sdkSignSub:" + sdkSignSub + "_i18nFlag" + _i18nFlag);
			// Set only after every value is stored, so InitSdkMsgTry always replays a complete
			// set.
			_initedSdkMsg = true;

			// The login server host and port come from the SDK channel config, not from the
			// arguments, and are fetched again on every call, including replays from
			// InitSdkMsgTry.
			loginServerHost = Zenlavio.Platform.SdkChannelData.GetSdkChannelData().loginServerHost;
			loginServerPort = Zenlavio.Platform.SdkChannelData.GetSdkChannelData().loginServerPort;

			// Language text is initialized with the i18nFlag parameter, which shadows the field of
			// the same name here.
			GameBase.Language.Language.instance.InitPreCompileLanguage(i18nFlag);
		}

		/// <summary>
		/// 若已保存过sdk信息, 则设置一次.
		/// </summary>
		public void InitSdkMsgTry()
		{
			GameBase.MDebug.Log("BaseConfigVO构造 _initedSdkMsg:" + _initedSdkMsg);
			
			// Without a prior InitSdkMsg call, the instance keeps its defaults and nothing else
			// happens.
			if (_initedSdkMsg)
			{
				// Passing the static values back into InitSdkMsg reassigns them to themselves and
				// copies them into this instance.
				InitSdkMsg(_sdkSign, _sdkSignSub, _paySign, _clientVerString, _i18nFlag);
			}
        }



        /// <summary>
        /// 获取SDK标识.
        /// </summary>
        public string sdkSignGuid
        {
            get
            {
                // Example: sdkSign 12 and sdkSignSub 3 give "12_3", and the suffix below then
                // makes "12_3_android".
                string strId = sdkSign + "_" + sdkSignSub;

                // The suffix is appended unconditionally, whatever platform the client runs on.
                strId += "_android";
                return strId;
            }
        }


    }
}
