/*
 * Holds the client's server war state as a scene-wide singleton. Most property setters store the
 * value and then invoke an optional callback, so views can react when ServerWarController writes
 * reply data here. The jifen opponent list is sorted whenever it is assigned, and reward tasks are
 * replaced in place by quest id. ServerWarRankData separately loads the rank reward table from CSV
 * once and filters it by rank type.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.ResMgr;
using System;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;
using Zenlavio.Util;

namespace Zenlavio.ServerWar.Model
{
    public class ServerWarProxy : MonoBehaviour
    {
	    #region singleton
	    /// <summary>
	    /// Assigned in Awake; the controller reads and writes all server war state through this
	    /// field.
	    /// </summary>
	    public static ServerWarProxy instance;
	    #endregion

	    #region select country

	    public delegate void SelectedCountryHandler(ECountry eCountry);
	    public SelectedCountryHandler selectedCountryHandler = null;

	    #endregion

	    #region jifen rank
	    /// <summary>
	    /// Optional callbacks for the properties below. Each setter invokes its callback after
	    /// storing the value, passing the new value where the delegate takes a uint.
	    /// </summary>
	    public Action<uint> changeJifenRankHandler = null;
	    public Action<uint> changeZhengbaRankHandler = null;
	    public Action<uint> changeScoreHandler = null;
	    public Action updateIsOpening = null;
	    public Action<TaskInfo> updateRewardStatusHandler = null;
	    public Action updateJifenOpponentsHandler = null;
	    public Action updateZhengbaOpponentsHandler = null;

	    public delegate void UpdateJifenRankDataHandler();
	    public UpdateJifenRankDataHandler updateJifenRankDataHandler = null;

	    public delegate void UpdateZhengbaRankDataHandler();
	    public UpdateZhengbaRankDataHandler updateZhengbaRankDataHandler = null;

        bool _isOpening = false;

	    #endregion

	    #region fields
        /// <summary>
        /// Every assignment fires updateIsOpening, including one that does not change the value.
        /// </summary>
        public bool IsOpening { 
	        set 
	        { 
		        _isOpening = value;
		        if (updateIsOpening != null)
		        {
			        updateIsOpening();
		        }
	        }
	        get
	        {
		        return _isOpening;
	        }
        }

	    #region singleton logic
	    private void Awake()
        {
            // A second component throws here instead of replacing the registered instance.
            if (instance != null) { throw new System.Exception("ServerWarProxy must be singleton"); }
            instance = this;
        }
	    #endregion

	    /// <summary>
	    /// Null until a country is chosen or reported by the server.
	    /// </summary>
	    ECountry _eCountry = ECountry.Null;
	    public ECountry ECountry
	    {
		    set
		    {
			    _eCountry = value;
			    if (selectedCountryHandler != null)
			    {
				    selectedCountryHandler(_eCountry);
			    }
		    }
		    get
		    {
			    return _eCountry;
		    }
	    }

	    /// <summary>
	    /// Written when an attack reply arrives. No callback fires for these two fields.
	    /// </summary>
	    public ECountry myCountryInBattle = ECountry.Null;
	    public ECountry enemyCountryInBattle = ECountry.Null;

	    uint _jifenRank = 0;
	    public uint JifenRank
	    {
		    set
		    {
			    _jifenRank = value;
			    if (changeJifenRankHandler != null)
			    {
				    changeJifenRankHandler(_jifenRank);
			    }
		    }
		    get
		    {
			    return _jifenRank;
		    }
	    }

	    uint _zhengbaRank = 0;
	    public uint ZhengbaRank
	    {
		    set
		    {
			    _zhengbaRank = value;
			    if (changeZhengbaRankHandler != null)
			    {
				    changeZhengbaRankHandler(_zhengbaRank);
			    }
		    }
		    get
		    {
			    return _zhengbaRank;
		    }
	    }
	    
	    uint _score = 0;
	    public uint Score
	    {
		    set
		    {
			    _score = value;
			    if (changeScoreHandler != null)
			    {
				    changeScoreHandler(_score);
			    }
		    }
		    get
		    {
			    return _score;
		    }
	    }

	    uint _serverWarTimes = 0;
	    /// <summary>
	    /// Unlike the ranks and score, this property fires no callback.
	    /// </summary>
	    public uint ServerWarTimes
	    {
		    set
		    {
			    _serverWarTimes = value;
		    }
		    get
		    {
			    return _serverWarTimes;
		    }
	    }

	    /// <summary>
	    /// Null until the first assignment.
	    /// </summary>
	    List<ClientServerWarPlayer> _jifenOpponentList = null;
	    public List<ClientServerWarPlayer> JifenOpponentList
	    {
		    set
		    {
			    _jifenOpponentList = value;
			    // The assigned list itself is sorted, so the caller's list is reordered. Stronger
			    // players come first, and ties fall to the higher charId first. For example,
			    // effects 500, 800 and 800 with charIds 1, 2 and 3 sort as 800/3, 800/2, 500/1. A
			    // null value would throw at this call.
			    _jifenOpponentList.Sort(delegate(ClientServerWarPlayer a, ClientServerWarPlayer b) {
				    if (a.battle_player.effect > b.battle_player.effect)
				    {
					    return -1;
				    }
				    if (a.battle_player.effect < b.battle_player.effect)
				    {
					    return 1;
				    }
				    if (a.battle_player.charId > b.battle_player.charId)
				    {
					    return -1;
				    }
				    if (a.battle_player.charId < b.battle_player.charId)
				    {
					    return 1;
				    }
				    return 0;
			    });
			    if (updateJifenOpponentsHandler != null)
			    {
				    updateJifenOpponentsHandler();
			    }
		    }
		    get
		    {
			    return _jifenOpponentList;
		    }
	    }

	    List<ClientServerWarPlayer> _zhengbaOpponentList = null;
	    public List<ClientServerWarPlayer> ZhengbaOpponentList
	    {
		    set
		    {
			    // Unlike the jifen list, this list is stored in server order, without sorting.
			    _zhengbaOpponentList = value;
			    if (updateZhengbaOpponentsHandler != null)
			    {
				    updateZhengbaOpponentsHandler();
			    }
		    }
		    get
		    {
			    return _zhengbaOpponentList;
		    }
	    }

	    ClientServerWarPlayer _jifenTopPlayerInfoWei = null;
	    /// <summary>
	    /// The top players per country are plain storage with no callbacks.
	    /// </summary>
	    public ClientServerWarPlayer JifenTopPlayerInfoWei
	    {
		    set
		    {
			    _jifenTopPlayerInfoWei = value;
		    }
		    get
		    {
			    return _jifenTopPlayerInfoWei;
		    }
	    }

	    ClientServerWarPlayer _jifenTopPlayerInfoShu = null;
	    public ClientServerWarPlayer JifenTopPlayerInfoShu
	    {
		    set
		    {
			    _jifenTopPlayerInfoShu = value;
		    }
		    get
		    {
			    return _jifenTopPlayerInfoShu;
		    }
	    }

	    ClientServerWarPlayer _jifenTopPlayerInfoWu = null;
	    public ClientServerWarPlayer JifenTopPlayerInfoWu
	    {
		    set
		    {
			    _jifenTopPlayerInfoWu = value;
		    }
		    get
		    {
			    return _jifenTopPlayerInfoWu;
		    }
	    }

	    ClientServerWarPlayer _jifenTopPlayerInfoQunxiong = null;
	    public ClientServerWarPlayer JifenTopPlayerInfoQunxiong
	    {
		    set
		    {
			    _jifenTopPlayerInfoQunxiong = value;
		    }
		    get
		    {
			    return _jifenTopPlayerInfoQunxiong;
		    }
	    }

	    /// <summary>
	    /// Holds the whole reply message. DoRequestJifenRankData treats a non-null value as cached
	    /// data.
	    /// </summary>
	    LOBBY2CLIENT_ServerWarGetScoreRank_Ret _jifenRankData = null;
	    public LOBBY2CLIENT_ServerWarGetScoreRank_Ret JifenRankData
	    {
		    set
		    {
			    _jifenRankData = value;
			    if (updateJifenRankDataHandler != null)
			    {
				    updateJifenRankDataHandler();
			    }
		    }
		    get
		    {
			    return _jifenRankData;
		    }
	    }

	    LOBBY2CLIENT_ServerWarGetFightRank_Ret _zhengbaRankData = null;
	    public LOBBY2CLIENT_ServerWarGetFightRank_Ret ZhengbaRankData
	    {
		    set
		    {
			    _zhengbaRankData = value;
			    if (updateZhengbaRankDataHandler != null)
			    {
				    updateZhengbaRankDataHandler();
			    }
		    }
		    get
		    {
			    return _zhengbaRankData;
		    }
	    }

	    #endregion

	    #region jifen reward

	    /// <summary>
	    /// Starts empty rather than null, so UpdateRewardStatus is a no-op until the list is
	    /// filled.
	    /// </summary>
	    List<TaskInfo> _jifenRewardList = new List<TaskInfo>();
	    public List<TaskInfo> JifenRewardList
	    {
		    set { _jifenRewardList = value; }
		    get { return _jifenRewardList; }
	    }


	    /// <summary>
	    /// Replaces the first entry with the same quest id and notifies once. A task whose id is
	    /// not in the list is dropped without a callback.
	    /// </summary>
	    public void UpdateRewardStatus(TaskInfo taskInfo)
	    {
		    for (int i = 0, imax = _jifenRewardList.Count; i < imax; i++)
		    {
			    if (_jifenRewardList[i].uiId == taskInfo.uiId)
			    {
				    _jifenRewardList[i] = taskInfo;
				    if (updateRewardStatusHandler != null)
				    {
					    updateRewardStatusHandler(taskInfo);
				    }
				    break;
			    }
		    }
	    }
	    #endregion
    }
    /// <summary>
    /// One row of the "config/serverwarrank" table: a rank, a rank type and the rewards for that
    /// rank.
    /// </summary>
    public class ServerWarRankData
    {
        #region ZENLAVIO parse
        /// <summary>
        /// Lazily parsed cache shared by all callers until Clear resets it.
        /// </summary>
        static List<ServerWarRankData> _serverWarRankDataList;

        [CSVElement("id")]
        public uint id;
        [CSVElement("rank")]
        public uint rank;
        [CSVElement("type")]
        public EServerWarRankType type;
        public GameResData[] rewards;

        /// <summary>
        /// Write-only: the CSV parser assigns the raw cell here, and the setter converts it into
        /// the rewards array.
        /// </summary>
        [CSVElement("onlineprize")]
        public string onlineprizeString
        {
            set
            {
                rewards = CSVUtil.ParseGameResData(value);
            }
        }

        /// <summary>
        /// Parses the table on the first call and returns the same cached list afterwards.
        /// </summary>
        public static List<ServerWarRankData> GetServerWarRankDataList()
        {
            if (_serverWarRankDataList == null)
            {
                _serverWarRankDataList = CSVUtil.Parse<ServerWarRankData>("config/serverwarrank");
            }
            return _serverWarRankDataList;
        }

        /// <summary>
        /// Returns a new list, in table order, of the rows whose type matches; an unknown type
        /// yields an empty list.
        /// </summary>
        public static List<ServerWarRankData> GetServerWarRankData(EServerWarRankType type)
        {
            GetServerWarRankDataList();
            List<ServerWarRankData> retList = new List<ServerWarRankData>();
            for (int i = 0, imax = _serverWarRankDataList.Count; i < imax; i++)
            {
                ServerWarRankData swrd = _serverWarRankDataList[i];
                if (swrd.type == type)
                {
                    retList.Add(swrd);
                }
            }

            return retList;
        }

        /// <summary>
        /// Dropping the cache makes the next lookup parse the CSV again.
        /// </summary>
        public static void Clear()
        {
            _serverWarRankDataList = null;
        }

        #endregion
    }
}
