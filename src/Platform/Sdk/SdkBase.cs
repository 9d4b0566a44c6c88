using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Hero.Model;
using Zenlavio.MainUI;
using Zenlavio.NewHand.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Startup;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

using MTemp = GameBase.MDebug;
using Language = GameBase.Language;

using Zenlavio.Battle.View;
using Zenlavio.Battle.Model;

namespace Zenlavio.Platform.Sdk
{
    public sealed class SdkBase: MonoBehaviour
    {
        public static SdkBase instance = null;
        public System.Action<string> yingYongBaoIconAction;
        private string _ying_Yong_Bao_Diamond = string.Empty;
        public string Ying_Yong_Bao_Diamond
        {
            get
            {
                return this._ying_Yong_Bao_Diamond;
            }
            set
            {
                this._ying_Yong_Bao_Diamond = value;
                if (this.yingYongBaoIconAction != null)
                {
                    this.yingYongBaoIconAction(this._ying_Yong_Bao_Diamond);
                }
            }
        }
        
        //记录userid
        private static string userid = string.Empty;

        private AndroidJavaClass _sdkJavaClass = null;
        private byte _clickEscapNum = 0;
        private bool _loginSucced = false;
        private static bool _isAndroidSwitchAccount = false;
        public AndroidJavaClass SdkJavaClass
        {
            get { return _sdkJavaClass; }
        }
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("SdkBase must be singleton");
            }
            instance = this;
            try
            {
                _sdkJavaClass = new AndroidJavaClass("com.tellevo.zenlavio.SdkJava");
            }
            catch (System.Exception e)
            {
                MTemp.LogWarning("MErr:" + e.ToString());
            }
        }
        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
#if UNITY_ANDROID
                int callExitResult = this.CallExit();
                if (callExitResult == 0)
                {
                    if (GameProxy.instance.baseConfigVO.sdkSign == 1000)
                    {
                        this.ProcessEscapeB();
                    }
                    else
                    {
                        this.ProcessEscapeA();
                    }
                }
#endif
            }
        }

        private void ProcessEscapeA()
        {
            this.CancelInvoke("ResetClickEscapNum");
            this.Invoke("ResetClickEscapNum", 2.1f);
            this._clickEscapNum++;
            if (this._clickEscapNum == 1)
            {
                Alert.FlyWordErr(Language.Language.GetLanguageById(10040150));
            }
            else
            {
                this.ResetClickEscapNum();
                this.ExitGame(null);
            }
        }
        private void ResetClickEscapNum()
        {
            this._clickEscapNum = 0;
        }

        //ExitGame//退出游戏
        private void ProcessEscapeB()
        {
            if (UIMgr.instance.Get("ui/alert/select_view") != null)
            {
                return;
            }
            if (NewHandProxy.instance.InNewHand || NewHandProxy.instance.CurrentFunctionOpenName != string.Empty)
            {
                Alert.ConfirmWithClose(null, Language.Language.GetLanguageById(10040151), this.ConfirmEscape, null);
                return;
            }
            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            if (battleView != null)
            {
                battleView.ClickExitBattle();
                return;
            }
            if (UIMgr.instance.CloseTopPanel())
            {
                return;
            }
            if (UIMgr.instance.IsOpening(MainUIView.PrefabPath))
            {
                Alert.ConfirmWithClose(null, Language.Language.GetLanguageById(10040150), this.ConfirmEscape, null);
            }
        }

        private void ConfirmEscape()
        {
            this.ExitGame(null);
        }

        /// <summary>
        /// 登录
        /// </summary>
        public void Login()
        {
            MTemp.Log("Login=" + userid);
            if (userid != string.Empty)
            {
                Dictionary<string, object> dict = new Dictionary<string, object> { { "user_id", userid } };
                LoginSucc(dict);
                return;
            }
            if (GameProxy.instance.baseConfigVO.sdkSign == 1 || GameProxy.instance.baseConfigVO.sdkSign == 1001 || GameProxy.instance.baseConfigVO.sdkSign == 1002)
            {
                UIMgr.instance.Open<ThirdPartLoginView>(ThirdPartLoginView.PrefabPath);
                return;
            }
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                if (_isAndroidSwitchAccount == false)
                {
                    this._sdkJavaClass.CallStatic("login");
                }
                else
                {
                    this._sdkJavaClass.CallStatic("swtichAccount");
                }
                _isAndroidSwitchAccount = false;
            }
            else
            {
                UIMgr.instance.Open<ThirdPartLoginView>(ThirdPartLoginView.PrefabPath);
            }
