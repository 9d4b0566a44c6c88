/*
 * Provides a username-only login panel that sends JSON messages, built with MiniJSON, to
 * PlatformController.DeviceCallUnity. On Awake it sends an sdk_sign message carrying the SDK
 * signs, version and language flag from GameProxy's baseConfigVO, flagged
 * from_unity_call_for_test, and hides the gm name input. On confirm it sends a login_succ message
 * with the typed username as user_id and then closes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.Startup
{
	/// <summary>
	/// 第三方登陆页面.
	/// </summary>
    public class ThirdPartLoginView : MonoBehaviour
    {
		/// <summary>
		/// Select server view prefab path.
		/// </summary>
        public static string PrefabPath = "ui/startup/third_part_login_view";

		public UIInput usernameInput;

		public UIInput passwordInput;

		public UIInput gmnameInput;
		
		public UIInput pwdInput;

		public UIButton confirmBtn;


        void Awake()
        {
            Dictionary<string,object> dict = new Dictionary<string, object>();
            dict.Add("function","sdk_sign");
			dict.Add("sdk_sign", GameProxy.instance.baseConfigVO.sdkSign);
			dict.Add("sdk_sign_sub", GameProxy.instance.baseConfigVO.sdkSignSub);
			dict.Add("pay_sign", GameProxy.instance.baseConfigVO.paysign);
			dict.Add("version", GameProxy.instance.baseConfigVO.clientVerString);
			dict.Add("i18n", GameProxy.instance.baseConfigVO.i18nFlag);
            dict.Add("from_unity_call_for_test", true);
            string json = MiniJSON.Json.Serialize(dict);
            Zenlavio.Platform.PlatformController.instance.DeviceCallUnity(json);

            // The gm name input is hidden before the first frame and is not read anywhere in this
            // view.
            gmnameInput.gameObject.SetActive(false);
        }

        /// <summary>
        /// Start Unity CallBack.
        /// </summary>
        void Start()
        {
			Zenlavio.Helper.KeyboardMover.Do(this.gameObject);

			// Only the username and pwd inputs get placeholders; passwordInput is left untouched.
			usernameInput.defaultText = "username";
			pwdInput.defaultText = "password";
			confirmBtn.GetComponentInChildren<UILabel>().text = "Login";
        }

        /// <summary>
        /// Event Handler:确认登陆.
        /// </summary>
        public void ClickConfirm()
        {
			string username = usernameInput.value;

			// An empty or null username stops here with an error message and leaves the panel
			// open.
			if (string.IsNullOrEmpty(username))
			{
				Zenlavio.Util.Alert.FlyWordErr("please input your username first!");
				return;
			}

			usernameInput.SaveValue();

			Dictionary<string,object> dict = new Dictionary<string, object>();
			dict.Add("function","login_succ");
			// Only the username is sent; no password value is read or included.
			dict.Add("user_id",username);
			string json = MiniJSON.Json.Serialize(dict);
			Zenlavio.Platform.PlatformController.instance.DeviceCallUnity(json);
			
			Zenlavio.UI.UIMgr.instance.Close(PrefabPath);
        }
		
    }
}
