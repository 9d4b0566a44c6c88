/*
 * One day of the monthly sign-in. The constructor looks up the month's config by date and the
 * reward for the 1-based day, keeping its resource and the VIP level for a double reward. The sign
 * type starts as Null and changes only through UpdateSignInInfo, which SignInProxy calls as server
 * data arrives.
 */
using System;

using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.SignIn.Model
{
    [Serializable]
    public class SignInInfo
    {
        private SignInData _data;
        private uint _signInID;
        private EsignInType _signInType;
        private GameResData _resData;
        private uint _doubleRewardVipLevel;

        public SignInInfo(string date, uint day)
        {
            _data = SignInData.GetSignInDataByDate(date);
            _signInID = day;
            _signInType = EsignInType.Null;
            // The day must be within the month's reward list, since the reward's fields are read
            // directly.
            SignInData.SignInReward reward = Data.GetRewardInfo(day);
            _resData = reward.resource;
            _doubleRewardVipLevel = reward.vipLevel;
            _signInType = EsignInType.Null;
        }

        public SignInData Data
        {
            get { return _data; }
        }

        public uint DoubleRewardVipLevel
        {
            get { return _doubleRewardVipLevel; }
        }

        public GameResData ResData
        {
            get { return _resData; }
        }

        public uint SignInID
        {
            get { return _signInID; }
        }

        public EsignInType SignInType
        {
            get { return _signInType; }
        }

        public void UpdateSignInInfo(EsignInType type)
        {
            _signInType = type;
        }
    }
}