#else
			UIMgr.instance.Open<ThirdPartLoginView>(ThirdPartLoginView.PrefabPath);
#endif
			PlatformController.instance.TalkingUmengDataEvent("Third_Part_LoginView");
		}

        public void SwitchAccount()
        {
            MTemp.Log("SwitchAccount");
            userid = string.Empty;
            _isAndroidSwitchAccount = true;
            base.StopCoroutine("ReLoadGameCoroutine");
            base.StartCoroutine("ReLoadGameCoroutine");
        }


        public void CallSdkByFunctionName(string functionName)
        {
            Dictionary<string, object> dict = new Dictionary<string, object> { { "function", functionName } };
            this.CommonUnityCallSdk("Default", functionName, MiniJSON.Json.Serialize(dict));
        }

        public void CallSdkCardRecharge(string type)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("function", "soha_pay");
            dict.Add("type", type);
        }

        /// <summary>
        /// 角色升级通知支付SDK
        /// </summary>
        /// <param name="level"></param>
        public void CallSdkLevelUp(uint level)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("function", "level_up");
            dict.Add("rolelevel", level);
            this.CommonUnityCallSdk("Default", "level_up", string.Format("RoleLevel={0}", level));
        }

        /// <summary>
        /// 通知支付SDK，充值完成
        /// </summary>
        /// <param name="addgold">充值金额</param>
        public void CallSdkRechargeComplete(uint addgold)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("function", "recharge_complete");
            dict.Add("addgold", addgold);
            this.CommonUnityCallSdk("Default", "recharge_complete", string.Format("Price={0}", addgold));
        }

        /// <summary>
        /// 通知支付SDK，登陆成功
        /// </summary>
        public void ReportLoginSuccess()
        {
            MTemp.Log("ReportLoginSuccess");
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("function", "report_login_success");
            dict.Add("serverid", GameProxy.instance.baseConfigVO.currentServerData.serverId);
            dict.Add("servername", GameProxy.instance.baseConfigVO.currentServerData.serverName);
            dict.Add("roleid", GameProxy.instance.PlayerInfo.charId);
            dict.Add("rolename", GameProxy.instance.PlayerInfo.playerName);
            dict.Add("rolelevel", GameProxy.instance.GetBaseRes(EBaseResType.Level));
            dict.Add("power", GameProxy.instance.PlayerInfo.PlayerEffect);
            dict.Add("diamond_balance", GameProxy.instance.GetBaseRes(EBaseResType.Diamond));
        }

        private IEnumerator ReLoadGameCoroutine()
        {
            Alert.ShowWaitingView(Language.Language.GetLanguageById(10040160));
            if (GameProxy.instance.baseConfigVO.sdkSign == 1023 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1067 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1078 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1084 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1086
                )
            {
                yield return new WaitForSeconds(2f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            GameController.instance.ReLoadGame();
            yield break;
        }

        /// <summary>
        /// 更多游戏
        /// </summary>
        public void MoreGame()
        {
            this.CommonUnityCallSdk("Default", "CtMore", string.Empty);
        }

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="id">商品id</param>
        public void Recharge(uint id)
        {
            HeroInfo _HeroInfo = HeroProxy.instance.GetHero(GameUtil.GetMainHeroId());
            PlayerExpData _PlayerExpData = PlayerExpData.GetPlayerExpData(GameProxy.instance.GetBaseRes(EBaseResType.Level));
            RechargeShopGoodsInfo data = RechargeShopProxy.instance.GetRechargeShopGoodsInfo(id);
            int _Moneyval = (int)((float)data.basePrice.count / 100f);
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("function", "recharge");
            dict.Add("money_value", _Moneyval);
            dict.Add("float_price", ((float)data.basePrice.count * 0.01f).ToString("f2"));
            dict.Add("money_desc", string.Empty);
            dict.Add("name", Language.Language.GetLanguageById(data.goodsNameWordsId));
            dict.Add("iosgoodsid", data.productStringID);
            dict.Add("androidgoodsid", data.productStringID);
            dict.Add("product_id", data.productStringID);
            dict.Add("currency", data.currency);
            dict.Add("dbid", data.shopId.ToString());
            dict.Add("roleid", GameProxy.instance.PlayerInfo.charId);
            dict.Add("rolename", GameProxy.instance.PlayerInfo.playerName);
            dict.Add("rolelevel", GameProxy.instance.GetBaseRes(EBaseResType.Level));
            dict.Add("roleexp", _PlayerExpData.playerExpSum + _HeroInfo.exp);
            dict.Add("serverid", GameProxy.instance.baseConfigVO.currentServerData.serverId);
            dict.Add("servername", GameProxy.instance.baseConfigVO.currentServerData.serverName);
            dict.Add("diamond_balance", GameProxy.instance.GetBaseRes(EBaseResType.Diamond));
            dict.Add("vip_level", GameProxy.instance.GetBaseRes(EBaseResType.VipLevel));
            dict.Add("show_app_store_pay", !GameProxy.instance.ShowAppStorePay ? "0" : "1");
            
            string guildName = string.Empty;
            if (GuildProxy.instance.MyGuildInfo != null)
            {
                guildName = GuildProxy.instance.MyGuildInfo.name;
            }
            dict.Add("guild_name", guildName);

            dict.Add("tou_chuan_msg", string.Format("{0}-{1}-{2}-{3}-1", GameProxy.instance.baseConfigVO.sdkSign, GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId, data.shopId));
            if (GameProxy.instance.baseConfigVO.sdkSign == 1023 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1067 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1078 ||
                GameProxy.instance.baseConfigVO.sdkSign == 1086
                )
            {
                PlatformController.instance.SaveXinDongChargeMsg((_Moneyval * 100).ToString(), data.currency, data.shopId.ToString());
            }
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                string _szJson = this._sdkJavaClass.CallStatic<string>("pay", new object[]
				{
					MiniJSON.Json.Serialize(dict)
				});
            }
#endif
            if (GameData.GetGameData().needChargeDisable(GameProxy.instance.baseConfigVO.sdkSign))
            {
                MaskView _MaskView = Alert.ShowMaskView();
                DelayDoSomething.Begin(GameData.GetGameData().chargeDisableTime, _MaskView.gameObject, SetCanCharge);
            }
        }

        public void ShowBlackMask()
        {
            if (!PlatformController.instance.CanXinDongCharge)
            {
                return;
            }
            PlatformController.instance.CanXinDongCharge = false;
        }
        private void SetCanCharge(object obj)
        {
            Alert.HideMaskView();
        }
        /// <summary>
        /// 是否开启正体繁體
        /// </summary>
        public string UnityCallTraditional()
        {
            if (GameProxy.instance.baseConfigVO.sdkSign == 1073)
            {
                return "1";
            }
            string result = string.Empty;
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                result = this._sdkJavaClass.CallStatic<string>("getRemoteCfg", new object[]
				{
					"ShopIsMycard"
				});
            }
#endif
            return result;
        }
        public void TraditionalCallSdk(string module, string action, string paramsValue)
        {
            SdkBase.instance.CommonUnityCallSdk(module, action, paramsValue);
        }
        /// <summary>
        /// 调用SDK
        /// </summary>
        /// <param name="module">模块名</param>
        /// <param name="action">动作名</param>
        /// <param name="paramsValue">参数字符串(内容格式为【键|键对应的参数值】)</param>
        /// <returns>
        /// 调用反映
        /// </returns>
        public string CommonUnityCallSdk(string module, string action, string paramsValue)
        {

#if UNITY_ANDROID
            string result = null;
            if (this._sdkJavaClass != null)
            {
                result = this._sdkJavaClass.CallStatic<string>("platformCall", new object[]
				{
					module,
					action,
					paramsValue
				});
            }
#else
			string result = null;
#endif
            return result;
        }

        public int CallExit()
        {
            int result = 0;
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                result = this._sdkJavaClass.CallStatic<int>("callExit");
            }
