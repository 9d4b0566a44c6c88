/*
 * Monthly sign-in reward configuration. Rows from config/dailysign are parsed once into a static
 * dictionary keyed by the SignDate column and kept until Clear. Each row's SignReward text is
 * parsed by its setter into an array of rewards, one per day, each holding a resource and a VIP
 * level.
 */
using GameBase;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using System;
using System.Collections.Generic;

namespace Zenlavio.SignIn.Model
{
    public class SignInData
    {
        #region static

        static Dictionary<string, SignInData> _signInDic;

        /// <summary>
        /// Parses on first call and returns the cached dictionary afterwards.
        /// </summary>
        public static Dictionary<string, SignInData> GetSignInDic()
        {
            if (_signInDic == null)
            {
                _signInDic = CSVUtil.Parse<string, SignInData>("config/dailysign", "SignDate");
                return _signInDic;
            }

            return _signInDic;
        }

        /// <summary>
        /// An unknown date logs an error and returns null.
        /// </summary>
        public static SignInData GetSignInDataByDate(string date)
        {
            GetSignInDic();
            if (_signInDic.ContainsKey(date))
            {
                return _signInDic[date];
            }

            MDebug.LogError(date + "  Invalid");
            return null;
        }

        public static void Clear()
        {
            // The next lookup parses the config again.
            _signInDic = null;
        }

        #endregion

        public class SignInReward
        {
            public GameResData resource;
            public uint vipLevel;
        }

        [CSVElement("SignDate")]
        public string signDate;

        [CSVElement("SignReward")]
        public string signReward
        {
            // The column is write-only in practice: reading always yields an empty string, and
            // setting fills signInRewards.
            get { return string.Empty; }
            set { signInRewards = ParseSignInData(value); }
        }

        public SignInReward[] signInRewards;

        /// <summary>
        /// 编号从1开始
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public SignInReward GetRewardInfo(uint day)
        {
            // Days are 1-based. Example: day 3 reads signInRewards[2]; a day greater than the
            // array length logs and returns null.
            if (signInRewards.Length >= day)
            {
                return signInRewards[day - 1];
            }
            MDebug.LogError("parameter Invalid");
            return null;
        }


        /// <summary>
        /// Entries are split on SYMBOL_FIRST and fields on SYMBOL_SECOND, with empty pieces
        /// dropped. The four fields are resource type, subId, count and VIP level. Fewer fields, or
        /// non-numeric ones, throw.
        /// </summary>
        private SignInReward[] ParseSignInData(string value)
        {
            string[] stra = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
            int len = stra.Length;
            SignInReward[] retVal = new SignInReward[len];
            for (int i = 0; i < len; i++)
            {
                string[] strd = stra[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);

                GameResData gameResData = new GameResData();
                gameResData.eGameResType = (EGameResType)int.Parse(strd[0]);
                gameResData.subId = uint.Parse(strd[1]);
                gameResData.count = uint.Parse(strd[2]);
                uint vipLevel = uint.Parse(strd[3]);

                SignInReward reward = new SignInReward();
                reward.resource = gameResData;
                reward.vipLevel = vipLevel;

                retVal[i] = reward;
            }

            return retVal;

        }
    }
}
