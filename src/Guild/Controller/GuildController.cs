/*
 * Acts as a MonoBehaviour singleton that turns guild UI actions into lobby protocol requests,
 * opens guild views, and passes server-driven changes to views through public delegate fields.
 * Start builds six model objects (base, ritual, copy, territory, tech, war) and registers their
 * protocol handlers. OnDestroy removes those handlers and drops the objects, so any method that
 * reads one of them needs Start to have run first. Each request is built, usually tagged with a
 * command id, and handed to ProtocolProxy; many methods also store the request's key (page, guild
 * id, char id, ritual index, operate type) on a model object so the reply can be matched. Guild
 * state is read through GuildProxy, and static comparers at the end fix the display order of the
 * guild, member, applicant, hero and territory lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameBase.Protocol;
using GameBase.Language;
using Observers.Interfaces;
using Zenlavio.Game;
using static Zenlavio.Game.DelegatesDefine;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.GetAward.Controller;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Item.Model;
using Zenlavio.Hero.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Chat.Controller;
using Zenlavio.Battle.Soldier;
using Zenlavio.Vip.Model;
using Zenlavio.RechargeShop.View;
using Zenlavio.Refresh.Model;
using Zenlavio.Guild.View;

namespace Zenlavio.Guild.Controller
{
	public class GuildController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake and never cleared here; other code reaches the controller through this
		/// field.
		/// </summary>
		public static GuildController instance;

		/// <summary>
		/// Each of these delegate fields is a single subscription point for a view. The controller
		/// invokes them through CallRefreshDelegate, which does nothing when a field is null, so a
		/// view that is not open simply misses the notification.
		/// </summary>
		public VOID_VOID_delegate refreshGuildRitualProgressHandler;
		public VOID_VOID_delegate refreshRitualRewardStatusHandler;
		public VOID_VOID_delegate refreshGuildTextHandler;
		public VOID_VOID_delegate refreshGuildLvExpHandler;
		public VOID_VOID_delegate refreshGuildLeaderHandler;
		public VOID_VOID_delegate refreshMyPositionHandler;
		public VOID_VOID_delegate refreshGuildListHandler;
		public VOID_VOID_delegate joinedGuildHandler;
		public VOID_VOID_delegate leftGuildHandler;
		public VOID_VOID_delegate refreshGuildApprovalHandler;
		public VOID_VOID_delegate approvalSuccessHandler;
		public VOID_VOID_delegate retrieveApprovalListFailedHandler;
		public VOID_VOID_delegate refreshGuildMemberHandler;
		public VOID_VOID_delegate operateMemberSuccessHandler;
		public VOID_VOID_delegate modifiedGuildTextSuccessHandler;
		public VOID_VOID_delegate refreshMyRitualProgressHandler;
		public VOID_VOID_delegate getGuildRitualRewardSuccessHandler;

		public VOID_VOID_delegate refreshGuildMapRewardsPreviewHandler;
		public VOID_VOID_delegate resetMapInfoFightBtn;
		public VOID_VOID_delegate refreshMainReminderHandler;

		public VOID_VOID_delegate refreshTerritoryReminderHandler;
		public VOID_VOID_delegate refreshGuildNewsHandler;
		public VOID_VOID_delegate refreshGuildMapRewardsHandler;
		public VOID_VOID_delegate receivedClearRewardHandler;

		public VOID_VOID_delegate refreshTerritoryListHandler;
		public VOID_VOID_delegate refreshMemberTerritoryOverviewHandler;
		public VOID_VOID_delegate refreshMemberTerritoryInfoHandler;
		public VOID_VOID_delegate refreshMapInfoHandler;
		public VOID_VOID_delegate dailyRefreshHandler;

		/// <summary>
		/// Unlike the void refresh delegates above, these carry a uint argument with the call.
		/// </summary>
		public VOID_UINT_delegate applyGuildHandler;
		public VOID_UINT_delegate ritualSuccessHandler;

		public TerritorySuppressedDelegate refreshTerritoryStatForRiotSuppressedHandler;
		public VOID_UINT_delegate getPatrolRewardsSuccessHandler;

		public ServerTerritoryDelegate sendPatrolHeroSuccessHandler;
		public ChooseAttackTargetSuccessDelegate chooseAttackTargetSuccessHandler;

		public VOID_VOID_delegate refreshWarInfoHandler;
		public VOID_VOID_delegate refreshWarMsgHandler;
		public VOID_VOID_delegate refreshWarOpponentListHandler;
		public VOID_VOID_delegate refreshGuildTechHandler;
		public VOID_VOID_delegate startGuildWarHandler;
		public VOID_VOID_delegate endGuildWarHandler;
		public VOID_UINT_delegate guildSkillUnlockedHandler;
		public VOID_UINT_delegate guildSkillLevelUpHandler;
		public VOID_VOID_delegate receivedTechRewardHandler;
		public VOID_VOID_delegate refreshWarExpHandler;
		public VOID_VOID_delegate refreshGuildWarReminderHandler;

		/// <summary>
		/// Created in Start and set back to null in UnregisterProtocol. Accessors and request
		/// methods that touch these objects would throw if called before Start or after OnDestroy.
		/// </summary>
		private GuildBase _guildBase = null;
		private GuildRitual _guildRitual = null;
		private GuildCopy _guildCopy = null;
		private GuildTerritory _guildTerritory = null;
		private GuildTech _guildTech = null;
		private GuildWar _guildWar = null;

		private void Awake()
		{
			// A second GuildController in the scene throws here rather than silently replacing the
			// first one, so the static instance always points to the first controller that woke.
			if (instance != null)
			{
				throw new Exception("GuildController must be singleton");
			}
			instance = this;
		}

		/// <summary>
		/// The handlers are registered in Start rather than Awake. Replies can only be routed to
		/// the models after this runs, and only while the component is alive.
		/// </summary>
		private void Start()
		{
			_guildBase = new GuildBase();
			_guildRitual = new GuildRitual();
			_guildCopy = new GuildCopy();
			_guildTerritory = new GuildTerritory();
			_guildTech = new GuildTech();
			_guildWar = new GuildWar();

			_guildBase.RegisterProtocol();
			_guildRitual.RegisterProtocol();
			_guildCopy.RegisterProtocol();
			_guildTerritory.RegisterProtocol();
			_guildTech.RegisterProtocol();
			_guildWar.RegisterProtocol();
		}

		#region GuildBase logic
		/// <summary>
		/// These properties read the paging state, cached list and pending approval target straight
		/// off the base model, without copying them.
		/// </summary>
		public uint CurrentPage
		{
			get { return _guildBase._currentGuildPage; }
		}
		public uint TotalPage
		{
			get { return _guildBase._totalPage; }
		}
		public List<ClientGuildInfo> GuildsList
		{
			get { return _guildBase._lstGuilds; }
		}
		public ulong ApprovingCharID
		{
			get { return _guildBase._approvingCharID; }
		}

		/// <summary>
		/// Sends a request for a single page of the guild list. The list itself and the page count
		/// are stored on the base model, where these properties read them.
		/// </summary>
		internal void SendRetrieveGuildListRequest(uint page)
		{
			CLIENT2LOBBY_GetGuildList_Req req = new CLIENT2LOBBY_GetGuildList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ;
			req.page = page;

			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// Pages wrap around. With TotalPage 5, moving on from page 5 gives 6, which is past the
		/// end, so the request asks for page 1. If TotalPage is 0, the page ends as 1.
		/// </summary>
		internal void SendRetrieveGuildListNextPageRequest()
		{
			_guildBase._currentGuildPage++;
			if (_guildBase._currentGuildPage > _guildBase._totalPage)
			{
				_guildBase._currentGuildPage = 1;
			}
			SendRetrieveGuildListRequest (_guildBase._currentGuildPage);
		}

		internal void SendRetrieveGuildListPrevPageRequest()
		{
			// Moving back from page 1 (or page 0) wraps to the last page. With TotalPage 5, going
			// back from 1 requests page 5.
			if (_guildBase._currentGuildPage <= 1)
			{
				_guildBase._currentGuildPage = _guildBase._totalPage;
			}
			else
			{
				_guildBase._currentGuildPage--;
			}
			SendRetrieveGuildListRequest (_guildBase._currentGuildPage);
		}

		/// <summary>
		/// Checks the player's diamonds against the configured createGuildCost before sending
		/// anything. When the player is short, no request goes out and only a confirm dialog is
		/// shown.
		/// </summary>
		internal void SendCreateGuildRequest(string guildName, uint guildPhotoId)
		{
			if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond) < GameData.GetGameData().createGuildCost)
			{
				Alert.Confirm(string.Empty,Language.GetLanguageById(136000008), Language.GetLanguageById(10610003), ()=>{
					// Confirming the dialog opens the recharge shop on its first toggle, but only
					// if the Recharge function is open; otherwise confirming does nothing.
					if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
					{
						RechargeShopView rechargeShopView = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
						rechargeShopView.m_toggleList[0].value = true;
					}
				});

				return;
			}

			CLIENT2LOBBY_CreateGuild_Req req = new CLIENT2LOBBY_CreateGuild_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ;
			req.name = guildName;
			req.photo = guildPhotoId;
			// The flag is set just before the request is sent so that the base model can tell the
			// reply belongs to a create-guild attempt.
			_guildBase._isCreatingGuild = true;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendLeaveGuildRequest()
		{
			CLIENT2LOBBY_QuitGuild_Req req = new CLIENT2LOBBY_QuitGuild_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_QUITGUILD_REQ;

			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendApplyGuildRequest(uint guildID)
		{
			CLIENT2LOBBY_ApplyGuild_Req req = new CLIENT2LOBBY_ApplyGuild_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_APPLYGUILD_REQ;
			req.guildid = guildID;
			// The requested guild id is stored so the reply can be matched to it.
			_guildBase._applyingGuildID = guildID;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetrieveApplicationListRequest()
		{
			CLIENT2LOBBY_GetGuildApplyList_Req req = new CLIENT2LOBBY_GetGuildApplyList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// The target char id and a derived approval type are stored before sending. isAgree 1 maps
		/// to type 1, and any other value maps to 2; for example, isAgree 0 stores 2.
		/// </summary>
		internal void SendApprovalRequest(ulong charID, uint isAgree)
		{
			CLIENT2LOBBY_ApplyGuildRespond_Req req = new CLIENT2LOBBY_ApplyGuildRespond_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_APPLyGUILDRESPOND_REQ;
			req.charid = charID;
			req.isagree = isAgree;
			_guildBase._approvingCharID = charID;
			_guildBase._approvalType = (isAgree == 1) ? (uint)1 : (uint)2;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetrieveMemberListRequest()
		{
			CLIENT2LOBBY_GetGuildMemberList_Req req = new CLIENT2LOBBY_GetGuildMemberList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendOperateMemberRequest(ulong charID, uint type)
		{
			CLIENT2LOBBY_OperateGuildMember_Req req = new CLIENT2LOBBY_OperateGuildMember_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ;
			req.charid = charID;
			req.type = type;
			// The operate type is stored so the model knows which action the server's reply
			// confirms.
			_guildBase._operateType = type;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// A single request type updates either text field. type 1 fills the notice, and any other
		/// value fills the manifesto; the field not chosen is left unset on the request.
		/// </summary>
		internal void SendUpdateMessageRequest(uint type, string content)
		{
			CLIENT2LOBBY_ModifyGuildText_Req req = new CLIENT2LOBBY_ModifyGuildText_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_MODIFYGUILDTEXT_REQ;
			if (type == 1)
			{
				req.notice = content;
			}
			else
			{
				req.manifesto = content;
			}
			ProtocolProxy.Instance.SendProtocol (req);
		}
		#endregion

		#region GuildRitual logic
		/// <summary>
		/// The ritual index goes to the server as the request type and is also kept on the ritual
		/// model for handling the reply.
		/// </summary>
		internal void SendGuildRitualRequest(uint index)
		{
			CLIENT2LOBBY_GuildRitual_Req req = new CLIENT2LOBBY_GuildRitual_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GUILDRITUAL_REQ;
			req.type = index;
			_guildRitual.RitualIndex = index;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetriveGuildRitualRewardRequest(uint index)
		{
			CLIENT2LOBBY_GetGuildRitualRateReward_Req req = new CLIENT2LOBBY_GetGuildRitualRateReward_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ;
			req.boxindex = index;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetrieveRitualSevenDayRewardRequest()
		{
			CLIENT2LOBBY_GetGuildRitual7DayReward_Req req = new CLIENT2LOBBY_GetGuildRitual7DayReward_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// Builds one award list from a server push. Items come first, then heroes, then new-style
		/// equipment, each converted to GameResData by its own proxy, and the combined list goes to
		/// GetAwardController. The return value true is what the handler signature expects.
		/// </summary>
		private bool LOBBY2CLIENT_SEND_THINGS_NTF_Handler(INotification note)
		{
			LOBBY2CLIENT_SendThings p = note.Body as LOBBY2CLIENT_SendThings;
			List<GameResData> resDatas = new List<GameResData>();

			for (int i = 0, imax = p.items.Count; i < imax; i++)
			{
				resDatas.Add(ItemProxy.instance.ConvertToGameResData(p.items[i]));
			}
			
			for (int i = 0, imax = p.heros.Count; i < imax; i++)
			{
				HeroInfo hero = new HeroInfo(p.heros[i]);
				resDatas.Add(HeroProxy.instance.ConvertToGameResData(hero));
			}
			
			for (int i = 0, imax = p.equipNew.Count; i < imax; i++)
			{
				EquipNewInfo equip = new EquipNewInfo(p.equipNew[i]);
				resDatas.Add(EquipNewProxy.instance.ConvertToGameResData(equip));
			}
			
			GetAwardController.instance.SetAwardList(resDatas);

			return true;
		}
		
		internal void SendRetrieveGuildNewsRequest()
		{
			CLIENT2LOBBY_GetGuildState_Req req = new CLIENT2LOBBY_GetGuildState_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		#endregion
		
		#region GuildCopy logic
		internal void SendChooseAttackTargetRequest(uint chapterID)
		{
			CLIENT2LOBBY_SelectGuildChapter_Req req = new CLIENT2LOBBY_SelectGuildChapter_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ;
			req.chapterId = chapterID;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// Lets the player buy more guild-stage attacks while the number already bought is below
		/// the VIP level's guildBattleAddTimes. The price shown comes from the refresh table entry
		/// for AttackGuildMapTimes, indexed by the count already bought. So with 1 purchase made,
		/// the value at index 1 is quoted.
		/// </summary>
		public void BuyGuildBattleTimes()
		{
			// The confirm only asks GameController to buy stage times for the Guild map subtype;
			// the purchase itself is handled there.
			System.Action actionConfirm = ()=>{
				GameController.instance.SendBuyStageTimesRequest(EMapSubType.Guild);
			};

			uint vipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
			VipData vipdata  = VipData.GetVipData(vipLv);

			if (vipdata.guildBattleAddTimes > GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes))
			{
				RefreshData rda = RefreshData.GetRefreshData((uint)ERefershType.AttackGuildMapTimes);
				uint num  =rda.GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes));
				Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14419912, num), actionConfirm, null);
				
			}
			else
			{
				// The allowance is used up, so only a floating error is shown and no dialog opens.
				Alert.FlyWordErr(Language.GetLanguageById(14448002));
				return;
			}
		}

		/// <summary>
		/// GuildProxy fills both counters by reference. The attack request is wrapped in
		/// confirmAction so it can be sent either right away or from a purchase dialog.
		/// </summary>
		internal void SendStartBattleRequest(uint mapID)
		{
			uint remainingTimes = 0;
			uint leftBoughtTimes = 0;
			GuildProxy.instance.GetRemainTimes(ref remainingTimes, ref leftBoughtTimes);
			System.Action confirmAction = ()=>{
				CLIENT2LOBBY_AttackGuildMap_Req req = new CLIENT2LOBBY_AttackGuildMap_Req();
				req.cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDMAP_REQ;
				req.mapId = mapID;
				ProtocolProxy.Instance.SendProtocol (req);
			};
			// afterAction lets the map view re-enable its fight button when the attack does not go
			// ahead, through the resetMapInfoFightBtn delegate if one is set.
			System.Action afterAction = ()=>{
				if(resetMapInfoFightBtn != null)
					resetMapInfoFightBtn();
			};

			if (remainingTimes < 0)
			{
				// This branch offers a purchase when the VIP level grants extra attacks and fewer
				// than that many have been bought. Here confirming also sends the attack, and
				// closing the dialog runs afterAction.
				uint vipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
				VipData vipdata  = VipData.GetVipData(vipLv);
				uint num = vipdata.guildBattleAddTimes;
				if(num>0 && GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes)<num)
				{
					RefreshData rda = RefreshData.GetRefreshData((uint)ERefershType.AttackGuildMapTimes);
					uint nu  =rda.GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.AttackGuildMapTimes));
					Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14419912, nu), 
					                       confirmAction, afterAction);
				}
				else
				{
					Alert.FlyWordErr(Language.GetLanguageById(14419913));
					afterAction();
				}
			}
			else
			{
				confirmAction();
			}
		}

		/// <summary>
		/// The enemies list is sorted in place, so the caller's list order changes. The result
		/// request holds exactly enemyCount monster slots, one per formation position.
		/// </summary>
		internal void SendEndBattleRequest(bool isWin, uint mapID, List<SoldierInstance> enemies, int enemyCount)
		{
			CLIENT2LOBBY_AttackGuildMapResult_Req req = new CLIENT2LOBBY_AttackGuildMapResult_Req();

			enemies.Sort(CustomSortByFormation);
			GuildMapMonster monster;
			int index = 0;
			SoldierInstance instance;
			// Each position takes the next sorted enemy only if that enemy's formationIndex equals
			// the position; otherwise the slot is sent as hp 0 and id 0. For example, with
			// enemyCount 3 and enemies at positions 0 and 2, the slots are [enemy0], [0,0],
			// [enemy2].
			for (int i = 0; i < enemyCount; i++)
			{
				monster = new GuildMapMonster();
				if (index < enemies.Count && enemies[index].formationIndex == i)
				{
					instance = enemies[index];
					monster.hp_per = (uint)instance.BattleSoldierInfo.Hp;

					monster.monster_id = instance.BattleSoldierInfo.monsterData.id;
					index++;
				}
				else
				{
					monster.hp_per = 0;
					monster.monster_id = 0;
				}
				req.monster.Add(monster);
			}

			req.iswin = isWin;
			req.mapId = mapID;
			req.cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetrieveRewardPreviewListRequest()
		{
			CLIENT2LOBBY_ShowGuildMapRewardList_Req req = new CLIENT2LOBBY_ShowGuildMapRewardList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendRetrieveRewardListRequest()
		{
			CLIENT2LOBBY_GetGuildMapRewardList_Req req = new CLIENT2LOBBY_GetGuildMapRewardList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// Guild-map reward claims go through the shared prize request with the GuildMapReward
		/// choice, and para carries the index of the reward.
		/// </summary>
		internal void SendGetRewardsRequest(uint index)
		{
			CLIENT2LOBBYGetPrizeReq req = new CLIENT2LOBBYGetPrizeReq();
			req.cmdId = PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ;
			req.choose = ePrizeGet.ePrizeGet_GuildMapReward;
			req.para = index;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// Runs after a guild-map reward claim succeeds. It marks the clear reward as received,
		/// shows the granted sources as awards, tells the copy model, asks the server for the
		/// updated reward list, and finally refreshes the main reminder.
		/// </summary>
		internal bool LOBBY2CLIENT_GET_PRIZE_RET_Handler(LOBBY2CLIENTGetPrizeRet p)
		{
			GuildProxy.instance.RefreshReceiveClearRewardStat(true);
			CommonGotAwardProcess(p.sources);
			_guildCopy.GetClearRewardSuccess();
			SendRetrieveRewardListRequest();
			RefreshMainReminderStat();
			
			return true;
		}
		#endregion
		
		#region GuildTerritory logic
		/// <summary>
		/// While this flag is true, TryGetTerritoryChapterInfos always asks the server for
		/// territory data. It starts out true, SendEndTerritoryBattleRequest sets it back to true,
		/// and other code clears it through the setter.
		/// </summary>
		public bool ShouldForceRefreshTerritoryList
		{
			get { return _shouldForceRefreshTerritoryList; }
			set { _shouldForceRefreshTerritoryList = value; }
		}
		private bool _shouldForceRefreshTerritoryList = true;
		
		
		/// <summary>
		/// Uses the cached TerritoryList only when no forced refresh is pending and the cache has
		/// at least one entry. A null or empty cache always leads to a server request.
		/// </summary>
		internal void TryGetTerritoryChapterInfos()
		{
			if (!_shouldForceRefreshTerritoryList && GuildProxy.instance.TerritoryList != null && GuildProxy.instance.TerritoryList.Count > 0)
			{
				_guildTerritory.RefreshTerritoryList();
			}
			else
			{
				SendRetrieveTerritoryInfoRequest();
			}
		}
		
		internal void SendRetrieveTerritoryInfoRequest()
		{
			CLIENT2LOBBY_GetGuildTerritoryInfo_Req req = new CLIENT2LOBBY_GetGuildTerritoryInfo_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYINFO_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// Stores the territory and map being attacked before asking for battle player data, so the
		/// reply and the later result request can refer to them.
		/// </summary>
		internal void StartTerritoryBattle(uint territoryID, uint mapID)
		{
			_currentTerritoryID = territoryID;
			_guildTerritory._currentMapID = mapID;
			CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req req = new CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req();
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// After a territory battle, the next territory list view has to reload from the server,
		/// because the result may have changed ownership or status.
		/// </summary>
		internal void SendEndTerritoryBattleRequest(bool win, uint territoryID)
		{
			CLIENT2LOBBY_AttackGuildTerritoryResult_Req req = new CLIENT2LOBBY_AttackGuildTerritoryResult_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ;
			req.chapterid = territoryID;
			req.iswin = win;
			_shouldForceRefreshTerritoryList = true;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// A plain value holder; nothing in this controller reads it.
		/// </summary>
		public uint ChosenTerritoryID
		{
			get { return _chosenTerritoryID; }
			set { _chosenTerritoryID = value; }
		}
		private uint _chosenTerritoryID;
		
		internal void SendPatrolHeroRequest(uint territoryID, uint heroID)
		{
			CLIENT2LOBBY_PatrolGuildTerritory_Req req = new CLIENT2LOBBY_PatrolGuildTerritory_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ;
			req.heroid = heroID;
			req.chapterid = territoryID;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		internal void SendGetTerritoryRewardRequest(uint territoryID)
		{
			CLIENT2LOBBY_GetGuildTerritoryReward_Req req = new CLIENT2LOBBY_GetGuildTerritoryReward_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ;
			req.chapterid = territoryID;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// Currently just forwards to the overview request, with no caching step.
		/// </summary>
		internal void TryGuildMemberTerritoryStatOverview()
		{
			SendRetrieveGuildMemberTerritoryStatOverviewRequest();
		}
		
		internal void SendRetrieveGuildMemberTerritoryStatOverviewRequest()
		{
			CLIENT2LOBBY_GetGuildMembersTerritoryList_Req req = new CLIENT2LOBBY_GetGuildMembersTerritoryList_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDMEMBERSTERRITORYLIST_REQ;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		public ulong CurrentVisitingMemberID
		{
			get { return _currentVisitingMemberID; }
		}
		private ulong _currentVisitingMemberID;
		
		/// <summary>
		/// The visited member id is stored before sending. IsInOwnTerritory and
		/// CurrentVisitingMemberID read it, and EnterMyTerritory resets it to the player's own id.
		/// </summary>
		internal void SendRetrieveGuildMemberTerritoryRequest(ulong userID)
		{
			CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req req = new CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ;
			req.charid = userID;
			_currentVisitingMemberID = userID;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		internal void SendSuppressMemberTerritoryRequest(ulong userID, uint territoryID)
		{
			CLIENT2LOBBY_SuppressGuildMemberTerritory_Req req = new CLIENT2LOBBY_SuppressGuildMemberTerritory_Req();
			req.cmdId = PacketDef.CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ;
			req.chapterid = territoryID;
			req.charid = userID;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		#endregion

		#region GuildWar logic
		/// <summary>
		/// Written by StartTerritoryBattle; there is no setter.
		/// </summary>
		public uint CurrentTerritoryID
		{
			get { return _currentTerritoryID; }
		}
		private uint _currentTerritoryID;

		/// <summary>
		/// These war properties read live fields on the war model, so their values change as war
		/// replies arrive.
		/// </summary>
		public ClientGuildInfo CurrentInWarEnemy
		{
			get { return _guildWar._currentInWarEnemy; }
		}

		public bool IsWarInProgress
		{
			get { return _guildWar._isWarInProgress; }
		}

		public uint WarRemainSeconds
		{
			get { return _guildWar._warRemainSeconds; }
		}

		public List<ClientGuildInfo> OpponentGuildList
		{
			get { return _guildWar._opponentGuildList; }
		}

		public void SendRetrieveWarInfoRequest()
		{
			CLIENT2LOBBY_GetGuildWarInfo_Req req = new CLIENT2LOBBY_GetGuildWarInfo_Req();
			ProtocolProxy.Instance.SendProtocol (req);
		}

		public void SendRetrieveOpponentListRequest()
		{
			CLIENT2LOBBY_GetGuildWarEnemyList_Req req = new CLIENT2LOBBY_GetGuildWarEnemyList_Req();
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// A single-subscriber callback for the opponent member list. It is a public field like the
		/// VOID delegates above, so assigning it replaces any earlier subscriber.
		/// </summary>
		public RefreshOpponentMembersList refreshOpponentMembersList;

		public void SendRetrieveOpponentMembersRequest(uint targetGuildId)
		{
			CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req req = new CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req();
			req.guildid = targetGuildId;
			ProtocolProxy.Instance.SendProtocol (req);
		}

		/// <summary>
		/// Nothing is sent until the player confirms a dialog that names the target guild; closing
		/// the dialog sends nothing.
		/// </summary>
		public void SendChooseWarOpponentRequest(ClientGuildInfo targetGuild)
		{
			Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14448009, targetGuild.info.name), delegate ()
			{
				CLIENT2LOBBY_SelectGuildWarEnemy_Req req = new CLIENT2LOBBY_SelectGuildWarEnemy_Req();
				req.guildid = targetGuild.info.id;
				ProtocolProxy.Instance.SendProtocol (req);
			}, null);
		}

		public Zenlavio.Protocol.ClientBattlePlayer EnemyPlayer
		{
			get { return _guildWar._enemyPlayer; }
		}

		/// <summary>
		/// A start request goes out only when the war model already holds an in-war enemy. If it
		/// does not, the player's position picks one of two error messages: position 1 or lower
		/// gets the first, anything higher gets the second.
		/// </summary>
		public void TryStartWar()
		{
			if (_guildWar._currentInWarEnemy != null)
			{
				SendStartWarRequest();
			}
			else if (GuildProxy.instance.MyGuildInfo.myPosition <= 1)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14440023));
			}
			else
			{
				Alert.FlyWordErr(Language.GetLanguageById(14440016));
			}
		}

		public void SendStartWarRequest()
		{
			CLIENT2LOBBY_AttackGuildWarEnemy_Req req = new CLIENT2LOBBY_AttackGuildWarEnemy_Req();
			ProtocolProxy.Instance.SendProtocol(req);
		}

		public void StartGuildWarBattle()
		{
			_guildWar.StartGuildWarBattle();
		}

		public void SendGuildWarResultRequest(bool win)
		{
			CLIENT2LOBBY_AttackGuildWarEnemyResult_Req req = new CLIENT2LOBBY_AttackGuildWarEnemyResult_Req();
			req.iswin = win;
			ProtocolProxy.Instance.SendProtocol(req);
		}

		/// <summary>
		/// If the skill is already unlocked, this opens the level-up dialog with the current level
		/// from MyGuildSkillLevel[skillId - 1], so skill ids are 1-based in that array. Otherwise
		/// only members at position 2 or lower get the unlock dialog, fed with the level-0 skill
		/// data; everyone else sees an error.
		/// </summary>
		public void TryUnlockSkill(byte skillId)
		{
			if (GuildProxy.instance.GuildSkillUnlocked(skillId))
			{
				GuildLvUpSkillConfirmView view = UIMgr.instance.Open<GuildLvUpSkillConfirmView>(GuildLvUpSkillConfirmView.PREFAB_PATH);
				view.SetData(skillId, (int)GuildProxy.instance.MyGuildSkillLevel[skillId - 1]);
			}
			else if (GuildProxy.instance.MyGuildInfo.myPosition <= 2)
			{
				GuildSkillData data = GuildSkillData.GetSkillDataByIDAndLevel(skillId, 0);
				GuildUnlockSkillConfirmView view = UIMgr.instance.Open<GuildUnlockSkillConfirmView>(GuildUnlockSkillConfirmView.PREFAB_PATH);
				view.SetData(data);
			}
			else
			{
				Alert.FlyWordErr(Language.GetLanguageById(14439001));
			}
		}

		public void SendUnlockSkillRequest(byte skillId)
		{
			CLIENT2LOBBY_UnlockGuildSkill_Req req = new CLIENT2LOBBY_UnlockGuildSkill_Req();
			req.skillid = skillId;
			ProtocolProxy.Instance.SendProtocol(req);
		}

		public void SendLevelUpSkillRequest(byte skillId)
		{
			CLIENT2LOBBY_UpGuildSkill_Req req = new CLIENT2LOBBY_UpGuildSkill_Req();
			req.skillid = skillId;
			ProtocolProxy.Instance.SendProtocol(req);
		}

		/// <summary>
		/// Tech rewards use the same prize request as map rewards but with the
		/// GuildTechnologyReward choice and no para.
		/// </summary>
		internal void SendGetTechRewardsRequest()
		{
			CLIENT2LOBBYGetPrizeReq req = new CLIENT2LOBBYGetPrizeReq();
			req.cmdId = PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ;
			req.choose = ePrizeGet.ePrizeGet_GuildTechnologyReward;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		
		/// <summary>
		/// This mirrors the map-reward handler: it also sets the clear-reward flag and shows
		/// awards, but then fires only the tech reward delegate, with no list re-request or
		/// reminder refresh.
		/// </summary>
		internal bool LOBBY2CLIENT_GET_TECH_PRIZE_RET_Handler(LOBBY2CLIENTGetPrizeRet p)
		{
			GuildProxy.instance.RefreshReceiveClearRewardStat(true);
			CommonGotAwardProcess(p.sources);
			GetTechRewardSuccess();
			
			return true;
		}
		#endregion

		#region Misc
		/// <summary>
		/// Sorts by guild level, highest first, then by guild id, lowest first. For example, levels
		/// 5 and 3 put the level-5 guild first; two level-5 guilds with ids 12 and 8 put id 8
		/// first.
		/// </summary>
		public static int CustomSortGuildList(ClientGuildInfo a, ClientGuildInfo b)
		{
			if (a == b)
			{
				return 0;
			}
			
			int aGuildLv = (int)a.info.level;
			int bGuildLv = (int)b.info.level;
			if (aGuildLv != bGuildLv)
			{
				return bGuildLv - aGuildLv;
			}
			else
			{
				int aID = (int)a.info.id;
				int bID = (int)b.info.id;
				return aID - bID;
			}
		}
		
		/// <summary>
		/// Four keys are applied in order: online value descending, job ascending, level
		/// descending, and charid ascending. charid is compared rather than subtracted. For
		/// example, an online level-10 member sorts before an offline level-50 member.
		/// </summary>
		public static int CustomSortMemberList(ClientGuildMember a, ClientGuildMember b)
		{
			if (a == b)
			{
				return 0;
			}
			
			int aOnline = (int)a.online;
			int bOnline = (int)b.online;
			if (aOnline != bOnline)
			{
				return bOnline - aOnline;
			}
			else
			{
				int aJob = (int)a.job;
				int bJob = (int)b.job;
				if (aJob != bJob)
				{
					return aJob - bJob;
				}
				else
				{
					int aLevel = (int)a.level;
					int bLevel = (int)b.level;
					if (aLevel != bLevel)
					{
						return bLevel - aLevel;
					}
					else
					{
						if (a.charid > b.charid)
						{
							return 1;
						}
						else  if (a.charid < b.charid)
						{
							return -1;
						}
						else
						{
							return 0;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Applicants are sorted by level, highest first, then VIP, highest first, then charid,
		/// lowest first.
		/// </summary>
		public static int CustomSortApprovalList(ClientGuildMember a, ClientGuildMember b)
		{
			if (a == b)
			{
				return 0;
			}
			
			int aLevel = (int)a.level;
			int bLevel = (int)b.level;
			if (aLevel != bLevel)
			{
				return bLevel - aLevel;
			}
			else
			{
				int aVip = (int)a.vip;
				int bVip = (int)b.vip;
				if (aVip != bVip)
				{
					return bVip - aVip;
				}
				else
				{
					if (a.charid > b.charid)
					{
						return 1;
					}
					else  if (a.charid < b.charid)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
		}
		
		/// <summary>
		/// Heroes offered for patrol are sorted by star level, highest first, then level, highest
		/// first, then data id, lowest first.
		/// </summary>
		public static int CustomSortPatrolHeroList(Zenlavio.Hero.Model.HeroInfo a, Zenlavio.Hero.Model.HeroInfo b)
		{
			if (a == b)
			{
				return 0;
			}
			
			int aStar = a.StarLevel;
			int bStar = b.StarLevel;
			if (aStar != bStar)
			{
				return bStar - aStar;
			}
			else
			{
				int aLevel = a.level;
				int bLevel = b.level;
				if (aLevel != bLevel)
				{
					return bLevel - aLevel;
				}
				else
				{
					if (a.data.id > b.data.id)
					{
						return 1;
					}
					else  if (a.data.id < b.data.id)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
		}

		/// <summary>
		/// Used by SendEndBattleRequest so that enemies are walked in formation order.
		/// </summary>
		public static int CustomSortByFormation(SoldierInstance a, SoldierInstance b)
		{
			return a.BattleSoldierInfo.formulaIndex - b.BattleSoldierInfo.formulaIndex;
		}

		/// <summary>
		/// Territories are ordered by id, ascending.
		/// </summary>
		public static int CustomSortTerritoryList(MyTerritoryInfo a, MyTerritoryInfo b)
		{
			return (int)(a.TerritoryID - b.TerritoryID);
		}
		
		/// <summary>
		/// Members with the most territory riots come first.
		/// </summary>
		public static int CustomSortMemberTerritoryList(GuildMemberTerritoryInfo a, GuildMemberTerritoryInfo b)
		{
			int aCount = (int)a.territoryRiotCount;
			int bCount = (int)b.territoryRiotCount;
			
			return bCount - aCount;
		}


		/// <summary>
		/// Each read copies the dictionary values into a new list and sorts it, so callers can
		/// reorder the result without affecting GuildProxy. Both sorted-list properties sort with
		/// CustomSortTerritoryList.
		/// </summary>
		public List<MyTerritoryInfo> SortedTerritoryList
		{
			get
			{
				List<MyTerritoryInfo> sortedList = new List<MyTerritoryInfo>(GuildProxy.instance.TerritoryList.Values);
				sortedList.Sort(CustomSortTerritoryList);
				return sortedList;
			}
		}
		
		public List<MyTerritoryInfo> SortedMemberTerritoryList
		{
			get
			{
				List<MyTerritoryInfo> sortedList = new List<MyTerritoryInfo>(GuildProxy.instance.MemberTerritoryList.Values);
				sortedList.Sort(CustomSortTerritoryList);
				return sortedList;
			}
		}
		
		/// <summary>
		/// Returns null and opens nothing when the player is not in a guild. Otherwise it opens the
		/// guild view and then the stage list in mode 0.
		/// </summary>
		internal GuildView OpenHomeUIViewsWhenLeavingBattle()
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				return null;
			}
			
			GuildView guildView = UIMgr.instance.Open<GuildView>(GuildView.PrefabPath);
			OpenGuildStage();
			
			return guildView;
		}
		
		/// <summary>
		/// Same guard as above, but it returns to the territory list in mode 1.
		/// </summary>
		internal GuildView OpenHomeUIViewsWhenLeavingTerritoryBattle()
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				return null;
			}
			
			GuildView guildView = UIMgr.instance.Open<GuildView>(GuildView.PrefabPath);
			OpenGuildTerritory();
			
			return guildView;
		}

		/// <summary>
		/// Same guard again, then routes through OpenGuildWar, which applies its own function and
		/// level checks on top of opening the guild view.
		/// </summary>
		public GuildView OpenHomeUIViewsWhenLeavingGuildWar()
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				return null;
			}

			GuildView guildView = UIMgr.instance.Open<GuildView>(GuildView.PrefabPath);
			OpenGuildWar();

			return guildView;
		}

		/// <summary>
		/// Both branches open the guild view and its territory panel. Visiting another member also
		/// opens that member's territory, keyed by charId.
		/// </summary>
		internal void OpenVisitTerritory(ulong charId, bool isOwnTerritory)
		{
			if (isOwnTerritory)
			{
				GuildView guildView = UIMgr.instance.Open<GuildView>(GuildView.PrefabPath);
				
				guildView.OpenGuildTerritory();
			}
			else
			{
				GuildView guildView = UIMgr.instance.Open<GuildView>(GuildView.PrefabPath);
				
				guildView.OpenGuildTerritory();
				guildView.OpenMemberTerritory(charId);
			}
		}

		/// <summary>
		/// Marks the player as being in their own territory, which makes IsInOwnTerritory true.
		/// </summary>
		public void EnterMyTerritory()
		{
			_currentVisitingMemberID = GameProxy.instance.PlayerInfo.charId;
		}

		public void OpenGuildInfo()
		{
			UIMgr.instance.Open<GuildInfoView>(GuildInfoView.PrefabPath);
		}
		
		public void OpenGuildRitual()
		{
			UIMgr.instance.Open<GuildRitualView>(GuildRitualView.PrefabPath);
		}
		
		/// <summary>
		/// Opens the territory list view in mode 0, after resetting the visited member to the
		/// player.
		/// </summary>
		public void OpenGuildStage()
		{
			EnterMyTerritory();
			
			GuildTerritoryListView view = UIMgr.instance.Open<GuildTerritoryListView>(GuildTerritoryListView.PrefabPath);
			view.SetTerritoryModeWhenOpenUI(0);
		}
		
		/// <summary>
		/// If the list view is already open, it is reused and switched to mode 1, and
		/// refreshTerritoryListHandler fires so the open view redraws. Otherwise a new view is
		/// opened in mode 1.
		/// </summary>
		public void OpenGuildTerritory()
		{
			EnterMyTerritory();

			if (UIMgr.instance.HasOpenedUI(GuildTerritoryListView.PrefabPath))
			{
				GuildTerritoryListView view = UIMgr.instance.Get<GuildTerritoryListView>(GuildTerritoryListView.PrefabPath);
				view.SetTerritoryModeWhenOpenUI(1);
				CallRefreshDelegate(refreshTerritoryListHandler);
			}
			else
			{
				GuildTerritoryListView view = UIMgr.instance.Open<GuildTerritoryListView>(GuildTerritoryListView.PrefabPath);
				view.SetTerritoryModeWhenOpenUI(1);
			}
		}
		
		public void OpenGuildCopyClearRewardPreview()
		{
			UIMgr.instance.Open<GuildBattleRewardPreviewView>(GuildBattleRewardPreviewView.PrefabPath);
		}
		
		/// <summary>
		/// The checks run in a fixed order. With no guild, only leftGuildHandler fires. A missing
		/// or hidden entry for function 114 shows an error. A guild level below guildTechOpenLevel
		/// shows an error carrying that level, and a threshold of 0 turns the level check off. Only
		/// when all checks pass does the tech view open.
		/// </summary>
		public void OpenGuildTech()
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				if (leftGuildHandler != null)
				{
					leftGuildHandler();
				}
				return;
			}

			FunctionData funcData = FunctionData.GetFunctionData(114);
			if (funcData == null || !funcData.isShow)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14439005));
				return;
			}

			GameData gameData = GameData.GetGameData();
			if (gameData.guildTechOpenLevel > 0 && GuildProxy.instance.MyGuildInfo.level < gameData.guildTechOpenLevel)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14439002, gameData.guildTechOpenLevel));
			}
			else
			{
				UIMgr.instance.Open<GuildTechView>(GuildTechView.PrefabPath);
			}
		}
		
		/// <summary>
		/// Uses the same check order as OpenGuildTech, with function entry 113 and
		/// guildWarOpenLevel. For example, with guildWarOpenLevel 5 and a level-3 guild, the error
		/// shows and the war view stays closed.
		/// </summary>
		public void OpenGuildWar()
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				if (leftGuildHandler != null)
				{
					leftGuildHandler();
				}
				return;
			}

			FunctionData funcData = FunctionData.GetFunctionData(113);
			if (funcData == null || !funcData.isShow)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14439005));
				return;
			}

			GameData gameData = GameData.GetGameData();
			if (gameData.guildWarOpenLevel > 0 && GuildProxy.instance.MyGuildInfo.level < gameData.guildWarOpenLevel)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14448010, gameData.guildWarOpenLevel));
			}
			else
			{
				UIMgr.instance.Open<GuildWarView>(GuildWarView.PrefabPath);
			}
		}

		public void OpenChooseGuildWarOpponent()
		{
			UIMgr.instance.Open<GuildChooseWarOpponentView>(GuildChooseWarOpponentView.PrefabPath);
		}

		internal void OpenGuildWarOpponentMembersView(uint targetGuildId)
		{
			GuildWarOpponentMemberView view = UIMgr.instance.Open<GuildWarOpponentMemberView>(GuildWarOpponentMemberView.PrefabPath);
			view.SetInfo(targetGuildId);
		}

		public void OpenGuildWarRanking()
		{
			UIMgr.instance.Open<GuildWarRankingView>(GuildWarRankingView.PrefabPath);
		}

		public void OpenGuildStageClearRewardView(uint territoryId)
		{
			UIMgr.instance.Open<GuildBattleClearRewardView>(GuildBattleClearRewardView.PrefabPath);
		}

		private void GetTechRewardSuccess()
		{
			CallRefreshDelegate(receivedTechRewardHandler);
		}
		
		public void RefreshMyRitualProgress()
		{
			CallRefreshDelegate(refreshMyRitualProgressHandler);
		}
		
		public void RefreshGuildLevelExp()
		{
			CallRefreshDelegate(refreshGuildLvExpHandler);
		}

		public void RefreshGuildRitualProgress()
		{
			CallRefreshDelegate(refreshGuildRitualProgressHandler);
		}
		
		/// <summary>
		/// The proxy's daily reset runs before views are notified, so handlers read data that has
		/// already been reset. The main reminder is refreshed last.
		/// </summary>
		internal void DailyRefresh()
		{
			GuildProxy.instance.DailyRefresh();
			CallRefreshDelegate(dailyRefreshHandler);
			
			RefreshMainReminderStat();
		}
		
		internal void RefreshMainReminderStat()
		{
			CallRefreshDelegate(refreshMainReminderHandler);
		}
		
		internal void RefreshTerritoryStat()
		{
			CallRefreshDelegate(refreshTerritoryReminderHandler);
		}

		public void RefreshGuildWarStat()
		{
			CallRefreshDelegate(refreshGuildWarReminderHandler);
		}

		/// <summary>
		/// An id of 0, meaning no member has been visited yet, also counts as being in one's own
		/// territory. This is static but reads through instance, so it needs the singleton to
		/// exist.
		/// </summary>
		public static bool IsInOwnTerritory
		{
			get
			{
				return instance.CurrentVisitingMemberID == 0 || instance.CurrentVisitingMemberID == GameProxy.instance.PlayerInfo.charId;
			}
		}
		
		private void OnDestroy()
		{
			UnregisterProtocol();
		}

		/// <summary>
		/// Each model drops its handlers and its reference. The null checks make a second call
		/// harmless.
		/// </summary>
		private void UnregisterProtocol()
		{
			if (_guildBase != null)
			{
				_guildBase.RemoveProtocol();
				_guildBase = null;
			}
			if (_guildRitual != null)
			{
				_guildRitual.RemoveProtocol();
				_guildRitual = null;
			}
			if (_guildCopy != null)
			{
				_guildCopy.RemoveProtocol();
				_guildCopy = null;
			}
			if (_guildTerritory != null)
			{
				_guildTerritory.RemoveProtocol();
				_guildTerritory = null;
			}
			if (_guildTech != null)
			{
				_guildTech.RemoveProtocol();
				_guildTech = null;
			}
			if (_guildWar != null)
			{
				_guildWar.RemoveProtocol();
				_guildWar = null;
			}
		}
		
		/// <summary>
		/// Every refresh notification goes through here, so an unsubscribed delegate is skipped
		/// instead of throwing.
		/// </summary>
		private void CallRefreshDelegate(VOID_VOID_delegate dlg)
		{
			if (dlg != null)
			{
				dlg();
			}
		}
		
		/// <summary>
		/// By default, each source becomes its own award entry. When shouldCombineSameResource is
		/// true, a source whose sourceId and sourceType match an existing entry adds its sourceNum
		/// to that entry's count. For example, two sources of type 1, id 5 with counts 10 and 3
		/// give a single entry with count 13.
		/// </summary>
		public void CommonGotAwardProcess(List<ClientSource> sources, bool shouldCombineSameResource = false)
		{
			List<GameResData> awardList = new List<GameResData>();
			bool shouldAddToList = false;
			for (int i = 0, imax = sources.Count; i < imax; i++)
			{
				if (!shouldCombineSameResource)
				{
					awardList.Add(GameResUtil.ConvertGameResDataFromClientSource(sources[i],null));
					continue;
				}

				shouldAddToList = false;
				for (int j = 0, jmax = awardList.Count; j < jmax; j++)
				{
					if (awardList[j].subId == sources[i].sourceId &&
					    (uint)awardList[j].eGameResType == sources[i].sourceType)
					{
						awardList[j].count += sources[i].sourceNum;
						shouldAddToList = true;
					}
				}
				
				if (!shouldAddToList)
				{
					awardList.Add(GameResUtil.ConvertGameResDataFromClientSource(sources[i],null));
				}
			}
			
			GetAwardController.instance.SetAwardList(awardList);
		}



		/// <summary>
		/// These are the signatures of the typed handler fields declared at the top of the class
		/// and of refreshOpponentMembersList.
		/// </summary>
		public delegate void TerritorySuppressedDelegate(uint territoryID, string helperName);
		public delegate void ServerTerritoryDelegate(GuildTerritoryChapter chapter);
		public delegate void ChooseAttackTargetSuccessDelegate(MyTerritoryInfo info);
		public delegate void RefreshOpponentMembersList(List<ClientGuildMember> list);
		
		/// <summary>
		/// Posts a help message built from the player's name, the territory's display name and the
		/// player's charId through ChatController with the Normal chat kind, and then shows a
		/// floating confirmation.
		/// </summary>
		public void SendHelpSurrenctMessage(MyTerritoryInfo info)
		{
			ChatController.instance.C2SSendChat(3, Language.GetLanguageById(14420028, 
			                                                                GameProxy.instance.PlayerInfo.playerName,
			                                                                Language.GetLanguageById(info.TerritoryData.nameUIWordsID),
			                                                                GameProxy.instance.PlayerInfo.charId),
			                                    GameProxy.instance.PlayerInfo.charId, Zenlavio.Game.EChatKind.Normal, true);
			Alert.FlyWordsProperty(Language.GetLanguageById(14420033));
		}
		
		/// <summary>
		/// Splits an experience total into a base part and a guild tech bonus part, using the
		/// guild's tech level and that level's bonusPowerPercent. Outside a guild, or when no tech
		/// data exists for the level, all of the experience counts as base.
		/// </summary>
		public static void SplitExp(uint totalExp, out uint baseExp, out uint addExp)
		{
			if (GuildProxy.instance.MyGuildInfo == null)
			{
				baseExp = totalExp;
				addExp = 0;
				return;
			}
			
			uint guildLvl = GuildProxy.instance.MyGuildInfo.techLevel;
			GuildTechData data = GuildTechData.GetGuildTechDataByLevel(guildLvl);
			if (data == null)
			{
				baseExp = totalExp;
				addExp = 0;
			}
			else
			{
				// The base part is the total divided by (1 + percent/100), rounded up. For
				// example, total 101 with a 10 percent bonus gives 101 / 1.1 ≈ 91.8, so the base
				// is 92 and the bonus is 9. Capping the base at the total keeps the unsigned
				// subtraction below from wrapping.
				baseExp = (uint)Mathf.CeilToInt((float)totalExp / (1f + data.bonusPowerPercent * 0.01f));
				if (baseExp > totalExp)
				{
					baseExp = totalExp;
				}
				addExp = totalExp - baseExp;
			}
		}
		#endregion
	}
}
