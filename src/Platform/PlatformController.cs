/*
 * Connects Unity and the native layer. On Android it holds the current activity and calls it with
 * JSON strings built by MiniJSON, and native code calls back into DeviceCallUnity with JSON whose
 * "function" field selects the action. Around that link it saves data, schedules notifications,
 * plays videos and shares the game. It also sends analytics events only in a run that finds no
 * saved marker. Purchase receipts are queued, turned into an order id by one HTTP request and then
 * reported by a second, with charging blocked through CanXinDongCharge meanwhile. A splash logo is
 * read from a local cache or downloaded into it.
 */
using UnityEngine;
using System;
using System.IO;
using Zenlavio.Util;
using Zenlavio.UI.Component;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.ResMgr;
using GameBase.Language;
using GameBase;
using Zenlavio.UI;
using Zenlavio.Platform.view;
using Zenlavio.Platform.TalkingData;
using GameBase.Protocol;
using Zenlavio.Platform.Sdk;
using System.Collections;
using System.Xml.Serialization;
using ZXing.Common;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Platform
{
    public class PlatformController: MonoBehaviour
    {
        /// <summary>
        /// Text for the pending share; ShareGameCoroutine fills an empty one from config and clears
        /// it after sending.
        /// </summary>
        private string _currentShareMsg = string.Empty;
        /// <summary>
        /// Set in Awake; a second instance throws there.
        /// </summary>
        public static PlatformController instance;
        /// <summary>
        /// Taken from UnityPlayer.currentActivity in Awake; SaveData, GetData,
        /// GetTouchScreenKeyboardArea and PlayVideo all call it directly.
        /// </summary>
        private AndroidJavaObject _mainActivityObject;
        private Platform _currentESharePlatform;
        private Social.ShareDelegate _currentShareDelegate;
        public string apkSignature;
        /// <summary>
        /// Key under which TalkingUmengDataEvent stores the time of its first check through
        /// SaveData; once present, later runs send no events.
        /// </summary>
        const string _talkingUmengDataEventKey = "_talkingUmengDataEventKey_zenlavio";
        /// <summary>
        /// These prefixes are joined with baseConfigVO.sdkSign to form PlayerPrefs keys, so each
        /// sdkSign keeps its own pending purchase data.
        /// </summary>
        const string XIN_DONG_RECHARGE_PRICE = "XIN_DONG_RECHARGE_PRICE";
        const string XIN_DONG_RECHARGE_CURRENCY = "XIN_DONG_RECHARGE_CURRENCY";
        const string XIN_DONG_RECHARGE_GOODSID = "XIN_DONG_RECHARGE_GOODSID";
        /// <summary>
        /// _orderID through _receipt hold the state of the receipt GenerateXinDongOrder is
        /// currently processing.
        /// </summary>
        private string _orderID = string.Empty;
        private string _price = string.Empty;
        private string _desc = string.Empty;
        private string _userId = string.Empty;
        private string _sign = string.Empty;
        private string _currency = string.Empty;
        private string _receipt = string.Empty;
        /// <summary>
        /// Backing field of CanXinDongCharge; true means no receipt is being processed.
        /// </summary>
        private bool _canXinDongCharge = true;
        /// <summary>
        /// Receipts waiting for GenerateXinDongOrder, handled in arrival order.
        /// </summary>
        Queue<string> _receiptdataQueue = new Queue<string>();
        /// <summary>
        /// The logo URL and the cache file name derived from it are shared between VstarLoadLogo
        /// and its download coroutine.
        /// </summary>
        string _vstarLogoUrl;
        string _vstarLogoUrlMd5;


        /// <summary>
        /// Native function linked into the iOS player through the __Internal library; reached only
        /// through UnityCallIOS.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        public static extern string PlatformUnityCallIOS(string functionName);

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("PlatformController must be singleton");
            }
            instance = this;
            // The using block disposes the UnityPlayer class handle; the activity object read from
            // it stays in the field.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
               _mainActivityObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        void OnDestroy()
        {
            TalkingDataGA.OnEnd();
        }
        
        private void InitUmeng()
        {
            // Called only from the sdk_sign callback, right after SdkBase.SetSdkSign; the app key
            // is trimmed of surrounding whitespace.
            TalkingDataGA.OnStart(SdkChannelData.GetSdkChannelData().talkingDataAppKey.Trim(), GameProxy.instance.baseConfigVO.sdkSignGuid);
        }

        public void SaveData(string key, string value)
        {
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            jsonDic.Add("key", key);
            jsonDic.Add("value", value);
            jsonDic.Add("function", "save_data");
            // Sent as a JSON object with key, value and function "save_data"; the activity's
            // unitySaveData does the storing.
            string jsonStr = MiniJSON.Json.Serialize(jsonDic);

            _mainActivityObject.Call("unitySaveData", jsonStr); 
        }

        public string GetData(string key)
        {
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            jsonDic.Add("key", key);
            jsonDic.Add("function", "get_data");
            string jsonStr = MiniJSON.Json.Serialize(jsonDic);

            
            // Returns whatever string the activity gives back for the key; TalkingUmengDataEvent
            // treats null or empty as no saved value.
            return _mainActivityObject.Call<string>("unityGetData", jsonStr);
        }

        public Rect GetTouchScreenKeyboardArea()
        {
            // The activity answers with JSON holding x, y, width and height of the visible frame;
            // a missing field makes the dictionary lookup throw, and non-numeric text makes
            // float.Parse throw.
            string resStr = _mainActivityObject.Call<string>("unityGetWindowVisibleDisplayFrame");
            Dictionary<string, object> dict = MiniJSON.Json.Deserialize(resStr) as Dictionary<string, object>;
            Rect r = new Rect(float.Parse(dict["x"].ToString()), float.Parse(dict["y"].ToString()), float.Parse(dict["width"].ToString()), float.Parse(dict["height"].ToString()));
                

            // A visible frame as tall as the screen yields an all-zero rect.
            if (r.width == r.width && r.height == Screen.height)
            {
                return new Rect(0,0,0,0);
            }
            // Otherwise the keyboard area is the strip below the visible frame: a frame at y 0
            // with height 1200 on a 1920-high screen gives a full-width rect at y 1200 that is 720
            // high.
            return new Rect(r.x, r.y + r.height, Screen.width, Screen.height - r.height);
        }

        public void ClearAllNote()
        {
            // Native calls through SdkJavaClass are skipped when the SDK class is missing.
            if (SdkBase.instance.SdkJavaClass != null)
            {
                SdkBase.instance.SdkJavaClass.CallStatic("clearNotification");
            }
        }

        public void SaveNote(int id,int delaySecond,int intervalSecond, string title,string content)
        {
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            jsonDic.Add("id", id);
            jsonDic.Add("delay_second", delaySecond);
            jsonDic.Add("interval_second", intervalSecond);
            jsonDic.Add("title", title);
            jsonDic.Add("content", content);
            // The payload uses the snake_case keys read by the native saveNote; the log line below
            // is written even when the SDK class is missing and nothing was scheduled.
            string jsonStr = MiniJSON.Json.Serialize(jsonDic);
            if (SdkBase.instance.SdkJavaClass != null)
            {
                SdkBase.instance.SdkJavaClass.CallStatic("saveNote", jsonStr);
            }
            MDebug.Log(string.Format("UnitySaveNote:[id:{0},delaySecond:{1},title:{2},content:{3},intervalSecond:{4}]", id, delaySecond, title, content, intervalSecond));
        }

        public void ShareGame(string msg,Social.ShareDelegate shareDelegate)
        {
            // This overload only opens the share view and hands it the message and callback; the
            // overload taking a Platform does the sending.
            ShareView view = UIMgr.instance.Open<ShareView>("ui/platform/share_view");
            view.shareMsg = msg;
            view.shareDelegate = shareDelegate;
        }

        public void ShareGame(Platform eSharePlatform, string shareMsg, Social.ShareDelegate shareDelegate)
        {
            _currentESharePlatform = eSharePlatform;
            _currentShareMsg = shareMsg;
            _currentShareDelegate = shareDelegate;
            // Starting by name is what lets StopCoroutine by name work. Any share still waiting
            // for end of frame is dropped, so only the latest request is sent.
            StopCoroutine("ShareGameCoroutine");
            StartCoroutine("ShareGameCoroutine");
        }

        IEnumerator ShareGameCoroutine()
        {
            yield return new WaitForEndOfFrame();
            if (string.IsNullOrEmpty(_currentShareMsg))
            {
                uint[] shareWordsIdArr = GameData.GetGameData().shareWordsIdArr;
                int len = shareWordsIdArr.Length;
                if (len > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so the index
                    // always lies in 0 to len-1.
                    int random = UnityEngine.Random.Range(0, len);
                    uint wordsId = shareWordsIdArr[random];
                    _currentShareMsg = Language.GetLanguageById(wordsId);
                }
                else
                {
                    _currentShareMsg = string.Empty;
                }
                
            }
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            // The platform is sent as its integer; the share_complete callback turns it back with
            // int.Parse.
            jsonDic.Add("platform", (int)_currentESharePlatform);
            jsonDic.Add("title", Language.GetLanguageById(GameData.GetGameData().shareTitleWordsId));
            jsonDic.Add("msg", _currentShareMsg);
            jsonDic.Add("share_url", SdkChannelData.GetSdkChannelData().shareURL);

            string jsonStr = MiniJSON.Json.Serialize(jsonDic);

            if (SdkBase.instance.SdkJavaClass != null)
            {
                SdkBase.instance.SdkJavaClass.CallStatic("shareGame", jsonStr);
            }
            MDebug.Log(string.Format("UnityShareGame:[eSharePlatform:{0},words:{1},imgPath:{2}]", _currentESharePlatform, _currentShareMsg, string.Empty));
            // Cleared so the next share without a message draws a new random text.
            _currentShareMsg = string.Empty;
        }
        public void ShareGameSucc(string msg)
        {
            Alert.FlyWordErr(Language.GetLanguageById(10040301));
        }

        private void ShareGameFail(string msg)
        {
            // The native error message is passed to the language entry as a format argument.
            Alert.FlyWordErr(Language.GetLanguageById(10040302, msg));
        }

        public static void UnityCallIOS(string functionName)
        {
            PlatformUnityCallIOS(functionName);  
        }

        public void PlayVideo(string path, bool canSkip)
        {
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            jsonDic.Add("path", path);
            jsonDic.Add("can_skip", canSkip);
            jsonDic.Add("function", "play_video");

            // With split resources, nh.mp4 gets full_path set to the relative path below when that
            // file exists under persistentDataPath.
            if (ResMgr.instance.splitRes && path == "nh.mp4")
            {
                string f = "/splitres/android/ab/video/nh.png";
                if (File.Exists(Application.persistentDataPath + f))
                {
                    jsonDic.Add("full_path", f);
                }
            }

            // full_path is always present in the payload, as an empty string when no
            // split-resource file applies.
            if (!jsonDic.ContainsKey("full_path"))
            {
                jsonDic.Add("full_path", string.Empty);
            }

            string jsonStr = MiniJSON.Json.Serialize(jsonDic);
            _mainActivityObject.Call("unityPlayVideo", jsonStr);
            
        }

        /// <summary>
        /// The video path is used as the notification name, so observers that want to know when a
        /// video ends register with Facade under that same path string.
        /// </summary>
        public void PlayVideoEnd(string path)
        {
            ((INotifier)Facade.Instance).SendNotification(path);
        }

        

        public void SetPlayIdForTalkingData()
        {
            // Needs GameProxy.instance.PlayerInfo to be set; the character id's decimal text
            // becomes the account id.
            TDGAAccount.SetAccount(GameProxy.instance.PlayerInfo.charId.ToString());
        }

        /// <summary>
        /// Static, so the check result is shared by every instance and kept for the whole process.
        /// </summary>
        private static bool _talkingUmengDataEventNeedSend = true;
        private static bool _talkingUmengDataEventNeedCheck = true;

        public void TalkingUmengDataEvent(string key)
        {
            // The saved marker is read only on the first call in the process; every later call
            // reuses the result.
            if (_talkingUmengDataEventNeedCheck)
            {
                _talkingUmengDataEventNeedCheck = false;
                string time = GetData(_talkingUmengDataEventKey);
                MDebug.Log("GetData_talkingUmengDataEventKey:"+time);

                // An empty marker means no earlier run saved one: this run sends events and saves
                // the current time, so every later run finds it and sends nothing.
                _talkingUmengDataEventNeedSend = string.IsNullOrEmpty(time);
                if (_talkingUmengDataEventNeedSend)
                {
                    // Only the presence of this value matters; the saved time text is never
                    // parsed.
                    SaveData(_talkingUmengDataEventKey, DateTime.Now.ToLocalTime().ToString());
                }                
            }

            MDebug.Log("是否要发送:"+_talkingUmengDataEventNeedSend);
            if (!_talkingUmengDataEventNeedSend)
            {
                return;
            }
            MDebug.Log("发送事件:" + key);
            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            jsonDic.Add("event:", key);

            // The key reaches the native SDK only when its Java class exists, while
            // TalkingDataGA.OnEvent is called in every run that sends.
            if (SdkBase.instance.SdkJavaClass != null)
            {
                SdkBase.instance.SdkJavaClass.CallStatic("umengEvents", key);
            }

           TalkingDataGA.OnEvent(key, jsonDic);
        }

        /// <summary>
        /// 设备调用unity的回调
        /// </summary>
        /// <param name="msg"></param>
        public void DeviceCallUnity(string msg)
        {
            MDebug.Log("DeviceCallUnity:" + msg);
            // The message must be a JSON object; other JSON or invalid text gives null, and a
            // message without a function field is ignored.
            Dictionary<string, object> dict = MiniJSON.Json.Deserialize(msg) as Dictionary<string, object>;
            if (dict == null)
            {
                // error!
                return;
            }
            if (!dict.ContainsKey("function"))
            {
                return;
            }
            string function = dict["function"].ToString();
            // Cases that read dict fields directly (path, platform, err_code, err_msg, receipt,
            // status, msg) throw KeyNotFoundException when the native side leaves that field out.
            switch (function)
            {
                case "play_video_end":
                    {
                        string path = dict["path"].ToString();
                        PlayVideoEnd(path);
                    }
                    break;
                //=========sdk开始==============
                //登录结果
                case "login_succ":
                    {
                        SdkBase.instance.LoginSucc(dict);
                    }
                    break;
                //账户切换（注销登录）
                case "logout_succ":
                    {
                        SdkBase.instance.LogoutSucc(dict);
                    }
                    break;

                case "exit_game":
                    {
                        SdkBase.instance.ExitGame(dict);
                    }
                    break;
                case "common_sdk_call_unity":
                    {
                        SdkBase.instance.CommonSDKCallUnity(dict);
                    }
                    break;
                //======sdk结束==========


                //获取sdk_sign
                case "sdk_sign":
                    {
                        // InitUmeng runs only here, after SetSdkSign has handled the dictionary.
                        SdkBase.instance.SetSdkSign(dict);
                        InitUmeng();
                    }
                    break;
                //分享结果
                case "share_complete":
                    {
                        // The delegate receives the raw err_code; only 200 counts as success for
                        // the message shown afterwards.
                        Platform platform = (Platform)(int.Parse(dict["platform"].ToString()));
                        int err_code = int.Parse(dict["err_code"].ToString());
                        string err_msg = dict["err_msg"].ToString();
                        if (_currentShareDelegate != null)
                        {
                            _currentShareDelegate(platform, err_code, err_msg);
                        }
                        if (err_code == 200)
                        {
                            ShareGameSucc(err_msg);
                        }
                        else
                        {
                            ShareGameFail(err_msg);
                        }    
                    }
                    break;
                case "xindong_purchase_success":
                    {
                        // Each successful purchase hands over its receipt, which is queued for
                        // GenerateXinDongOrder.
                        StartXinDongOrder(dict["receipt"].ToString());
                    }
                break;
                case "xindong_purchase_failure":
                    {
                        // A native failure only re-enables charging and hides the black view; the
                        // saved price data stays.
                        CancelXinDongOrder(dict);
                    }
                break;
                case "retrieve_products_list":
                {
                        GenerateNicePlayProductsList();
                }
                break;
                case "memory_warning":
                    {
                        GameController.instance.ReleaseMemory(true);
                    }
                    break;
                case "reachability_change":
                {
                    int status = int.Parse(dict["status"].ToString());
                        // The status number is cast straight to ENetStatus, so the native codes
                        // must match the enum values.
                        ProtocolProxy.Instance.NetStatus = (ENetStatus)status;
                }
                break;
                case "show_black_view":
                    {
                        SdkBase.instance.ShowBlackMask();
                        break;
                    }
                case "apk_signature":
                    {
                        // Stored in lower case, whatever case the native side sends.
                        apkSignature = dict["msg"].ToString().ToLower();
                        break;
                    }
                    
            }
        }

        public void StartReachability()
        {
        }

        public bool CanXinDongCharge
        {
            // Setting false shows the black view and setting true hides it, so the flag and the
            // overlay change together.
            set
            {
                _canXinDongCharge = value;
                if (_canXinDongCharge)
                {
                    BlackView.HideBlackView();
                }
                else
                {
                    BlackView.ShowBlackView();
                }
            }
            get
            {
                return _canXinDongCharge;
            }
        }

        public void SaveXinDongChargeMsg(string price, string currency, string goodsId)
        {
            if (string.IsNullOrEmpty(price))
            {
                // An empty argument deletes its key instead of saving an empty string, so
                // SaveXinDongChargeMsg(null, null, null) clears all three.
                PlayerPrefs.DeleteKey(XIN_DONG_RECHARGE_PRICE + GameProxy.instance.baseConfigVO.sdkSign);
            }
            else
            {
                PlayerPrefs.SetString(XIN_DONG_RECHARGE_PRICE + GameProxy.instance.baseConfigVO.sdkSign, price);
            }
            if (string.IsNullOrEmpty(currency))
            {
                PlayerPrefs.DeleteKey(XIN_DONG_RECHARGE_CURRENCY + GameProxy.instance.baseConfigVO.sdkSign);
            }
            else
            {
                PlayerPrefs.SetString(XIN_DONG_RECHARGE_CURRENCY + GameProxy.instance.baseConfigVO.sdkSign, currency);
            }
            if (string.IsNullOrEmpty(goodsId))
            {
                PlayerPrefs.DeleteKey(XIN_DONG_RECHARGE_GOODSID + GameProxy.instance.baseConfigVO.sdkSign);
            }
            else
            {
                PlayerPrefs.SetString(XIN_DONG_RECHARGE_GOODSID + GameProxy.instance.baseConfigVO.sdkSign, goodsId);
            }
        }

        private void GetXinDongChargeMsg(out string price, out string currency, out string goodsId)
        {
            // Missing values default to "0" for price and goods id and to empty for currency, so a
            // receipt with no saved data is still processed with price 0.
            price = PlayerPrefs.GetString(XIN_DONG_RECHARGE_PRICE + GameProxy.instance.baseConfigVO.sdkSign, "0");
            currency = PlayerPrefs.GetString(XIN_DONG_RECHARGE_CURRENCY + GameProxy.instance.baseConfigVO.sdkSign, string.Empty);
            goodsId = PlayerPrefs.GetString(XIN_DONG_RECHARGE_GOODSID + GameProxy.instance.baseConfigVO.sdkSign, "0");
        }

        /// <summary>
        /// 取消新动订单服务器的同步步骤。
        /// </summary>
        private void CancelXinDongOrder(Dictionary<string, object> dict)
        {
            CanXinDongCharge = true;
        }

        private void StartXinDongOrder(string receiptdata)
        {
            // Queuing first means receipts arriving while another is being processed are not lost.
            _receiptdataQueue.Enqueue(receiptdata);
            // Any running instance is stopped before a fresh one starts, so at most one run works
            // through the queue.
            StopCoroutine("GenerateXinDongOrder");
            StartCoroutine("GenerateXinDongOrder");
        }

        IEnumerator GenerateXinDongOrder()
        {
            // One 5-second wait object serves both the wait for a logged-in player and the pause
            // after each receipt.
            WaitForSeconds wfs = new WaitForSeconds(5f);

            while (_receiptdataQueue.Count > 0)
            {
                // Receipts stay queued until GameProxy and its PlayerInfo exist, checked again
                // every 5 seconds.
                if (GameProxy.instance == null || GameProxy.instance.PlayerInfo == null)
                {
                    yield return wfs;
                    continue;
                }
                _receipt = _receiptdataQueue.Dequeue();
                // Blocks further charging and shows the black view while this receipt goes through
                // both requests.
                CanXinDongCharge = false;
                string goodsId;
                GetXinDongChargeMsg(out _price, out _currency, out goodsId);
                // Joins sdkSign, server id, character id, goods id and a literal 1 with dashes:
                // sign 7, server 3, character 42 and goods 12 give "7-3-42-12-1".
                _desc = string.Format("{0}-{1}-{2}-{3}-{4}", GameProxy.instance.baseConfigVO.sdkSign, GameProxy.instance.baseConfigVO.currentServerData.serverId, GameProxy.instance.PlayerInfo.charId, goodsId, 1);
                _userId = GameProxy.instance.PlayerInfo.charId.ToString();
                // The MD5 is taken over the UTF-8 bytes of price, character id, _desc and a fixed
                // key string, concatenated with no separator.
                _sign = ResUtil.EncryptMD5(System.Text.Encoding.UTF8.GetBytes(string.Format("{0}{1}{2}{3}", _price,GameProxy.instance.PlayerInfo.charId, _desc, "YOUR_PAY_SIGN_KEY")));
                string urlStr = string.Empty;
                // Each supported sdkSign has its own order-id endpoint.
                if (GameProxy.instance.baseConfigVO.sdkSign == 1023)
                {
                    urlStr = "http://pay-gateway.example:8988/D9TxbtForGamePay/getorderidv2"; 
                }
                else if (GameProxy.instance.baseConfigVO.sdkSign == 1067)
                {
                    urlStr = "http://pay-gateway.example:8988/D9HsctForGamePay/getorderidv2";
                }
                else if (GameProxy.instance.baseConfigVO.sdkSign == 1078)
                {
                    urlStr = "http://pay-gateway.example:8988/D9CytxForGamePay/getorderidv2";
                }
                else if (GameProxy.instance.baseConfigVO.sdkSign == 1086)
                {
                    urlStr = "http://pay-gateway.example:8988/D9XasgForGamePay/getorderidv2";
                }

                // All four values travel in the query string.
                var url = string.Format(urlStr + "?price={0}&sign={1}&userId={2}&userInfo={3}", _price, _sign, _userId, _desc);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers["Content-Type"] = @"text/xml; charset=utf-8;";
                // Passing a byte array, even an empty one, makes WWW send a POST; the header
                // labels the body as text/xml.
                WWW www = new WWW(url, new byte[] { }, headers);
                // Polled once per frame until the request finishes.
                while (!www.isDone)
                {
                    yield return null;
                }
                // A transport error re-enables charging, shows the error text with the argument
                // "1022" and ends the coroutine; receipts still queued wait for the next
                // StartXinDongOrder.
                if (www.error != null)
                {
                    CanXinDongCharge = true;
                    Alert.FlyWordErr(Language.GetLanguageById(10040200, "1022"));
                    yield break;
                }
                else
                {
                    // An empty reply, or one containing "failed", gives no order id; any other
                    // reply text is taken as the order id verbatim.
                    if (string.IsNullOrEmpty(www.text) || www.text.Contains("failed"))
                    {
                        CanXinDongCharge = true;
                        Alert.FlyWordErr(Language.GetLanguageById(10040200, "103"));
                        yield break;
                    }
                    _orderID = www.text;
                }
                // Built with string.Format. The braces are added on the next line because literal
                // braces in a format string would need doubling. money is unquoted, so _price must
                // be numeric text such as the default "0".
                string json = string.Format(@"""receiptdata"":""{0}"",""currency"":""{1}"",""money"":{2},""gamedata"":""{3}"",""orderid"":""{4}""", _receipt, _currency, _price, _desc, _orderID);
                json = "{" + json + "}";
                // The report endpoint is picked by the same sdkSign values as the order request.
                if (GameProxy.instance.baseConfigVO.sdkSign == 1023)
                {
                    url = "http://pay-gateway.example:8988/D9TxbtForGamePay/updateAppleApppayedv2.do";
                }
                if (GameProxy.instance.baseConfigVO.sdkSign == 1067)
                {
                    url = "http://pay-gateway.example:8988/D9HsctForGamePay/updateAppleApppayedv2.do";
                }
                if (GameProxy.instance.baseConfigVO.sdkSign == 1078)
                {
                    url = "http://pay-gateway.example:8988/D9CytxForGamePay/updateAppleApppayedv2.do";
                }
                if (GameProxy.instance.baseConfigVO.sdkSign == 1086)
                {
                    url = "http://pay-gateway.example:8988/D9XasgForGamePay/updateAppleApppayedv2.do";
                }
               
                // The second POST carries the JSON as UTF-8 bytes with the same headers.
                www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(json), headers);
                while (!www.isDone)
                {
                    yield return null;
                }
                if (www.error != null)
                {
                    CanXinDongCharge = true;
                    Alert.FlyWordErr(Language.GetLanguageById(10040200, "105"));
                    yield break;
                }
                else
                {
                    // The reply must contain "success". Otherwise the field is reset and the black
                    // view hidden directly, which matches what the CanXinDongCharge setter does.
                    if (!www.text.Contains("success"))
                    {
                        _canXinDongCharge = true;
                        BlackView.HideBlackView();
                        Alert.FlyWordErr(Language.GetLanguageById(10040200, "106"));
                        yield break;
                    }
                }
                // Only after both requests succeed are the saved price, currency and goods id
                // cleared; a receipt that fails keeps them.
                CanXinDongCharge = true;
                SaveXinDongChargeMsg(null, null, null);
                // Waits 5 seconds before the next queued receipt.
                yield return wfs;
            }
        }

        private void GenerateNicePlayProductsList()
        {
        }
        public void VstarLoadLogo(System.Action<Texture> vstarLogoLoadComplate)
        {
            // An empty URL from the SDK means there is no logo, and the callback is never invoked.
            _vstarLogoUrl = SdkBase.instance.CommonUnityCallSdk("Default", "GetSplashUrl", string.Empty);
            if (string.IsNullOrEmpty(_vstarLogoUrl))
            {
                return;
            }
            // The cache name is the MD5 of the URL followed by _vstarlogo.jpg, prefixed with three
            // parent-directory steps and handed to ResUtil unchanged.
            _vstarLogoUrlMd5 = @"../../../" + ResUtil.EncryptMD5(System.Text.Encoding.UTF8.GetBytes(_vstarLogoUrl)) + @"_vstarlogo.jpg";
            string localPath;
            bool localResExists = false;
            if (ResUtil.ExistsInLocal(_vstarLogoUrlMd5, out localPath))
            {
                Texture2D texture = new Texture2D(1,1, TextureFormat.RGB24, false);
                // A cached file that fails to decode, or is 20 pixels wide or less, is treated as
                // missing and downloaded again.
                if (texture.LoadImage(File.ReadAllBytes(localPath)) && texture.width > 20)
                {
                    localResExists = true;
                    if(vstarLogoLoadComplate != null)
                    {
                        vstarLogoLoadComplate(texture);
                    }
                }
            }
            if (!localResExists)
            {
                // The download only stores the bytes and never calls the callback, so a logo
                // fetched now is shown on a later VstarLoadLogo call.
                StartCoroutine(VstarLoadLogoCoroutine());
            }
        }

        IEnumerator VstarLoadLogoCoroutine()
        {
            WWW www = new WWW(_vstarLogoUrl);
            while (!www.isDone)
            {
                yield return null;
            }
            // The next VstarLoadLogo call checks the saved file by decoding it and testing its
            // width.
            ResUtil.Save2Local(_vstarLogoUrlMd5, www.bytes);
        }
    }
}
