/*
 * Holds the client lottery state: easy pulls left, two cooldowns in RecoverTime (index 0 easy, 1
 * normal), and the hot box list. A System.Timers.Timer lowers the cooldowns by one each second on
 * a pool thread, editing elements in place. Every 3 seconds a Unity repeat reassigns the array to
 * itself so changeRecoverTimeHandler fires on the main thread. OpecBox turns server rewards into
 * sReward entries, shows them, starts the free cooldowns from the controller's TypeEx, and resets
 * that type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using Zenlavio.Lottery.View;
using Zenlavio.Lottery.Controller;
using Zenlavio.Game.Model;
using Zenlavio.UI;

namespace Zenlavio.Lottery.Model
{
    public class LotteryProxy : MonoBehaviour
    {
		public static LotteryProxy instance = null;

		List<uint> _hotLotteryList;

        public delegate void InitedHotLotteryHandler(List<uint> list);
		public InitedHotLotteryHandler initedHotLotteryHandler;
        
		private Timer _timerClock;

        private uint _easyLotteryTimes;
        public uint EasyLotteryTimes
        {
            get
            {
                return _easyLotteryTimes;
            }

            set
            {
                _easyLotteryTimes = value;
                if (changeEasyLotteryTimesHandler != null)
                {
                    changeEasyLotteryTimesHandler();
                }
            }
        }

        private uint[] _recoverTime = new uint[2];
        public uint[] RecoverTime
        {
            get
            {
                return _recoverTime;
            }

            set
            {
                _recoverTime = value;
                if (changeRecoverTimeHandler != null)
                {
                    changeRecoverTimeHandler();
                }
            }
        }

        public delegate void ChangeEasyLotteryTimesHandler();
        public ChangeEasyLotteryTimesHandler changeEasyLotteryTimesHandler;

        public delegate void ChangeRecoverTimeHandler();
        public ChangeRecoverTimeHandler changeRecoverTimeHandler;

        /// <summary>
        /// The singleton is set in Start rather than Awake, so instance stays null until this
        /// object's first frame.
        /// </summary>
        void Start()
        {
			if (null != instance)
			{
                throw new System.Exception("LotteryProxy must be singleton");
			}
			else
			{
				instance = this;
			}
			_hotLotteryList = new List<uint>();

			// First call immediately, then every 3 seconds.
			InvokeRepeating("UpdateRecoverTime", 0, 3f);
            OpenTimer();
        }

		void UpdateRecoverTime()
		{
			// Assigns through the setter only to fire changeRecoverTimeHandler, since the timer's
			// in-place edits never call it.
			RecoverTime = RecoverTime;
		}

        void OnDestroy()
        {
            _timerClock.Elapsed -= new ElapsedEventHandler(OnRestoreTime);
            _timerClock = null;
        }

		public void OpenTimer()
		{
			_timerClock = new Timer();
			_timerClock.Elapsed += new ElapsedEventHandler(OnRestoreTime);
			_timerClock.Interval = 1000;
			_timerClock.Enabled = true;
		}

		/// <summary>
		/// Counts each nonzero cooldown down by one per tick; for example 2 becomes 1 and then 0
		/// and stays there. As uint, a value never goes below zero, so the inner check only sees
		/// zero.
		/// </summary>
		public void OnRestoreTime(object source, ElapsedEventArgs e)
		{
			for (int i = 0, count = RecoverTime.Length; i < count; i++)
			{
				if (RecoverTime[i] != 0)
				{
					RecoverTime[i]--;
					if (RecoverTime[i] <= 0)
					{
						RecoverTime[i] = 0;
					}
				}
			}
		}

		public List<uint> GetHotList()
		{
			return _hotLotteryList;
		}

        public void SetRecoverTime(uint[] times)
        {
            RecoverTime = times;
        }

        /// <summary>
        /// Copies the entries so the caller may reuse or clear its list. The handler, however,
        /// receives the caller's list, not the copy.
        /// </summary>
        public void InitedHotList(List<uint> list)
		{
			_hotLotteryList.Clear();
			for(int i=0,count=list.Count;i<count;i++)
			{
				_hotLotteryList.Add(list[i]);
			}
			
			if(null != initedHotLotteryHandler) {
				initedHotLotteryHandler (list);
			}
		}

		/// <summary>
		/// Source type 3 marks the reward as a new hero. The VIP box hands its rewards to
		/// SetCallData instead of InstantiateObject. This must run before TypeEx is reset at the
		/// end, since both branches read it.
		/// </summary>
		public void OpecBox(List<Zenlavio.Protocol.ClientSource> clientSource, uint boxType)
		{
			List<sReward> rewardSource = new List<sReward>();
			for(int i = 0, count = clientSource.Count; i < count; i++)
			{
				sReward tempreward = new sReward();
				tempreward.eReward = (Zenlavio.Game.EGameResType)clientSource[i].sourceType;
				tempreward.id = clientSource[i].sourceId;
				if(clientSource[i].sourceType==3)
					tempreward.bNewHero  = true;
				tempreward.count = clientSource[i].sourceNum;
				rewardSource.Add(tempreward);
			}
			if(LotteryController.instance.TypeEx != eLotteryTypeEx.BOX_TYPE_DiamondVip)
			{
				UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").InstantiateObject(rewardSource);
			}
			else
			{
				UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").SetCallData(rewardSource);
			}

			if(LotteryController.instance.TypeEx == eLotteryTypeEx.BOX_TYPE_CopperFree)
			{
				GameInfo gameInfo = new GameInfo();
				// Config cooldowns are multiplied by 60 to match the 1-second timer ticks; for
				// example easyLotteryCd 10 gives 600. The element write fires no handler, but the
				// EasyLotteryTimes setter does.
				RecoverTime[0] = gameInfo.data.easyLotteryCd * 60;
				EasyLotteryTimes = EasyLotteryTimes - 1;
			}
			else if(LotteryController.instance.TypeEx == eLotteryTypeEx.BOX_TYPE_DiamondFree)
			{
				GameInfo gameInfo = new GameInfo();
				RecoverTime[1] = gameInfo.data.normalLotteryCd * 60;
			}
			LotteryController.instance.TypeEx = eLotteryTypeEx.BOX_TYPE_INVALID;
			rewardSource = null;
		}

		public delegate void RecruitPreviewCloseHandler();
		public RecruitPreviewCloseHandler recruitPreviewCloseHandler;
		public void OnRecruitPreviewClose()
		{
			if(null != recruitPreviewCloseHandler) {
				recruitPreviewCloseHandler ();
			}
		}

		/// <summary>
		/// Writes the field directly and then fires the change handler by hand, the same effect as
		/// the setter. The uint subtraction wraps if usedTimes exceeds the configured count.
		/// </summary>
		internal void DailyResetCopperBoxTimes(uint usedTimes)
		{
			_easyLotteryTimes = new GameInfo().data.easyLotteryNum - usedTimes;
			if (changeEasyLotteryTimesHandler != null)
			{
				changeEasyLotteryTimesHandler();
			}
		}
    }

    
}
