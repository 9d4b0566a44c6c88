/*
 * Keeps the state of the first client activity whose actype is 30, for a tiered pay-and-reward
 * offer. SetStrongInfo copies that activity's current tier, prices, rewards and texts from
 * ActivityProxy and then notifies any subscriber. Views read the properties, GetActivityOverDay
 * and GetBtnStatus, and send a claim through RequestActivityReward. Until SetStrongInfo finds a
 * match, the values keep their defaults, apart from an empty reward list.
 */
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using System.Collections.Generic;
using GameBase;
using Language = GameBase.Language;
using System;


namespace Zenlavio.StrongActivity.Model
{
    public class StrongActivityProxy : UnityEngine.MonoBehaviour
    {
        #region Event

        public delegate void UpdateActivityHandler();

        /// <summary>
        /// Invoked by SetStrongInfo each time it finds the activity, so subscribed views can
        /// refresh.
        /// </summary>
        public UpdateActivityHandler updateActivityHandler;

        /// <summary>
        /// Set by Awake. A second instance throws there.
        /// </summary>
        public static StrongActivityProxy instance;
        #endregion

        #region Attribute

        public ClientActivity clientActivity;

        /// <summary>
        /// True when the current tier's curTime is above zero.
        /// </summary>
        bool isPay;
        List<GameResData> rewards;

        /// <summary>
        /// Taken from clientActivity.value. It selects the tier that ClientData reads and the index
        /// sent when claiming.
        /// </summary>
        uint curPayIndex;
        /// <summary>
        /// Last tier index. For example, four values give 3.
        /// </summary>
        uint maxPayTimes;
        /// <summary>
        /// GetBtnStatus only compares this against 1.
        /// </summary>
        uint rewardGot;
        uint lastPrice;
        uint newPrice;
        string content;
        string activityName;

        public List<GameResData> Rewards
        {
            get { return rewards; }
        }

        public uint LastPrice
        {
            get { return lastPrice; }
        }

        public uint NewPrice
        {
            get { return newPrice; }
        }

        public string Content
        {
            get { return content; }
        }

        public string ActivityName
        {
            get { return activityName; }
        }

        uint startTime;
        #endregion

        void Awake()
        {
            if (null != instance)
            {
                throw new System.Exception("StrongActivityProxy must be singleton");
            }

            instance = this;

            rewards = new List<GameResData>();
        }

        /// <summary>
        /// Stops at the first match. clientActivity is assigned on every iteration, so when nothing
        /// matches it holds the last entry scanned.
        /// </summary>
        public void SetStrongInfo()
        {
            List<ClientActivity> list = ActivityProxy.instance.GetClientActivity();

            for (int i = 0, count = list.Count; i < count; i++)
            {
                clientActivity = list[i];
                if (clientActivity.actype == 30)
                {
                    curPayIndex = clientActivity.value;
                    ClientData clientData = new ClientData(clientActivity, (int)curPayIndex);
                    isPay = clientData.curTime > 0 ? true : false;
                    rewards = GameResUtil.ParseGameResDataList(clientData.sources);
                    maxPayTimes = (uint)clientActivity.values.Count - 1;
                    activityName = Language.Language.GetLanguageFromI18N(clientActivity.name_l);
                    // Fills childdesc's placeholder with maxValue.
                    content = string.Format(clientData.childdesc, clientData.maxValue);

                    lastPrice = clientData.getTime;
                    newPrice = clientData.maxValue;
                    startTime = clientActivity.beginTime;
                    rewardGot = clientData.rewardGot;
                    if (updateActivityHandler != null)
                    {
                        updateActivityHandler.Invoke();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Counts whole days since the start, at 86400 seconds each, and subtracts them from
        /// curPayIndex, never going below zero. For example, with curPayIndex 3 and 1.5 days
        /// elapsed: 3 − 1 = 2, giving the text for 2. A result of zero returns an empty string.
        /// </summary>
        public string GetActivityOverDay()
        {
            uint elapsedDays = (uint)(GameProxy.instance.ServerTimeTicksSEC - startTime) / 86400;
            uint day = elapsedDays < curPayIndex ? curPayIndex - elapsedDays : 0;

            return day <= 0 ? string.Empty : Language.Language.GetLanguageById(137000131u, day);
        }

        /// <summary>
        /// 请求奖励
        /// </summary>
        public void RequestActivityReward()
        {
            Zenlavio.Activity.Controller.ActivityController.instance.RequestActivityReward(clientActivity.id, curPayIndex, string.Empty);
        }

        /// <summary>
        /// AlReadyGot only when the last tier is paid and rewardGot is 1. Otherwise an unpaid tier
        /// gives GoPay and a paid one gives CanGetReward, whatever rewardGot holds.
        /// </summary>
        public eStrongBtnStatus GetBtnStatus()
        {
            eStrongBtnStatus status = eStrongBtnStatus.GoPay;

            if (curPayIndex == maxPayTimes && isPay && rewardGot == 1)
            {
                status = eStrongBtnStatus.AlReadyGot;
            }
            else
            {
                if (!isPay)
                {
                    status = eStrongBtnStatus.GoPay;
                }
                else
                {
                    status = eStrongBtnStatus.CanGetReward;
                }
            }
            return status;
        }
    }
}
