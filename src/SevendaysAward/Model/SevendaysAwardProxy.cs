/*
 * Keeps the client-side state of the seven-day events: progress for each award, half-price sale
 * lists, daily rank lists with their countdowns, and open/close flags for the server-wide event
 * and up to two per-player events. OpenServerTime records a time base and picks the per-player
 * windows that apply right now through GetIndividualityList. It then starts a loop that runs once
 * per second and raises unactivedSevendayAction and closeSevendayAction the first time each event
 * passes its thresholds. Server data arrives through the Set and Init methods, which update
 * dictionaries and fire the update callbacks. timeList, dayList and idList are filled together, so
 * index 0 means IndividualityOne and index 1 means IndividualityTwo, and every method that reads
 * them needs GetIndividualityList to have run first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mime;
using GameBase;
using GameBase.Language;
using Zenlavio.Chat;
using Zenlavio.Chat.View;
using Zenlavio.GetAward.Controller;
using Zenlavio.Item.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Shop.Model;
using Zenlavio.Shop.View;
using Zenlavio.SignIn.Model;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.SevendaysAward.View;
namespace Zenlavio.SevendaysAward.Model
{

	/// <summary>
	/// Scene singleton: other classes reach it through instance, which Awake assigns.
	/// </summary>
	public class SevendaysAwardProxy : MonoBehaviour
	{
		/// <summary>
		/// 回调
		/// </summary>
		public Action<uint> sevendaysDataUpdate;
		/// <summary>
		/// Raised after SetSevenDaysRankData has rebuilt the rank tables.
		/// </summary>
		public Action sevenDayRankUpdate;

		/// <summary>
		/// Raised by SetHaleBuyData after the purchase tip view is opened.
		/// </summary>
		public Action halfBuyDataUpdate;

		/// <summary>
		/// 回调
		/// </summary>
		public Action<SevenDayType> unactivedSevendayAction;
		/// <summary>
		/// Raised at most once per type, when elapsed time passes GetRewardTime for that type.
		/// </summary>
		public Action<SevenDayType> closeSevendayAction;
		/// <summary>
		/// 单例
		/// </summary>
		public static SevendaysAwardProxy instance;
		/// <summary>
		/// 半价搞
		/// </summary>
		public List<HalfSaleElement> halfSaleElementList;
		/// <summary>
		/// Both sale lists are replaced together by SetHalfSaleData; GetHalfSaleById tolerates a
		/// null list, but GetHalfSaleElementById does not.
		/// </summary>
		public List<HalfSale> halfSaleList;
		/// <summary>
		/// 存储开服大礼包引导表中的数据
		/// </summary>
		private Dictionary<uint, SevendaysElement> _sevendaysElementDic;
		/// <summary>
		/// 存储七日排行引导表中的数据， day的Key 对应了list
		/// </summary>
		private Dictionary<uint, List<SevenDayRankElement>> _sevendaysRankElementDic;
		/// <summary>
		/// Seconds left for each rank day, as reported by the server at _getRankServerTime.
		/// </summary>
		private Dictionary<uint, uint> _timeRemainingDic;
		/// <summary>
		/// Server seconds at the moment the rank data was last received; GetRankTimerByDay counts
		/// down from it.
		/// </summary>
		private long _getRankServerTime;
		/// <summary>
		/// 开服大礼包刷新处理
		/// </summary>
		public Action DailyRefreshHandler;
		/// <summary>
		/// 系统时间
		/// </summary>
		private long _systemTimeMark = 0;
		/// <summary>
		/// Elapsed open-server time passed to OpenServerTime; GetOpenServerTime adds the server
		/// seconds since _systemTimeMark to it.
		/// </summary>
		private long _systemTimeTicks = 0;
		/// <summary>
		/// Keys of the per-player windows active when OpenServerTime ran; its count decides how
		/// many per-player types the timer checks.
		/// </summary>
		private List<int> openSevenDay;
		/// <summary>
		/// Set to true once the elapsed time passes sevenDayActiveTime; only OpenServerTime resets
		/// these flags to false.
		/// </summary>
		public Dictionary<SevenDayType ,bool> unactivedSevenday;
		public Dictionary<SevenDayType ,bool> closeSevenday;
		/// <summary>
		/// [start, end] second offsets from account creation, one pair for each window the player
		/// is currently inside.
		/// </summary>
		private List<List<int>> timeList;
		private List<int> dayList;
		private List<int> idList;
		void Awake()
		{
			// A second instance throws, so only one proxy may exist at a time.
			if (instance != null)
				throw new Exception("ShopProxy must be singleton");
			instance = this;
		}

		private long ServerTimeTicks100NS
		{
			// Scales the difference by 10,000,000, the number of 100-nanosecond ticks in a second.
			get { return _systemTimeTicks + (long)((Time.realtimeSinceStartup - _systemTimeMark) * 10000000f); }
		}

		public void OpenServerTime(long time)
		{
			// The mark and the base are stored together, so later reads compute elapsed = base +
			// (now - mark).
			_systemTimeMark = GameProxy.instance.ServerTimeTicksSEC;
			_systemTimeTicks = time;
			// Both flag tables are rebuilt with all three types false, so each call re-arms every
			// notification.
			this.unactivedSevenday = new Dictionary<SevenDayType, bool> ();
			this.unactivedSevenday.Add (SevenDayType.Server, false);
			this.unactivedSevenday.Add (SevenDayType.IndividualityOne, false);
			this.unactivedSevenday.Add (SevenDayType.IndividualityTwo, false);
			this.closeSevenday = new Dictionary<SevenDayType, bool> ();
			this.closeSevenday.Add (SevenDayType.Server, false);
			this.closeSevenday.Add (SevenDayType.IndividualityOne, false);
			this.closeSevenday.Add (SevenDayType.IndividualityTwo, false);
			// Must run before the loop starts, because UpdateStatus for per-player types reads
			// timeList.
			openSevenDay = GetIndividualityList ();
			StartCoroutine (StartSevenDayTimer ());
		}



		private IEnumerator StartSevenDayTimer ()
		{
			WaitForSeconds wait = new WaitForSeconds (1f);
			while (true) {
				this.UpdateStatus (SevenDayType.Server);
				// IndividualityOne is checked only when at least one window is active, and
				// IndividualityTwo only when two are; any further windows are never checked.
				if(openSevenDay.Count>0){
					this.UpdateStatus (SevenDayType.IndividualityOne);
				}
				if(openSevenDay.Count > 1){
					this.UpdateStatus (SevenDayType.IndividualityTwo);
				}
				yield return wait;
			}
		}

		public long GetOpenServerTime(SevenDayType viewType)
		{
			// Example: base 3600 and 120 server seconds since the mark gives 3720.
			long serverTime = this._systemTimeTicks + (GameProxy.instance.ServerTimeTicksSEC - this._systemTimeMark);
			long creatTime = (long)GameProxy.instance.PlayerInfo.createTime;
			long  curTime;
			switch (viewType) {
			case SevenDayType.Server:
				curTime = serverTime;
				break;
			case SevenDayType.IndividualityOne:
				// Seconds since this window opened: account age minus the window start. Example:
				// age 90000 with window [86400, 172800] gives 3600.
				curTime = GameProxy.instance.ServerTimeTicksSEC - creatTime - (long)timeList[0][0];
				break;
			case SevenDayType.IndividualityTwo:
				curTime = GameProxy.instance.ServerTimeTicksSEC - creatTime - (long)timeList[1][0];
				break;
			default:
				curTime = serverTime;
				break;
			}
			return curTime;
		}
		private void UpdateStatus(SevenDayType vieType)
		{
			long  curTime = GetOpenServerTime (vieType);
			GameData gameData = GameData.GetGameData ();
			//unactivedSevenday
			if (curTime > gameData.sevenDayActiveTime && this.unactivedSevenday [vieType] == false) {
				this.unactivedSevenday [vieType] = true;
				if (this.unactivedSevendayAction != null) {
					this.unactivedSevendayAction (vieType);
				}
			}
			if (curTime > GetRewardTime(vieType) && this.closeSevenday[vieType] == false)
			{
				this.closeSevenday[vieType] = true;
				if (this.closeSevendayAction != null)
				{
					this.closeSevendayAction(vieType);
				}
			}
		}

		public uint GetRewardTime (SevenDayType viewType)
		{
			GameData gameData = GameData.GetGameData ();
			switch (viewType) {
			case SevenDayType.Server:
				// The server type closes at sevenDayActiveOpenTime; per-player types close after
				// their window length (end − start). Example: [86400, 691200] gives 604800.
				return  gameData.sevenDayActiveOpenTime;
			case SevenDayType.IndividualityOne:
				return (uint)((int)timeList [0] [1] - (int)timeList [0] [0]);
			case SevenDayType.IndividualityTwo:
				return (uint)((int)timeList [1] [1] - (int)timeList [1] [0]);
			default:
				return gameData.sevenDayActiveTime;
			}
		}

		/// <summary>
		/// 条状数据
		/// </summary>
		public void InitSevendaysData(List<ClientSevenDayElement> list)
		{
			// Builds the table-based dictionary first, so every configured award has an entry
			// before server statuses are applied.
			if (_sevendaysElementDic == null)
			{
				InitSevendaysData();
			}

			SevendaysElement sevendaysElement = null;
			ClientSevenDayElement csde;
			for (int i = 0, imax = list.Count; i < imax; i++)
			{
				csde = list[i];
				// Indexes missing from the award table are skipped, and no callback fires here,
				// unlike SetSevendaysData.
				if (_sevendaysElementDic.TryGetValue(csde.index, out sevendaysElement))
				{
					sevendaysElement = _sevendaysElementDic[csde.index];
					sevendaysElement.status = csde.status;
					sevendaysElement.step = csde.step;
				}
			}	
		}

		void InitSevendaysData()
		{
			// Creates one element per award row, starting at status 0 and step 0; a repeated
			// sevendaysAwardId would make Add throw.
			_sevendaysElementDic = new Dictionary<uint, SevendaysElement>();
			List<SevendaysAwardData> sevendaysAwardDataList = SevendaysAwardData.GetAllSevendaysAward();
			for (int i = 0, imax = sevendaysAwardDataList.Count; i < imax; i++)
			{
				SevendaysElement se = new SevendaysElement();
				se.index = sevendaysAwardDataList[i].sevendaysAwardId;
				se.status = 0;
				se.step = 0;
				_sevendaysElementDic.Add(se.index, se);
			}
		}



		public void SetHalfSaleData(List<HalfSaleElement> halfSaleElementList,List<HalfSale> halfSaleList){
			this.halfSaleElementList = halfSaleElementList;
			this.halfSaleList = halfSaleList;
		}

		public List<SevendaysElement> GetAllSevendaysData()
		{
			if (_sevendaysElementDic == null)
			{
				InitSevendaysData();
			}
			// The list is new, but it holds the same element objects as the dictionary, so edits
			// made through it change the proxy's state.
			return new List<SevendaysElement>(_sevendaysElementDic.Values);
		}

		public SevendaysElement GetSevendaysDataById(uint id)
		{
			if (_sevendaysElementDic == null)
			{
				InitSevendaysData();
			}
			SevendaysElement se = null;
			// Unknown ids return null.
			_sevendaysElementDic.TryGetValue(id, out se);
			return se;
		}

		public void SetRewardData(uint rewardId, List<ClientSource> clientSourceList)
		{
			List<GameResData> resList = GameResUtil.ParseGameResDataList(clientSourceList);
			// A null or empty parse result shows nothing.
			if (null == resList || resList.Count == 0)
			{
				return;
			}

			// A single hero reward opens GetHeroView with that hero's model; any other single
			// reward, or several rewards, go to GetAwardController.
			if (resList.Count == 1)
			{
				if (resList[0].eGameResType == EGameResType.HERO)
				{
					GetHeroView gethv = UIMgr.instance.Open<GetHeroView>(GetHeroView.m_strPrefabPath);
					gethv.ShowModelInterface(resList[0].subId, EGameResType.HERO, 0);
				}
				else if (resList[0].eGameResType != EGameResType.HERO)
				{
					GetAwardController.instance.SetAwardList(resList);
				}
			}
			else
			{
				GetAwardController.instance.SetAwardList(resList);
			}
		}

		public void SetHaleBuyData(uint retId,uint sevendaysAwardId,List<GameResData> grdList){

			// The ids and resources passed in are not read here; the method only shows the tip and
			// notifies listeners.
			UIMgr.instance.Open<BuySuccessTipsView>("ui/alert/buy_success_tips_view");
			if (this.halfBuyDataUpdate != null) {
				this.halfBuyDataUpdate ();
			}
		}

		public HalfSale GetHalfSaleById(uint sevendaysAwardId){
			HalfSale halfSale = null;
			if (halfSaleList != null) {
				// Linear search that returns the first entry with a matching index, or null when
				// the list is unset or has no match.
				for (int i = 0 ,imax = halfSaleList.Count; i <imax; i++){
					halfSale = halfSaleList [i];
					if (halfSale.index == sevendaysAwardId) {
						return halfSale;
					}
				}
			}
			return null;
		}
		public HalfSaleElement GetHalfSaleElementById(uint achieveId){
			HalfSaleElement hse = null;
			// halfSaleElementList must already be set by SetHalfSaleData, or Count throws.
			for (int i = 0,imax = halfSaleElementList.Count ; i < imax; i++) {
				hse = halfSaleElementList [i];
				if (hse.index == achieveId) {
					return hse;
				}
			}
			return null;
		}


		public void SetSevendaysData(ClientSevenDayElement csde)
		{
			SevendaysElement se = null;
			// Needs _sevendaysElementDic to exist already; only known entries are updated and
			// announced through sevendaysDataUpdate.
			if (_sevendaysElementDic.TryGetValue(csde.index, out se))
			{
				se.status = csde.status;
				se.step = csde.step;

				if (sevendaysDataUpdate != null)
				{
					sevendaysDataUpdate(se.index);
				}
			}
		}

		#region 七日排行

		public void SetSevenDaysRankData(List<ClientSevenDayRank> rankList)
		{
			// Each call replaces all rank data: both dictionaries are cleared and then refilled.
			if (null == _sevendaysRankElementDic)
			{
				_sevendaysRankElementDic = new Dictionary<uint, List<SevenDayRankElement>>();
			}
			else
			{
				_sevendaysRankElementDic.Clear();
			}

			if (null == _timeRemainingDic)
			{
				_timeRemainingDic = new Dictionary<uint, uint>();
			}
			else
			{
				_timeRemainingDic.Clear();
			}

			for (int i = 0, cnt = rankList.Count; i < cnt; i++)
			{
				ClientSevenDayRank csdr = rankList[i];
				List<SevenDayRankElement> sevenDayEleList = new List<SevenDayRankElement>();
				for (int j = 0, jmax = csdr.item.Count; j < jmax; j++)
				{
					ClientSevenDayRankEle record = csdr.item[j];
					SevenDayRankElement sevenDayEle = new SevenDayRankElement();
					sevenDayEle.charid = record.charid;
					sevenDayEle.name = record.name;
					sevenDayEle.rank = record.rank;
					sevenDayEle.value = record.value;
					sevenDayEle.photo = record.photo;
					sevenDayEle.level = record.level;
					sevenDayEleList.Add(sevenDayEle);
				}

				// A day that appears twice in rankList would make Add throw.
				_sevendaysRankElementDic.Add(csdr.day, sevenDayEleList);
				_timeRemainingDic.Add(csdr.day, csdr.seconds);

				// Written inside the loop, so it is refreshed only when rankList is non-empty.
				_getRankServerTime = GameProxy.instance.ServerTimeTicksSEC;
			}

			if (sevenDayRankUpdate != null)
			{
				sevenDayRankUpdate();
			}
		}

		public List<SevenDayRankElement> GetSevenDayRankDataByDay(uint day)
		{
			List<SevenDayRankElement> list;
			// Returns null for a missing day; SetSevenDaysRankData must have run first, or the
			// dictionary is null.
			if (_sevendaysRankElementDic.TryGetValue(day, out list))
			{
				return list;
			} 
			return null;
		}

		/// <summary>
		/// 七天排行榜的当天日期
		/// </summary>
		public uint GetCurrentDay (SevenDayType  viewType)
		{
			long  creatTime = (long)GameProxy.instance.PlayerInfo.createTime;
			long  curTime;
			switch (viewType) {
			case SevenDayType.Server:
				curTime = GetOpenServerTime (viewType);
				break;
			case SevenDayType.IndividualityOne:
				curTime = GameProxy.instance.ServerTimeTicksSEC - creatTime - (long)timeList[0][0];
				break;
			case SevenDayType.IndividualityTwo:
				curTime = GameProxy.instance.ServerTimeTicksSEC - creatTime - (long)timeList[1][0];
				break;
			default:
				curTime = GetOpenServerTime (viewType);
				break;
			}
			uint secPerDay = 24 * 60 * 60;
			// Ceiling division by one day: 1 to 86400 seconds is day 1, and 200000 seconds is day
			// 3. The result is then clamped to 1..7, so zero or negative time gives day 1.
			uint day = (uint)(curTime % secPerDay == 0 ? (curTime / secPerDay) : (curTime / secPerDay + 1));
			if (day < 1) {
				day = 1;
			}
			if (day > 7) {
				day = 7;
			}
			return day;
		}

		public bool IsEndBySevendaysAwardData(SevenDayType  viewType,SevendaysAwardData awardData){
			// The server type compares overTime with elapsed open-server time; per-player types
			// compare absolute server seconds with createTime + overTime. Other types return
			// false.
			long  serverTime = this._systemTimeTicks + (GameProxy.instance.ServerTimeTicksSEC - this._systemTimeMark);
			long  creatTime = (long)GameProxy.instance.PlayerInfo.createTime;
			bool isEnd = false;
			switch (viewType) {
			case SevenDayType.Server:
				isEnd =  awardData.overTime <= serverTime;
				break;
			case SevenDayType.IndividualityOne:
				isEnd = GameProxy.instance.ServerTimeTicksSEC >= awardData.overTime + creatTime;
				break;
			case SevenDayType.IndividualityTwo:
				isEnd = GameProxy.instance.ServerTimeTicksSEC >= awardData.overTime + creatTime;
				break;
			}
			return isEnd ;
		}
		public byte GetTipsDays(SevenDayType  viewType){
			byte days = 0;
			uint curDay = this.GetCurrentDay (viewType);
			// Bit i is set when day i+1 has any flagged tab; only days up to the current day are
			// checked, so at most seven bits.
			for ( int i = 0; i < curDay; i++){
				if ((this.GetTipsTagsByDayId ((uint)i + 1 ,viewType) & 0xFF) > 0) {
					days = (byte)(days|( 1 << i ));
				}
			}
			return days;
		}
		public byte GetTipsTagsByDayId(uint dayId ,SevenDayType viewType){
			byte tag = 0;
			List<SevendaysTabsData> sevendaysTabsDataList = SevendaysTabsData.GetSevendaysDataByDay (dayId , (uint)this.GetTypeId (viewType));
			for (int i = 0, imax = sevendaysTabsDataList.Count; i < imax; i++) {
				SevendaysTabsData sevendaysDataTabs = sevendaysTabsDataList [i];
				List<SevendaysAwardData> sad = SevendaysAwardData.GetSevendaysAwardDataByTabId (sevendaysDataTabs.tabId , (uint)this.GetTypeId (viewType));
				// Maps tabId to a position from 1 to 4, for example 5 gives 1 and 8 gives 4;
				// position 4 is checked against half-sale data.
				uint type = sevendaysDataTabs.tabId % 4 == 0 ? 4 : sevendaysDataTabs.tabId % 4;
				if (type == 4) {
					SevendaysAwardData sevendaysAward = sad [0];
					HalfSale halfSale = instance.GetHalfSaleById (sevendaysAward.sevendaysAwardId);
					SevendaysElement se = this.GetSevendaysDataById (sevendaysAward.sevendaysAwardId);
					// Flagged only while the unactivated flag for this type is still false and the
					// award's status is not 2. The server type also needs halfSale.number minus
					// the award's num to be above 0.
					if(unactivedSevenday[viewType] == false && sevendaysAward != null &&sevendaysAward != null ){
			         	if (se.status != 2) {
							if ((viewType == SevenDayType.Server && halfSale != null && halfSale.number - sevendaysAward.num > 0)||viewType != SevenDayType.Server) {
								tag = (byte)(tag | (1 << i));
							}
						}
					}
				} else {
					// Other tabs are flagged when any of their awards has status 1.
					for (int j = 0 ,jmax = sad.Count; j < jmax; j++) {
						SevendaysAwardData sevendaysAward = sad [j];
						SevendaysElement se = this.GetSevendaysDataById (sevendaysAward.sevendaysAwardId);
						if (se.status == 1) {
							tag = (byte)(tag | (1 << i));
						}
					}
				}
			}
			return tag;
		}
		internal void DailyRefresh()
		{
			if (this.DailyRefreshHandler != null) {
				this.DailyRefreshHandler ();
			}
		}

		public long GetRankTimerByDay(uint curDay)
		{
			long time = 0;
			// A missing day counts as 0 seconds, so the result is zero or less.
			if (this._timeRemainingDic.ContainsKey(curDay))
			{
				time = this._timeRemainingDic[curDay];
			}
			long serverTime = GameProxy.instance.ServerTimeTicksSEC;
			// Example: 3600 seconds reported and 600 seconds passed since receipt gives 3000.
			return time - (serverTime - _getRankServerTime);
		}

		/// <summary>
		/// 每个阶段的时间区间
		/// </summary>
		/// <returns>The individuality list.</returns>
		public List<int> GetIndividualityList ()
		{
			// Rebuilds all three parallel lists on every call, which changes what GetTypeId,
			// GetRewardTime and GetLabelWordsIdByIndex return.
			timeList = new List<List<int>> ();
			dayList = new List<int> ();
			idList = new List<int> ();
			long serverTime = GameProxy.instance.ServerTimeTicksSEC;
			long creatTime = (long)GameProxy.instance.PlayerInfo.createTime;
			Dictionary<int,List<int>> timeXml = GameData.GetGameData ().SingleSevenDayActiveTime;
			long  curTime = serverTime - creatTime;
			// Windows are visited in the dictionary's key order; idList keeps each window's
			// position in that order, and GetLabelWordsIdByIndex uses it.
			List<int> ids = new List<int> (timeXml.Keys);
			List<int> res = new List<int> ();
			for (int i = 0 ,imax = ids.Count; i <imax; i++){
				List<int> timeLimit;
				timeXml.TryGetValue (ids [i],out timeLimit);
				// The window is (start, end], so an age exactly equal to the start does not
				// qualify.
				if (curTime > timeLimit [0] && curTime <= timeLimit[1]) {
					res.Add (ids[i]);
					timeList.Add (timeLimit);
					dayList.Add (ids [i]);
					idList.Add (i);
				}
			}
			return res;
		}
		public uint GetLabelWordsIdByIndex(int id){
             GameData gameData = GameData.GetGameData ();
		     // id 0 or 1 picks the window, and SevenDayWords is indexed by that window's position
		     // in key order.
		     return gameData.SevenDayWords [this.idList [id]];
		}

		public int GetTypeId (SevenDayType  viewType){
			int typeId = 0;
			switch (viewType) {
			case SevenDayType.Server:
				typeId = 0;
				break;
			case SevenDayType.IndividualityOne:
				// For per-player types, the type id is the window's key; the server type uses 0.
				// Table lookups filter on this value.
				typeId = dayList[0];
				break;
			case SevenDayType.IndividualityTwo:
				typeId = dayList[1];
				break;
			default:
				typeId = 0;
				break;
			}
			return typeId;
		}

		public string GetRankTimerStrByDay(uint curDay)
		{
			long time = GetRankTimerByDay(curDay);
			// Zero or negative remaining time shows the ended text.
			if (time <= 0)
			{
				return Language.GetLanguageById(135000024);
			}
			else if (time > 86400)//理论上来讲 此函数 不应该返回大于等于 86400即 一天的 字符串 此处 加防错
			{
				return Language.GetLanguageById(135000026);
			}
			return TimeUtil.FormatTimeToDHMSCN(time);
		}
		#endregion
	}
	public class SevendaysElement
	{
		public uint index;
		public uint status;
		public uint step;
	}

	/// <summary>
	/// 全服礼包信息
	/// </summary>
	public class HalfSale
	{
		public uint  index;
		public uint  number;
	}

	public class HalfSaleElement
	{
		public uint index;
		public GameResData get;
		public GameResData cost;
	}

	public class SevenDayRankElement
	{
		public uint rank;
		public ulong charid;
		public string name;
		public uint value;
		public uint photo;
		public uint level;
	}
}