#endif
            return result;
        }

        public void ShowUserCenter()
        {
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                this._sdkJavaClass.CallStatic("showUserCenter");
            }
#endif
        }

        public void ShowCustomerService()
        {
#if UNITY_ANDROID
            if (this._sdkJavaClass != null)
            {
                this._sdkJavaClass.CallStatic("showCustomerService");
            }
#endif
        }

        public bool LoginSucced
        {
            get { return this._loginSucced; }
        }

        public void LoginSucc(Dictionary<string, object> dict)
        {
            _loginSucced = true;
            PlatformController.instance.TalkingUmengDataEvent("Third_LoginView_Success");
            userid = dict["user_id"].ToString();
            MTemp.Log("LoginSucc=" + userid);
            LoginServerController.instance.ConnectConfigServer(dict["user_id"].ToString());
        }

        public void LogoutSucc(Dictionary<string, object> dict)
        {
            MTemp.Log("LogoutSucc");
            userid = string.Empty;
            base.StopCoroutine("ReLoadGameCoroutine");
            base.StartCoroutine("ReLoadGameCoroutine");
        }

        /// <summary>
        /// SDK退出游戏
        /// </summary>
        /// <param name="dict"></param>
        public void ExitGame(Dictionary<string, object> dict)
        {
            SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", "EventId=EVENT_NAME_GAME_QUIT");
            SdkBase.instance.CommonUnityCallSdk("Default", "ReportRegister", string.Format("RoleId={0}|Coin={1}|RoleLv={2}|ServerId={3}|UserName={4}|ServerName={5}|RolePropertyName={6}",
                GameProxy.instance.PlayerInfo == null ? 0 : GameProxy.instance.PlayerInfo.charId,
                GameProxy.instance.GetBaseRes(EBaseResType.Diamond),
                GameProxy.instance.GetBaseRes(EBaseResType.Level),
                GameProxy.instance.baseConfigVO.currentServerData == null ? (ushort)0 : GameProxy.instance.baseConfigVO.currentServerData.serverId,
                GameProxy.instance.PlayerInfo == null ? string.Empty : GameProxy.instance.PlayerInfo.playerName,
                GameProxy.instance.baseConfigVO.currentServerData == null ? string.Empty : GameProxy.instance.baseConfigVO.currentServerData.serverName,
                ECountry.WeiLai.ToString()
                ));

            UnityEngine.Application.Quit();
        }

        public void CommonSDKCallUnity(Dictionary<string, object> dict)
        {
			string action = dict["action"].ToString();
			if (action == "TencentBalance")
			{
				string paramsText = dict["params"].ToString();
				string sdkResult = paramsText.Substring(paramsText.LastIndexOf('=') + 1);
				Debug.Log(sdkResult);
				this.Ying_Yong_Bao_Diamond = sdkResult;
			}
        }

        public void SetSdkSign(Dictionary<string, object> dict)
        {
            MTemp.Log("PLATFORM CALL SetSdkSign");
            object sdkSignSub;
            int _SdkSignSub = 0;
            if (dict.TryGetValue("sdk_sign_sub", out sdkSignSub))
            {
                int.TryParse(sdkSignSub.ToString(), out _SdkSignSub);
            }
            object i18nFlag;
            if (dict.TryGetValue("i18n", out i18nFlag))
            {

            }
            else
            {
                i18nFlag = GameProxy.instance.baseConfigVO.i18nFlag;
            }
            GameProxy.instance.baseConfigVO.InitSdkMsg(int.Parse(dict["sdk_sign"].ToString()), _SdkSignSub, int.Parse(dict["pay_sign"].ToString()), (string)dict["version"], i18nFlag.ToString());
            GameProxy.instance.UpdateGameVersion();
        }


    }
}
