/*
 * Singleton holding the player's sign-in state for the current month. The first server
 * notification builds a SignInInfo per configured day, keyed by zero-based index. Later server
 * data and sign-in results set each day's type and the signed, supplemented and
 * still-supplementable counts. Listeners learn of changes through the Action fields. DailyRefresh
 * clears today's flag each day and rebuilds everything on the first day of a month.
 */
using GameBase;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.SignIn.Model
{
    public class SignInProxy : MonoBehaviour
    {
        public System.Action SignInfoChangeHandler;
        public System.Action<uint> PrevSignInfoChangeHandler;
        public System.Action DailyRefreshHandler;
        public System.Action MonthlyRefreshHandler;

        public static SignInProxy instance;

        /// <summary>
        /// Keys run 0..days-1 and the entry at key k has SignInID k+1; UpdateSignInfo and
        /// UpdatePrevSignInfo rely on that.
        /// </summary>
        Dictionary<uint, SignInInfo> _signInInfoDic;
        string _date;
        bool _currDayIsSign;
        uint _currMonthSignInCount;
        uint _signedSupplementCount;
        uint _signedCanSupplementCount;
        int _currIndex;

        public Dictionary<uint, SignInInfo> SignInInfoDic
        {
            get { return _signInInfoDic; }
        }

        public string Date
        {
            get { return _date; }
        }

        public bool CurrDayIsSign
        {
            get { return _currDayIsSign; }
        }

        public uint CurrMonthSignInCount
        {
            get { return _currMonthSignInCount; }
        }

        public uint SignedSupplementCount 
        { 
            get { return _signedSupplementCount; }
        }

        public uint SignedCanSupplementCount
        {
            get { return _signedCanSupplementCount; }
        }

        public int CurrIndex
        {
            get { return _currIndex; }
        }

        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("SignInProxy must be singleton");
            }
            instance = this;

            _signInInfoDic = new Dictionary<uint, SignInInfo>();
        }

        public bool IsFull()
        {
            // Full when every configured day is signed or no supplements remain.
            if ((CurrMonthSignInCount == SignInInfoDic.Count) || SignedCanSupplementCount == 0)
            {
                return true;
            }
            return false;
        }

        private void SetSignBaseInfos(uint days)
        {
            for (uint i = 0; i < days; i++)
            {
                SignInInfo info = new SignInInfo(_date, i + 1);
                _signInInfoDic.Add(i, info);
            }
        }

        public void UpdateSignInfo(uint day, EsignInDoType type)
        {
            // Scans keys 0..Count-1 for the entry whose 1-based SignInID equals day.
            for (uint i = 0, count = (uint)SignInInfoDic.Count; i < count; i++)
            {
                if (SignInInfoDic[i].SignInID == day)
                {
                    //update vip-free reward
                    uint vipLevel = GameProxy.instance.GetBaseRes(EBaseResType.VipLevel);
                    uint vipLevelCondition = SignInInfoDic[i].DoubleRewardVipLevel;
                    EsignInType signInType = EsignInType.Normal;
                    // A VIP level of 0 never upgrades. Example: requirement 3 with player VIP 4
                    // gives Vip; VIP 2 gives Normal.
                    if (vipLevelCondition > 0 && vipLevel >= vipLevelCondition)
                    {
                        signInType = EsignInType.Vip;
                    }

                    _signInInfoDic[i].UpdateSignInInfo(signInType);

                    if (type == EsignInDoType.SignIn)
                    {
                        _currDayIsSign = true;
                    }
                    else if (type == EsignInDoType.Supplement)
                    {
                        // A supplement uses up one owed day and counts one more supplemented day.
                        _signedSupplementCount += 1;
                        _signedCanSupplementCount -= 1;                   
                    }

                    _currMonthSignInCount += 1;

                    if (SignInfoChangeHandler != null)
                    {
                        SignInfoChangeHandler();
                    }
                }
            }
        }

        public void UpdateSignInAndSupplementCount(uint signCount, uint compensationSignIn, uint oweSignIn)
        {
            _currMonthSignInCount = signCount;
            _signedSupplementCount = compensationSignIn;
            _signedCanSupplementCount = oweSignIn;
        }

        public void UpdateSignInfoByServer(List<uint> signInfos, bool isSign)
        {
            DateTime serverTime = GameProxy.instance.ServerTime;
            int curMonth = serverTime.Month;
            // The month key is the server year followed by the month number; it selects the config
            // row.
            _date = serverTime.Year.ToString() + ((curMonth < 10) ? curMonth.ToString() : curMonth.ToString());
            MDebug.Log(" curr date :" + _date);
            // Entries are built only while the dictionary is empty; the day count is the number of
            // rewards in that month's row.
            if (SignInInfoDic == null || SignInInfoDic.Count <= 0)
            {
                SignInData indo = SignInData.GetSignInDataByDate(Date);
                if (indo != null)
                {
                    uint count = (uint)indo.signInRewards.Length;
                    MDebug.Log("当前日期为：" + Date + "当月有天数：" + count);
                    SetSignBaseInfos(count);
                }
            }

            int len = signInfos.Count;
            int selfLen = SignInInfoDic.Count;
            // A server list longer than the local days is ignored entirely, leaving _currIndex and
            // today's flag unchanged.
            if (len > selfLen)
            {
                return;
            }

            _currIndex = len;
            _currDayIsSign = isSign;
            for (uint i = 0; i < len; i++)
            {
                // Each server value is cast straight to EsignInType; days past the list keep their
                // current type.
                SignInInfoDic[i].UpdateSignInInfo((EsignInType)signInfos[(int)i]);
            }
        }

        public void UpdatePrevSignInfo(uint signDay)
        {
            // signDay is 1-based, so day 1 is key 0; the listener receives the zero-based key.
            SignInInfoDic[signDay - 1].UpdateSignInInfo(EsignInType.Vip);
            if (PrevSignInfoChangeHandler != null)
            {
                PrevSignInfoChangeHandler(signDay - 1);
            }
        }

        internal void DailyRefresh()
        {
            //check monthly refresh
            if (TimeUtil.IsFirstDayInMonth(GameProxy.instance.ServerTime))
            {
                // Month start: counts are zeroed, entries dropped, and the empty server list
                // rebuilds them from the new month's config with today unsigned.
                UpdateSignInAndSupplementCount(0, 0, 0);
                _signInInfoDic.Clear();
                UpdateSignInfoByServer(new List<uint>(), false);

                if (MonthlyRefreshHandler != null)
                {
                    MonthlyRefreshHandler();
                }
            }
            else //每日刷新
            {
                if (_currDayIsSign)
                {
                    _currDayIsSign = false;
                }            

                if (DailyRefreshHandler != null)
                {
                    DailyRefreshHandler();
                }
            }
        }
    }
}
