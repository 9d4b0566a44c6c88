/*
 * Keeps the client-side state for team raid battles (the room list, the local player's team,
 * pending join requests, boss timing, and queued and summed rewards) and tells UI listeners about
 * changes through public delegate fields. Server data arrives as ClientRaidTeamArmy objects and is
 * turned into TeamBattleRoomInfo or TeamBattlePlayerInfo before it is stored in dictionaries. Each
 * store is followed by a call to the matching handler, if one is assigned. Timing state works in
 * two units: battle start uses whole server seconds, and boss time uses 100-nanosecond ticks,
 * where one second is 10,000,000 ticks. Boss HP display reads a snapshot taken by SetTempTime, not
 * the live values.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using UnityEngine;
using MDebug = GameBase.MDebug;

namespace Zenlavio.TeamBattle.Model
{
	internal class TeamBattleProxy : MonoBehaviour
	{
		/// <summary>
		/// Sets up the single shared instance and creates every collection. A second
		/// TeamBattleProxy component throws here, because instance is already set.
		/// </summary>
		private void Awake()
		{
			if (TeamBattleProxy.instance != null)
			{
				throw new Exception("TeamBattleProxy must be singleton");
			}
			TeamBattleProxy.instance = this;
			this._teamRoomDic = new Dictionary<ulong, TeamBattleRoomInfo>();
			this._teamMemberDic = new Dictionary<ulong, TeamBattlePlayerInfo>();
			this._requestDic = new Dictionary<ulong, TeamBattlePlayerInfo>();
			this._rewardDic = new Dictionary<uint, GameResData>();
			this._boxRewardList = new List<List<ClientSource>>();
		}

		public Dictionary<ulong, TeamBattlePlayerInfo> TeamMemberDic
		{
			get { return this._teamMemberDic; }
		}

		public Dictionary<ulong, TeamBattlePlayerInfo> RequestDic
		{
			get { return this._requestDic; }
			set { this._requestDic = value; }
		}

		public uint RoomId
		{
			get { return this._roomId; }
			set { this._roomId = value; }
		}

		/// <summary>
		/// Stores a countdown length in seconds and the server second it started, so that
		/// GetBattleStartNT can derive the time left later.
		/// </summary>
		public void SetBattleStartNT(uint needTime)
		{
			this._battleStartNT = needTime;
			this._battleStartST = GameProxy.instance.ServerTimeTicksSEC;
			if (this.battleTimerStartHandler != null)
			{
				this.battleTimerStartHandler();
			}
		}

		/// <summary>
		/// Returns the seconds left as length minus elapsed, never below zero. For example, with
		/// needTime 10 and 3 seconds elapsed since SetBattleStartNT, it returns 7; after 12 seconds
		/// it returns 0.
		/// </summary>
		public int GetBattleStartNT()
		{
			int num = (int)(GameProxy.instance.ServerTimeTicksSEC - this._battleStartST);
			int num2 = (int)this._battleStartNT - num;
			int result;
			if (num2 > 0)
			{
				result = num2;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Converts teamArmy.needTime from seconds to ticks. With addServerInterval,
		/// _serverInterval becomes the full length minus the time the server still allows until
		/// endTime. For example, needTime 60 with endTime 45 seconds from now gives an interval of
		/// 15 seconds in ticks.
		/// </summary>
		public bool SetKillBossNT(ClientRaidTeamArmy teamArmy, bool addServerInterval)
		{
			this._killBossNT = (long)((ulong)teamArmy.needTime * 10000000UL);
			if (addServerInterval)
			{
				this._serverInterval = this._killBossNT -
				                       ((long)teamArmy.endTime * 10000000L -
				                        GameProxy.instance.ServerTimeTicks100NS);
			}
			else
			{
				this._serverInterval = 0L;
			}
			this._getBossHpST = GameProxy.instance.ServerTimeTicks100NS;
			return true;
		}

		/// <summary>
		/// Copies the live boss timing into the snapshot that GetBossHpScale reads. Until this
		/// runs, the scale is built from whatever snapshot was taken before.
		/// </summary>
		public bool SetTempTime()
		{
			this._tempGetBossHpST = this._getBossHpST;
			this._tempServerInterval = this._serverInterval;
			this._tempKillBossNT = this._killBossNT;
			return true;
		}

		/// <summary>
		/// Subtracts the ticks elapsed since the last reset, plus _serverInterval, from the kill
		/// time, then restarts the reference point. Continuing the example from SetKillBossNT, an
		/// immediate call turns 60 seconds into 45. The result is kept at least 1 tick.
		/// </summary>
		public void ResetKillBossNeedTime()
		{
			long num = GameProxy.instance.ServerTimeTicks100NS - this._getBossHpST + this._serverInterval;
			this._killBossNT -= num;
			if (this._killBossNT <= 0L)
			{
				this._killBossNT = 1L;
			}
			this._getBossHpST = GameProxy.instance.ServerTimeTicks100NS;
		}

		/// <summary>
		/// Gives the fraction of boss time left, taken from the snapshot: it returns 1 while the
		/// bar is hidden and 0 when the snapshot length is zero, which avoids dividing by zero. For
		/// example, with a 60-second snapshot, a 15-second interval and 15 seconds elapsed, it
		/// returns (60 - 30) / 60 = 0.5.
		/// </summary>
		public float GetBossHpScale()
		{
			float result;
			if (!this._showHpBar)
			{
				result = 1f;
			}
			else
			{
				if (this._tempKillBossNT == 0L)
				{
					result = 0f;
				}
				else
				{
					long num = GameProxy.instance.ServerTimeTicks100NS - this._tempGetBossHpST +
					           this._tempServerInterval;
					long num2 = this._tempKillBossNT - num;
					long num3 = num2 <= 0L ? 0L : num2;
					float num4 = (float)num3 / (float)this._tempKillBossNT;
					result = num4;
				}
			}
			return result;
		}

		public bool BattleTimerStop()
		{
			if (this.battleTimerStopHandler != null)
			{
				this.battleTimerStopHandler();
			}
			return true;
		}

		public Dictionary<ulong, TeamBattleRoomInfo> GetRoomListDic()
		{
			return this._teamRoomDic;
		}

		/// <summary>
		/// Must run before IsCaptain, ImLeader, GetFriendList, GetClearBtnVisible or the boss
		/// getters, which read myTeamRoomInfo without a null check.
		/// </summary>
		public void SetMyTeamRoomInfo(ClientRaidTeamArmy raidTeamArmy)
		{
			this.myTeamRoomInfo = new TeamBattleRoomInfo(raidTeamArmy);
		}

		public void CreateMyTeamRoom()
		{
			if (this.createRoomHandler != null)
			{
				this.createRoomHandler(this._teamMemberDic);
			}
		}

		/// <summary>
		/// Rebuilds the request dictionary from scratch from the applicant list. A listener that
		/// kept the earlier dictionary still holds the old instance, so RequestDic or the handler
		/// argument must be read again.
		/// </summary>
		public void ShowAddRequest(ClientRaidTeamArmy raidTeamArmy)
		{
			this._requestDic = new Dictionary<ulong, TeamBattlePlayerInfo>();
			int i = 0;
			int count = raidTeamArmy.applyPlayer.Count;
			while (i < count)
			{
				TeamBattlePlayerInfo teamBattlePlayerInfo = new TeamBattlePlayerInfo(raidTeamArmy.applyPlayer[i]);
				this.AddRequesterToDic(teamBattlePlayerInfo);
				i++;
			}
			if (this.addRequestHanler != null)
			{
				this.addRequestHanler(this._requestDic);
			}
		}

		/// <summary>
		/// Adds or replaces a request keyed by charId, so a repeated applicant keeps only the
		/// newest entry.
		/// </summary>
		public bool AddRequesterToDic(TeamBattlePlayerInfo requestPlayer)
		{
			if (this._requestDic.ContainsKey(requestPlayer.crti.charId))
			{
				this.RemoveRequesterToDic(requestPlayer.crti.charId);
			}
			this._requestDic.Add(requestPlayer.crti.charId, requestPlayer);
			return true;
		}

		public bool RemoveRequesterToDic(ulong key)
		{
			TeamBattlePlayerInfo teamBattlePlayerInfo;
			bool result;
			if (this._requestDic.TryGetValue(key, out teamBattlePlayerInfo))
			{
				this._requestDic.Remove(key);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// When the key is already present, the old member goes through RemoveMemberFromRoom first.
		/// That fires the removal handlers and the leave chat line before the join handlers and
		/// join line, so a replacement shows up as leave, then join.
		/// </summary>
		public bool AddMemberToRoom(ulong key, TeamBattlePlayerInfo teamBattleMemberInfo)
		{
			if (this._teamMemberDic.ContainsKey(key))
			{
				this.RemoveMemberFromRoom(key);
			}
			this._teamMemberDic.Add(key, teamBattleMemberInfo);
			if (this.addMemberHandler != null)
			{
				this.addMemberHandler(teamBattleMemberInfo);
			}
			if (this.addTeamBattlePlayerInfoHandler != null)
			{
				this.addTeamBattlePlayerInfoHandler(teamBattleMemberInfo);
			}
			if (this.addTeamChatHandler != null)
			{
				string text = Language.GetLanguageById(14500303U, new object[]
				{
					System.Text.Encoding.UTF8.GetString(teamBattleMemberInfo.crti.charName)
				});
				this.addTeamChatHandler(text, false);
			}
			return true;
		}

		/// <summary>
		/// Posts the leave message before removing the entry, while the name is still at hand, then
		/// notifies both removal listeners with the key. It returns false, and notifies no one,
		/// when the key is absent.
		/// </summary>
		public bool RemoveMemberFromRoom(ulong key)
		{
			TeamBattlePlayerInfo teamBattlePlayerInfo;
			bool result;
			if (this._teamMemberDic.TryGetValue(key, out teamBattlePlayerInfo))
			{
				if (this.addTeamChatHandler != null)
				{
					string text = Language.GetLanguageById(14500304U, new object[]
					{
						System.Text.Encoding.UTF8.GetString(teamBattlePlayerInfo.crti.charName)
					});
					this.addTeamChatHandler(text, false);
				}
				this._teamMemberDic.Remove(key);
				if (this.removeMemberHandler != null)
				{
					this.removeMemberHandler(key);
				}
				if (this.removeTeamBattlePlayerInfoHandler != null)
				{
					this.removeTeamBattlePlayerInfoHandler(key);
				}
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Replaces the whole room list. Rooms are keyed by leaderId, so when two rooms share a
		/// leader, the later one in the list wins. The listener gets the proxy's own dictionary,
		/// not a copy.
		/// </summary>
		public bool AddRoomToDic(List<ClientRaidTeamArmy> roomList)
		{
			MDebug.Log("获取房间列表");
			this._teamRoomDic.Clear();
			int i = 0;
			int count = roomList.Count;
			while (i < count)
			{
				TeamBattleRoomInfo teamBattleRoomInfo = new TeamBattleRoomInfo(roomList[i]);
				if (this._teamRoomDic.ContainsKey(teamBattleRoomInfo.leaderId))
				{
					this.RemoveRoomFromList(teamBattleRoomInfo.leaderId);
				}
				this._teamRoomDic.Add(teamBattleRoomInfo.leaderId, teamBattleRoomInfo);
				i++;
			}
			if (this.addRoomListHandler != null)
			{
				this.addRoomListHandler(this._teamRoomDic);
			}
			return true;
		}

		public bool RemoveRoomFromList(ulong key)
		{
			TeamBattleRoomInfo teamBattleRoomInfo;
			bool result;
			if (this._teamRoomDic.TryGetValue(key, out teamBattleRoomInfo))
			{
				this._teamRoomDic.Remove(key);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// The dispose handlers run before the state is cleared, so they can still read the team
		/// and its members. Afterwards myTeamRoomInfo is null. The room list and the reward data
		/// are kept.
		/// </summary>
		public bool TeamCancel()
		{
			if (this.disposeTeamBattleHandler != null)
			{
				this.disposeTeamBattleHandler();
			}
			if (this.disposeRoomHandler != null)
			{
				this.disposeRoomHandler();
			}
			this.myTeamRoomInfo = null;
			this._teamMemberDic.Clear();
			this._requestDic.Clear();
			return true;
		}

		public bool CreateBattleRoom(ClientRaidTeamArmy teamArmy)
		{
			if (this.createTeamBattleHandler != null)
			{
				this.createTeamBattleHandler(teamArmy);
			}
			return true;
		}

		public bool ResetBattleData(ClientRaidTeamArmy teamArmy)
		{
			if (this.changeTeamBattleMonsterHandler != null)
			{
				this.changeTeamBattleMonsterHandler(teamArmy.monsterIndex, teamArmy.maxhealth, teamArmy.needTime,
					(ushort)teamArmy.count);
			}
			return true;
		}

		public void ShowUnableToGetRewards()
		{
			if (this.addTeamChatHandler != null)
			{
				string languageById = Language.GetLanguageById(14500308U, new object[0]);
				this.addTeamChatHandler(languageById, false);
			}
		}

		/// <summary>
		/// True only for the leader of the current team, as recorded in myTeamRoomInfo.
		/// </summary>
		public bool IsCaptain(ulong charid)
		{
			return charid == this.myTeamRoomInfo.leaderId;
		}

		public bool ImLeader
		{
			get { return this.myTeamRoomInfo.leaderId == GameProxy.instance.PlayerInfo.charId; }
		}

		public bool AddHeroHpBar()
		{
			this._showHpBar = true;
			this.ResetKillBossNeedTime();
			return true;
		}

		public void ResetHPBar()
		{
			if (this.addHeroHpBarHandler != null)
			{
				this.addHeroHpBarHandler();
			}
		}

		public bool RemoveHeroHpBar()
		{
			this._showHpBar = false;
			if (this.removeHeroHpBarHandler != null)
			{
				this.removeHeroHpBarHandler();
			}
			return true;
		}

		public uint GetOpenLevel()
		{
			FunctionData functionData = FunctionData.GetFunctionData(73U);
			return functionData.playerLevel;
		}

		/// <summary>
		/// Returns the integer average of the values, truncated. For example, 100 and 250 give 350
		/// / 2 = 175. An empty list gives 0, and the count check happens before the division.
		/// </summary>
		public uint GetFightingCacpcity(List<uint> friendIndoList)
		{
			uint num = 0U;
			int i = 0;
			int count = friendIndoList.Count;
			while (i < count)
			{
				num += friendIndoList[i];
				i++;
			}
			if (count == 0)
			{
				return 0U;
			}
			return num / (uint)friendIndoList.Count;
		}

		public List<ClientRaidTeamInfo> GetFriendList()
		{
			return this.myTeamRoomInfo.friendList;
		}

		/// <summary>
		/// Shows the button only to the local player when they lead the team, and never for the
		/// leader's own entry.
		/// </summary>
		public bool GetClearBtnVisible(ulong charid)
		{
			bool result;
			if (charid != this.myTeamRoomInfo.leaderId &&
				GameProxy.instance.PlayerInfo.charId == this.myTeamRoomInfo.leaderId)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public uint GetBossHp
		{
			get { return this.myTeamRoomInfo.bossHp; }
		}

		public uint GetNeedTime
		{
			get { return this.myTeamRoomInfo.needTime; }
		}

		public uint GetBossId
		{
			get { return this.myTeamRoomInfo.monsterId; }
		}

		public uint GetCount
		{
			get { return this.myTeamRoomInfo.count; }
		}

		/// <summary>
		/// Looks up the team size for RoomId in the TeamBattleData table, so RoomId must be set
		/// first.
		/// </summary>
		public uint GetTotalCount()
		{
			return TeamBattleData.GetTeamBattleDataByid(this.RoomId).team;
		}

		public int GetFriendCount()
		{
			int count;
			if (this._teamMemberDic != null)
			{
				count = this._teamMemberDic.Count;
			}
			else
			{
				count = 0;
			}
			return count;
		}

		public ulong GetLeaderId()
		{
			ulong result;
			if (this.myTeamRoomInfo != null)
			{
				result = this.myTeamRoomInfo.leaderId;
			}
			else
			{
				result = 0UL;
			}
			return result;
		}

		public bool ShowBox
		{
			get { return this._showBox; }
			set { this._showBox = value; }
		}

		/// <summary>
		/// Box rewards form a first-in, first-out queue: new lists go to the end, and
		/// GetShowBoxRewardList and ShowBoxReward both use the front entry.
		/// </summary>
		public bool AddRewardToList(List<ClientSource> sourceList)
		{
			this._boxRewardList.Add(sourceList);
			return true;
		}

		/// <summary>
		/// Posts the front entry to chat and adds it to the totals before dropping it from the
		/// queue. An empty queue does nothing.
		/// </summary>
		public void ShowBoxReward()
		{
			if (this._boxRewardList.Count > 0)
			{
				this.SetTeamBattleReward(this._boxRewardList[0], 14500310U);
				this._boxRewardList.RemoveAt(0);
			}
		}

		public List<GameResData> GetShowBoxRewardList()
		{
			List<GameResData> result;
			if (this._boxRewardList.Count > 0)
			{
				List<GameResData> list = GameResUtil.ParseGameResDataList(this._boxRewardList[0], null);
				result = list;
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// An empty list returns false and changes nothing. Otherwise it posts two chat lines, a
		/// heading text and then the formatted rewards with showEffect set. The totals are added to
		/// whether or not a chat listener exists.
		/// </summary>
		public bool SetTeamBattleReward(List<ClientSource> sourceList, uint languageId)
		{
			bool result;
			if (sourceList.Count == 0)
			{
				result = false;
			}
			else
			{
				if (this.addTeamChatHandler != null)
				{
					this.addTeamChatHandler(Language.GetLanguageById(languageId, new object[0]), false);
					this.addTeamChatHandler(this.GetRewardString(sourceList), true);
				}
				this.AddRewardToDic(sourceList);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Each item goes to addRewardHandler before it is added to the totals. When an item
		/// becomes a new entry, that same GameResData object is stored, so a listener that keeps it
		/// will see its count grow on later matching rewards.
		/// </summary>
		private void AddRewardToDic(List<ClientSource> sourceList)
		{
			int i = 0;
			int count = sourceList.Count;
			while (i < count)
			{
				GameResData gameResData = new GameResData();
				ClientSource clientSource = sourceList[i];
				uint sourceNum = clientSource.sourceNum;
				gameResData.subId = clientSource.sourceId;
				gameResData.count = sourceNum;
				gameResData.eGameResType = (EGameResType)clientSource.sourceType;
				if (this.addRewardHandler != null)
				{
					this.addRewardHandler(gameResData);
				}
				GameResData gameResData2;
				// Totals are keyed by sourceId only. A matching id with a different resource type
				// replaces the existing entry.
				if (this._rewardDic.TryGetValue(gameResData.subId, out gameResData2) &&
				    gameResData2.eGameResType == gameResData.eGameResType)
				{
					this._rewardDic[gameResData.subId].count += sourceNum;
				}
				else
				{
					this._rewardDic[gameResData.subId] = gameResData;
				}
				i++;
			}
		}

		/// <summary>
		/// Builds one NGUI color-tagged piece per item, as "[color]NamexN[-],", joined with no
		/// separator, and keeps the final comma. For example, two items give
		/// "[c1]Ax3[-],[c2]Bx1[-],". An empty list gives an empty string.
		/// </summary>
		private string GetRewardString(List<ClientSource> sourceList)
		{
			string text = string.Empty;
			int i = 0;
			int count = sourceList.Count;
			while (i < count)
			{
				GameResData gameResData = new GameResData();
				gameResData.subId = sourceList[i].sourceId;
				gameResData.count = sourceList[i].sourceNum;
				gameResData.eGameResType = (EGameResType)sourceList[i].sourceType;
				Color gameResColor = GameResUtil.GetGameResColor(gameResData);
				string text2 = NGUIText.EncodeColor(gameResColor);
				string text3 = text;
				string text4 = string.Concat(text3, "[", text2, "]", GameResUtil.GetGameResName(gameResData), "x",
					sourceList[i].sourceNum, "[-],");
				text = text4;
				i++;
			}
			return text;
		}

		/// <summary>
		/// Inserts or replaces a single room keyed by its leader and passes only that room to the
		/// update listener, unlike AddRoomToDic, which replaces the whole list.
		/// </summary>
		public void SetRoomHandler(ClientRaidTeamArmy clientRaidTeamArmy)
		{
			TeamBattleRoomInfo teamBattleRoomInfo = new TeamBattleRoomInfo(clientRaidTeamArmy);
			if (this._teamRoomDic.ContainsKey(teamBattleRoomInfo.leaderId))
			{
				this.RemoveRoomFromList(teamBattleRoomInfo.leaderId);
			}
			this._teamRoomDic.Add(teamBattleRoomInfo.leaderId, teamBattleRoomInfo);
			if (this.updateRoomHandler != null)
			{
				this.updateRoomHandler(teamBattleRoomInfo);
			}
		}

		public void ResetRewardData()
		{
			if (this._rewardDic != null)
			{
				this._rewardDic.Clear();
			}
		}

		public Dictionary<uint, GameResData> GetRewardDic()
		{
			Dictionary<uint, GameResData> result;
			if (this._rewardDic != null)
			{
				result = this._rewardDic;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public int GetBoxRewardNumber()
		{
			int count;
			if (this._boxRewardList != null)
			{
				count = this._boxRewardList.Count;
			}
			else
			{
				count = 0;
			}
			return count;
		}

		/// <summary>
		/// Set by Awake. Other code reaches the proxy only through this field.
		/// </summary>
		public static TeamBattleProxy instance;

		/// <summary>
		/// Each handler field holds at most one listener, assigned by the UI. A null field means
		/// nobody is listening, and every call site checks for that first.
		/// </summary>
		public TeamBattleProxy.AddRoomListHandler addRoomListHandler;

		public TeamBattleProxy.CreateRoomHandler createRoomHandler;

		public TeamBattleProxy.UpdateRoomHandler updateRoomHandler;

		public TeamBattleProxy.DisposeRoomHandler disposeRoomHandler;

		public TeamBattleProxy.AddMemberHandler addMemberHandler;

		public TeamBattleProxy.RemoveMemberHandler removeMemberHandler;

		public TeamBattleProxy.BattleTimerStartHandler battleTimerStartHandler;

		public TeamBattleProxy.BattleTimerStopHandler battleTimerStopHandler;

		public TeamBattleProxy.AddTeamChatHandler addTeamChatHandler;

		public TeamBattleProxy.AddRewardHandler addRewardHandler;

		public TeamBattleProxy.AddRequestHandler addRequestHanler;

		public TeamBattleProxy.AddHeroHpBarHandler addHeroHpBarHandler;

		public TeamBattleProxy.RemoveHeroHpBarHandler removeHeroHpBarHandler;

		private Dictionary<ulong, TeamBattlePlayerInfo> _teamMemberDic;

		private Dictionary<ulong, TeamBattleRoomInfo> _teamRoomDic;

		/// <summary>
		/// The team the local player is in. It is null until SetMyTeamRoomInfo runs and again after
		/// TeamCancel.
		/// </summary>
		private TeamBattleRoomInfo myTeamRoomInfo;

		private Dictionary<uint, GameResData> _rewardDic;

		/// <summary>
		/// Pending join requests keyed by applicant charId.
		/// </summary>
		private Dictionary<ulong, TeamBattlePlayerInfo> _requestDic;

		/// <summary>
		/// Queued reward lists waiting to be shown from the box, oldest first.
		/// </summary>
		private List<List<ClientSource>> _boxRewardList;

		private uint _roomId;

		/// <summary>
		/// The server second at which the battle-start countdown began.
		/// </summary>
		private long _battleStartST;

		private uint _battleStartNT;

		/// <summary>
		/// The tick at which boss time was last measured. It is the reference point for
		/// ResetKillBossNeedTime.
		/// </summary>
		private long _getBossHpST;

		/// <summary>
		/// Boss time left in ticks. ResetKillBossNeedTime keeps it at least 1.
		/// </summary>
		private long _killBossNT;

		/// <summary>
		/// Extra ticks, from the server's endTime, that are subtracted on every measurement. It is
		/// zero unless addServerInterval was set.
		/// </summary>
		private long _serverInterval;

		/// <summary>
		/// Snapshot copies of the three boss timing fields, set together by SetTempTime.
		/// </summary>
		private long _tempGetBossHpST;

		private long _tempKillBossNT;

		private long _tempServerInterval;

		public TeamBattleProxy.AddTeamBattlePlayerInfoHandler addTeamBattlePlayerInfoHandler;

		public TeamBattleProxy.RemoveTeamBattlePlayerInfoHandler removeTeamBattlePlayerInfoHandler;

		public TeamBattleProxy.DisposeTeamBattleHandler disposeTeamBattleHandler;

		public TeamBattleProxy.CreateTeamBattleHandler createTeamBattleHandler;

		public TeamBattleProxy.ChangeTeamBattleMonsterHandler changeTeamBattleMonsterHandler;

		private bool _showHpBar = false;

		private bool _showBox = false;

		public delegate void AddRoomListHandler(Dictionary<ulong, TeamBattleRoomInfo> roomList);

		public delegate void CreateRoomHandler(Dictionary<ulong, TeamBattlePlayerInfo> MemberInfoDic);

		public delegate void UpdateRoomHandler(TeamBattleRoomInfo roomInfo);

		public delegate void DisposeRoomHandler();

		public delegate void AddMemberHandler(TeamBattlePlayerInfo teamBattlePlayerInfo);

		public delegate void RemoveMemberHandler(ulong key);

		public delegate void BattleTimerStartHandler();

		public delegate void BattleTimerStopHandler();

		public delegate void AddTeamChatHandler(string rewardStr, bool showEffect);

		public delegate void AddRewardHandler(GameResData gameResData);

		public delegate void AddRequestHandler(Dictionary<ulong, TeamBattlePlayerInfo> requestDic);

		public delegate void AddHeroHpBarHandler();

		public delegate void RemoveHeroHpBarHandler();

		public delegate void AddTeamBattlePlayerInfoHandler(TeamBattlePlayerInfo teamBattlePlayerInfo);

		public delegate void RemoveTeamBattlePlayerInfoHandler(ulong playerCharId);

		public delegate void DisposeTeamBattleHandler();

		public delegate void CreateTeamBattleHandler(object obj);

		public delegate void ChangeTeamBattleMonsterHandler(uint monsterId, uint monsterHp, uint liveSecond, ushort monsterIndex);
	}
}
