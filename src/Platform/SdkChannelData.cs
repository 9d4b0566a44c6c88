using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Platform
{
    /// <summary>
    /// 对应Config/sdk_channel.csv
    /// </summary>
#if UNITY_EDITOR
    [Serializable]
#endif
    public class SdkChannelData
    {
        private static Dictionary<string, SdkChannelData> _sdkChannelDataDic = null;

        public string guid;
        [CSVElement("ChannelID", null)]
        public string guidParser
        {
            set
            {
                guid = value;

                string[] sdkGuid = guid.Split('_');
                this.channelId = Int32.Parse(sdkGuid[0]);
                this.channelIdSub = Int32.Parse(sdkGuid[1]);
                this.platformSign = sdkGuid[2];
            }
        }
        public int channelId;
        public int channelIdSub;
        public string platformSign;
        [CSVElement("UmengAppKey", null)]
        public string umengAppKey;
        [CSVElement("WeiXinAppID", null)]
        public string weiXinAppID;
        [CSVElement("WeiXinAppSecret", null)]
        public string weiXinAppSecret;
        [CSVElement("BundleId", null)]
        public string bundleId;
        [CSVElement("AppName", null)]
        public string appName;
        [CSVElement("ShareURL", null)]
        public string shareURL;
        [CSVElement("TalkingDataAppKey", null)]
        public string talkingDataAppKey;

        [CSVElement("Host", null)]
        public string loginServerHost;
        [CSVElement("Port", null)]
        public int loginServerPort;
        
        public SdkChannelData()
        {

        }
        private static Dictionary<string, SdkChannelData> GetSdkChannelDataDic()
        {
            if (_sdkChannelDataDic == null)
            {
                _sdkChannelDataDic = CSVUtil.Parse<string, SdkChannelData>("config/sdk_channel", "ChannelID");
            }
            return _sdkChannelDataDic;
        }
        private static SdkChannelData GetSdkChannelData(string guid)
        {
            GetSdkChannelDataDic();
            if (_sdkChannelDataDic.ContainsKey(guid))
            {
                return _sdkChannelDataDic[guid];
            }
            return null;
        }
        public static SdkChannelData GetSdkChannelData()
        {
            return GetSdkChannelData(GameProxy.instance.baseConfigVO.sdkSignGuid);
        }
        public static void Clear()
        {
            _sdkChannelDataDic = null;
        }
    }
}
