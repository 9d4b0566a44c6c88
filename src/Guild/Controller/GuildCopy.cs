/*
 * Handles the server messages for guild map battles: map info, chapter selection, attack replies,
 * battle results and map reward lists. Each handler casts the notification body to its message
 * type, stores the data in GuildProxy or BattleProxy, and then fires the matching GuildController
 * delegates so open views refresh. On a successful attack reply, StartBattle turns the server's
 * monster list into a BattleStartInfo and hands it to GameController. Handlers are live only
 * between RegisterProtocol and RemoveProtocol.
 */
using System;
using System.Collections.Generic;

using MDebug;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Map.Model;
using Zenlavio.Hero.Model;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Guild.Controller
{	
	public class GuildCopy
	{
		public GuildCopy()
		{
		}
		
		/// <summary>
		/// Each id string is paired with one handler. RemoveProtocol must use exactly the same
		/// pairs to detach them, so a new message needs a line in both methods.
		/// </summary>
		public void RegisterProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RegisterObserver(210080.ToString(), LOBBY2CLIENT_GUILDMAPINFO_NTF_Handler);
				Facade.Instance.RegisterObserver(210082.ToString(), LOBBY2CLIENT_SELECTGUILDCHAPTER_RET_Handler);
				Facade.Instance.RegisterObserver(210084.ToString(), LOBBY2CLIENT_ATTACKGUILDMAP_RET_Handler);
				Facade.Instance.RegisterObserver(210088.ToString(), LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET_Handler);
				Facade.Instance.RegisterObserver(210086.ToString(), LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET_Handler);
				Facade.Instance.RegisterObserver(210090.ToString(), LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET_Handler);
			}
		}	

		public void RemoveProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(210080.ToString(), LOBBY2CLIENT_GUILDMAPINFO_NTF_Handler);
				Facade.Instance.RemoveObserver(210082.ToString(), LOBBY2CLIENT_SELECTGUILDCHAPTER_RET_Handler);
				Facade.Instance.RemoveObserver(210084.ToString(), LOBBY2CLIENT_ATTACKGUILDMAP_RET_Handler);
				Facade.Instance.RemoveObserver(210088.ToString(), LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET_Handler);
				Facade.Instance.RemoveObserver(210086.ToString(), LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET_Handler);
				Facade.Instance.RemoveObserver(210090.ToString(), LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET_Handler);
			}
		}

		/// <summary>
		/// The stored map info is applied before the territory list, map info and main reminder are
		/// refreshed, so those views read the new data.
		/// </summary>
		private bool LOBBY2CLIENT_GUILDMAPINFO_NTF_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GuildMapInfo_Ntf;

			GuildProxy.instance.SetGuildMapInfo(body.info);
			
			RefreshMapInfo();
			
			GuildController.instance.RefreshMainReminderStat();

			return true;
        }
        
        /// <summary>
        /// On success the reply body is not read. The callback gets
        /// GuildProxy.instance.CurrentBattleInfo, which must already hold the chosen target.
        /// </summary>
        private bool LOBBY2CLIENT_SELECTGUILDCHAPTER_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_SelectGuildChapter_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS: SetGuildChapterSuccess(); break;
				default: Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); break;
			}

			return true;
		}
		
		private bool LOBBY2CLIENT_ATTACKGUILDMAP_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_AttackGuildMap_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				// The enemy player is null, so enemies come only from the map's stage config and
				// the server monster list.
				case emLobby2ClientErr.L2C_SUCCESS: StartBattle(body.attacked_times, body.monster, body.battle_player, null); break;
				default: 
					Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); 
					// On failure, the controller's fight-button reset delegate is called, if one
					// is set, after the error text is shown.
					if (GuildController.instance.resetMapInfoFightBtn != null)
					{
						GuildController.instance.resetMapInfoFightBtn();
					}
					break;
			}

			return true;
		}
		
		/// <summary>
		/// On success, rewards are parsed into BattleProxy if it exists. Any error opens a confirm
		/// box whose callback reloads the game, and the handler returns false.
		/// </summary>
		private bool LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_AttackGuildMapResult_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS: 
					if (BattleProxy.instance != null)
					{
						BattleProxy.instance.SetRewardGameResDataList(Game.GameResUtil.ParseGameResDataList(body.sources));
					}
					break;
				default: 
					Alert.Confirm(string.Empty, 
					              GameBase.Language.Language.GetLanguageById(body.ret), 
					              Game.GameController.instance.ReLoadGame); 
					return false;
			}

			return true;
		}
		
		/// <summary>
		/// There is no result code to check. The list is stored first, then the rewards view, the
		/// clear-reward callback and the map views are refreshed in that order.
		/// </summary>
		private bool LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GetGuildMapRewardList_Ret;

			GuildProxy.instance.SetMapRewardList(body.item);

			RefreshMapRewards();
			GetClearRewardSuccess();
			RefreshMapInfo();

			return true;
		}
		
		private bool LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_ShowGuildMapRewardList_Ret;

			GuildProxy.instance.SetMapRewardPreviewList(body.sources);

			RefreshMapRewardsPreview();

			return true;
		}

		private void RefreshMapInfo()
		{
			CallRefreshDelegate(GuildController.instance.refreshTerritoryListHandler);
			CallRefreshDelegate(GuildController.instance.refreshMapInfoHandler);
		}

		private void SetGuildChapterSuccess()
		{
			if (GuildController.instance.chooseAttackTargetSuccessHandler != null)
			{
				GuildController.instance.chooseAttackTargetSuccessHandler(GuildProxy.instance.CurrentBattleInfo);
			}
		}
		
		private void RefreshMapRewardsPreview()
		{
			CallRefreshDelegate(GuildController.instance.refreshGuildMapRewardsPreviewHandler);
		}
		
		private void RefreshMapRewards()
		{
			CallRefreshDelegate(GuildController.instance.refreshGuildMapRewardsHandler);
		}
		
		public void GetClearRewardSuccess()
		{
			CallRefreshDelegate(GuildController.instance.receivedClearRewardHandler);
		}

		/// <summary>
		/// Null delegates are skipped, so views that are not open need no registered handler.
		/// </summary>
		private void CallRefreshDelegate(Game.DelegatesDefine.VOID_VOID_delegate dlg)
		{
			if (dlg != null)
			{
				dlg();
			}
		}

		/// <summary>
		/// Records the attack count, builds the battle setup for the current target map, and stores
		/// it in GameController.instance.BattleStartInfo. It does not start the battle itself.
		/// </summary>
		private void StartBattle(uint attackedTimes,
		                         List<GuildMapMonster> list,
		                         ClientBattlePlayer myCbp,
		                         ClientBattlePlayer enemyCbp)
		{
			GameProxy.instance.SetRefreshCount(ERefershType.AttackGuildMapTimes, attackedTimes);

			var data = new BattleStartInfo();
			// The int overload of Range excludes its upper bound, so the seed can be any int
			// except int.MaxValue.
			data.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
			data.mapData = MapData.GetMapData(GuildProxy.instance.CurrentTargetMapID);
			data.mySoldierInfoList = new List<BattleSoldierInfo>();
			data.rewardHeroExp = 0;
			data.rewardGameResDataList = new List<GameResData>();
			data.eMapSubType = EMapSubType.Guild;

			// Fills in the player-side fields of data through ref before the stage config is
			// loaded.
			Zenlavio.Battle.BattleUtil.ParseClientBattlePlayer(myCbp, enemyCbp, ref data, EMapSubType.Guild);

			data.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + data.mapData.mapID);
			
			// If the map has no battle config of its own, a fixed default config is loaded so the
			// steps below still have a stage.
			if (data.battleMapData == null)
			{
				data.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/510010010");
			}
			
			BattleMonsterData bmd;
			// Only the first stage's monster slots are read.
			var enemyBSD = data.battleMapData.battleStageDataList[0];
			var enemyBSI = new List<BattleSoldierInfo>();

			for (sbyte i = 0, len_i = (sbyte)enemyBSD.battleMonsterDataList.Count; i < len_i; i++)
			{
				bmd = enemyBSD.battleMonsterDataList[i];

				// An empty slot (null or monsterId 0) still adds a null entry, so list positions
				// match slot indices.
				if (bmd != null && bmd.monsterId != 0)
				{
					var md = MonsterData.GetMonsterData(bmd);
					BattleSoldierInfo bsi = null;

					// With a server list, each monster takes the hp of the first entry with the
					// same id. For example, slots [A, empty, B] and a list [{A, hp_per 0}, {B,
					// hp_per 50}] give [null, null, B with Hp 50]. A monster with hp_per 0, or
					// with no entry, stays null. An empty server list means a fresh fight at full
					// hpMax.
					if (list.Count > 0)
					{
						var len_j = list.Count;

						for (var j = 0; j < len_j; j++)
						{
							if (list[j].monster_id == md.id)
							{
								if (list[j].hp_per > 0)
								{
									bsi = new BattleSoldierInfo(md, null, null, i, true);
									bsi.Hp = list[j].hp_per;
								}
								break;
							}
						}
					}
					else
					{
						bsi = new BattleSoldierInfo(md, null, null, i, true);
						bsi.Hp = bsi.propertyData.hpMax;
					}

					enemyBSI.Add(bsi);
				}
				else
				{
					enemyBSI.Add(null);
				}
			}

			data.enemyFightingCapacity = data.mapData.recommendFightCapacity;
			data.enemySoldierInfoList = enemyBSI;
            
            GameController.instance.BattleStartInfo = data;
        }
	}
}
