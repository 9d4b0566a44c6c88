/*
 * Two client-side handler groups for guild features. GuildTerritory and GuildWar each register a
 * set of server reply and notification handlers with the observer facade, keyed by the string form
 * of a packet number, and RemoveProtocol detaches the same set. Each handler casts the
 * notification body to its message type and checks the result code where there is one. It then
 * writes the data into GuildProxy, GameProxy, BattleProxy or its own fields, and calls an optional
 * delegate on GuildController so open views can redraw. Both classes can also build a
 * BattleStartInfo and hand it to GameController: the territory battle from a reply plus
 * _currentMapID, and the war battle from two players kept from an earlier attack reply.
 */
using System;
using Zenlavio;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Battle.Model;
using Zenlavio.Battle;
using Zenlavio.Guild.View;
using UnityEngine;
using Zenlavio.Guild.Model;
using Zenlavio.Map;
using Zenlavio.Map.Model;
using Zenlavio.Task.Model;
using Zenlavio.Task;
using Zenlavio.Vip;
using Zenlavio.Vip.Model;
using ProtoBuf;
using System.Collections.Generic;
using GameBase.ResMgr;



namespace Zenlavio.Guild.Controller
{
    /// <summary>
    /// Handles replies for guild territory: stats, patrols, patrol rewards, other members'
    /// territories, suppression, and the data for a territory battle.
    /// </summary>
    public class GuildTerritory
    {
        /// <summary>
        /// Read only by the battle-player handler to choose MapData; other code has to set it
        /// before that reply arrives, because the handler trusts whatever value is here.
        /// </summary>
        public uint _currentMapID;
        public GuildTerritory()
        {

        }
        /// <summary>
        /// Subscribes nine handlers; if the facade instance is null, nothing is registered and no
        /// error is raised.
        /// </summary>
        public void RegisterProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                // The key is the numeric value of the PacketDef member turned into a string;
                // RemoveProtocol has to build the identical string and pass the same method to
                // detach it.
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF).ToString(), LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET).ToString(), LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET).ToString(), LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET).ToString(), LOBBY2CLIENT_PATROLGUILDTERRITORY_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET).ToString(), LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET).ToString(), LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET).ToString(), LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET).ToString(), LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET).ToString(), LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret_Handler);

            }
        }

        /// <summary>
        /// Mirrors RegisterProtocol pair by pair; a handler left out here would keep receiving
        /// packets after this object is no longer in use.
        /// </summary>
        public void RemoveProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF).ToString(), LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET).ToString(), LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET).ToString(), LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET).ToString(), LOBBY2CLIENT_PATROLGUILDTERRITORY_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET).ToString(), LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET).ToString(), LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET).ToString(), LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET).ToString(), LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(((uint)Protocol.PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET).ToString(), LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret_Handler);
            }
        }

        /// <summary>
        /// The riot-done notification has no result code. It is applied to GuildController's
        /// ChosenTerritoryID rather than to a territory id in the message, so it lands on whichever
        /// territory the player currently has chosen.
        /// </summary>
        private bool LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf ntf = note.Body as LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf;
            // Proxy events are updated before the delegate below runs, so the view redraws from
            // the new data.
            GuildProxy.instance.UpdateTerritoryEvents(GuildController.instance.ChosenTerritoryID, ntf.item, ntf.name);
            this.RefreshTerritoryStatForRiotSuppressed(GuildController.instance.ChosenTerritoryID, ntf.name);
            return true;
        }

        /// <summary>
        /// On success, stores the territory stats, redraws the territory list and clears the
        /// controller's force-refresh flag; on any error code it only shows the looked-up message,
        /// and the flag keeps its old value.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildTerritoryInfo_Ret ret = note.Body as LOBBY2CLIENT_GetGuildTerritoryInfo_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.SetTerritoryStat(ret.info);
                    RefreshTerritoryList();
                    GuildController.instance.ShouldForceRefreshTerritoryList = false;
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, converts ret.sources into the reward list that BattleProxy holds for the
        /// finished battle.
        /// </summary>
        private bool LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_AttackGuildTerritoryResult_Ret ret = note.Body as LOBBY2CLIENT_AttackGuildTerritoryResult_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    // If BattleProxy does not exist yet, the rewards from this reply are dropped
                    // without any message.
                    if (BattleProxy.instance != null)
                    {
                        BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(ret.sources));
                    }
                    break;
                default:
                    // Unlike the other territory handlers, a failure here opens a confirm dialog
                    // with an empty title, and its callback reloads the whole game.
                    Alert.Confirm(string.Empty, Language.GetLanguageById(ret.ret), GameController.instance.ReLoadGame);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, the chapter is written into the proxy and its hero is added to the patrol
        /// set before the success delegate runs, so listeners see the hero already marked as
        /// patrolling.
        /// </summary>
        private bool LOBBY2CLIENT_PATROLGUILDTERRITORY_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_PatrolGuildTerritory_Ret ret = note.Body as LOBBY2CLIENT_PatrolGuildTerritory_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.UpdateTerritoryInfo(ret.item);
                    GuildProxy.instance.AddPatrolHero(ret.item.hero_id);
                    OnSendPatrolHeroSuccess(ret.item);
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This reply carries only a result code and sources, so the territory that gets reset and
        /// reported is taken from ChosenTerritoryID. That value must not change between sending the
        /// reward request and receiving the reply.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildTerritoryReward_Ret ret = note.Body as LOBBY2CLIENT_GetGuildTerritoryReward_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.ResetTerritory(GuildController.instance.ChosenTerritoryID);
                    OnGetPatrolRewardsSuccess(GuildController.instance.ChosenTerritoryID);
                    // The award flow runs after the reset and the delegate; its second argument is
                    // true here and false in the suppression handler.
                    GuildController.instance.CommonGotAwardProcess(ret.sources, true);
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, stores the list of other members' territories and redraws the overview
        /// through the shared null-checked delegate helper.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret ret = note.Body as LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.SetOtherMemberTerritoryList(ret.item);
                    RefreshMemberTerritoryOverview();
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the visited member's territory detail. ret.info must be non-null, since its item
        /// count is read directly.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret ret = note.Body as LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    // Example: an info with two items is stored, the member list view is closed,
                    // and both the member info and the territory list are redrawn. With zero items
                    // a fixed language message is shown and the guild territory view is opened
                    // again instead.
                    if (ret.info.item.Count > 0)
                    {
                        GuildProxy.instance.SetOtherMemberTerritoryInfo(ret.info);
                        UIMgr.instance.Close("ui/guild/guild_member_territory_list_view");
                        RefreshMemberTerritoryInfo();
                        RefreshTerritoryList();
                    }
                    else {
                        Alert.FlyWordErr(Language.GetLanguageById(14420034u));
                        GuildController.instance.OpenGuildTerritory();
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, records the count returned as ret.suppressTimes under GuildSuppressTimes and
        /// runs the award flow. It then asks again for the visited member's territory, and that
        /// reply goes through the member-info handler above to redraw the view.
        /// </summary>
        private bool LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret ret = note.Body as LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    GameProxy.instance.SetRefreshCount(ERefershType.GuildSuppressTimes, ret.suppressTimes);
                    GuildController.instance.CommonGotAwardProcess(ret.sources, false);
                    // CurrentVisitingMemberID must still name the member who was suppressed, or
                    // the refresh loads someone else's territory.
                    GuildController.instance.SendRetrieveGuildMemberTerritoryRequest(GuildController.instance.CurrentVisitingMemberID);
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// No result code is checked here; every reply is turned into a battle setup for the map
        /// named by _currentMapID.
        /// </summary>
        private bool LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret ret = note.Body as LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret;
            BattleStartInfo startInfo = new BattleStartInfo();
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the seed
            // falls anywhere from int.MinValue to int.MaxValue minus one.
            startInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            startInfo.mapData = MapData.GetMapData(_currentMapID);
            // Starts with an empty own-soldier list for the parse call to work on.
            startInfo.mySoldierInfoList = new System.Collections.Generic.List<BattleSoldierInfo>();
            startInfo.eMapSubType = EMapSubType.Guild_Territory;
            // Only one player comes from this reply, so null goes in the enemy slot and startInfo
            // is filled in place through ref.
            BattleUtil.ParseClientBattlePlayer(ret.battle_player, null, ref startInfo, EMapSubType.Guild_Territory);
            // Assigned after the parse call, so the map's recommended capacity is the value kept,
            // whatever the parse wrote.
            startInfo.enemyFightingCapacity = startInfo.mapData.recommendFightCapacity;
            // The path is built from the map id. For example, a mapID of 7 loads
            // "config/battle_map_data/7".
            startInfo.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + startInfo.mapData.mapID);
            // Handing the setup to GameController is the last step; nothing in this method starts
            // the battle itself.
            GameController.instance.BattleStartInfo = startInfo;
            return true;
        }


        // Refresh UI Below 

        private void RefreshTerritoryStatForRiotSuppressed(uint territoryID, string helperName) 
        {
            // Calls the controller's two-argument delegate only when a view has set it, passing
            // ChosenTerritoryID and the helper name from the notification.
            if (GuildController.instance.refreshTerritoryStatForRiotSuppressedHandler != null)
            {
                GuildController.instance.refreshTerritoryStatForRiotSuppressedHandler(GuildController.instance.ChosenTerritoryID, helperName);
            }
        }
        
        /// <summary>
        /// Public so other code can force a territory list redraw without waiting for a packet.
        /// </summary>
        public void RefreshTerritoryList() 
        {
            this.CallRefreshDelegate(GuildController.instance.refreshTerritoryListHandler);
        }

        /// <summary>
        /// Passes the patrol chapter from the reply to a listener, if one is set.
        /// </summary>
        private void OnSendPatrolHeroSuccess(Protocol.GuildTerritoryChapter chapter) 
        {
            if (GuildController.instance.sendPatrolHeroSuccessHandler != null)
            {
                GuildController.instance.sendPatrolHeroSuccessHandler(chapter);
            }
         }

        /// <summary>
        /// Reports which territory had its rewards collected; the id comes from ChosenTerritoryID
        /// in the caller.
        /// </summary>
        private void OnGetPatrolRewardsSuccess(uint territoryID)
        {
            if (GuildController.instance.getPatrolRewardsSuccessHandler != null)
            {
                GuildController.instance.getPatrolRewardsSuccessHandler(territoryID);
            }
        }


        private void RefreshMemberTerritoryOverview() 
        {
            this.CallRefreshDelegate(GuildController.instance.refreshMemberTerritoryOverviewHandler);
        }

        private void RefreshMemberTerritoryInfo() 
        {
            this.CallRefreshDelegate(GuildController.instance.refreshMemberTerritoryInfoHandler);
        }

        /// <summary>
        /// Shared null check for the three no-argument refresh delegates; a null delegate means no
        /// view is listening, and the call does nothing.
        /// </summary>
        private void CallRefreshDelegate(Game.DelegatesDefine.VOID_VOID_delegate dlg) 
        {
            if (dlg != null)
            {
                dlg();
            }
        }
    }

    /// <summary>
    /// Handles guild war replies and notifications, and keeps the war state that the views and
    /// StartGuildWarBattle read from these public fields.
    /// </summary>
    public class GuildWar 
    {
        /// <summary>
        /// Set from the war-info reply, or from the opponent list when a select-enemy reply
        /// succeeds.
        /// </summary>
        public ClientGuildInfo _currentInWarEnemy;
        /// <summary>
        /// Both of these are copied as received from the war-info reply; nothing in this class
        /// counts the seconds down.
        /// </summary>
        public bool _isWarInProgress;
        public uint _warRemainSeconds;
        /// <summary>
        /// Holds the list object from the enemy-list reply by reference; the select-enemy handler
        /// searches it by guild id.
        /// </summary>
        public List<ClientGuildInfo> _opponentGuildList;
        /// <summary>
        /// Together with _enemyPlayer, set by a successful attack reply and consumed, then cleared,
        /// by StartGuildWarBattle.
        /// </summary>
        public ClientBattlePlayer _myPlayer;
        public ClientBattlePlayer _enemyPlayer;


        public GuildWar() {
        }
        /// <summary>
        /// Registers nine handlers under string keys made from plain numeric literals rather than
        /// enum members; each key must match its RemoveProtocol entry exactly.
        /// </summary>
        public void RegisterProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RegisterObserver(210166.ToString(), LOBBY2CLIENT_GUILDWARMSG_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210168.ToString(), LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210167.ToString(), LOBBY2CLIENT_GUILDWARENDMSG_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210159.ToString(), LOBBY2CLIENT_GETGUILDWARINFO_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210155.ToString(), LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210157.ToString(), LOBBY2CLIENT_SELECTGUILDWARENEMY_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210161.ToString(), LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET_Handler);

                Observers.Facade.Instance.RegisterObserver(210163.ToString(), LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210165.ToString(), LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET_Handler);

            }
        }

        public void RemoveProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(210166.ToString(), LOBBY2CLIENT_GUILDWARMSG_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210168.ToString(), LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210167.ToString(), LOBBY2CLIENT_GUILDWARENDMSG_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210159.ToString(), LOBBY2CLIENT_GETGUILDWARINFO_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210155.ToString(), LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210157.ToString(), LOBBY2CLIENT_SELECTGUILDWARENEMY_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210161.ToString(), LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET_Handler);

                Observers.Facade.Instance.RemoveObserver(210163.ToString(), LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210165.ToString(), LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET_Handler);
            }
        }

        /// <summary>
        /// Does nothing for an empty message list. Otherwise it appends the messages, forwards them
        /// to chat, and sets the guild's war exp from the last entry. For example, totals of 10, 20
        /// and 30 leave warExp at 30.
        /// </summary>
        private bool LOBBY2CLIENT_GUILDWARMSG_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildWarMsg_Ntf ntf = note.Body as LOBBY2CLIENT_GuildWarMsg_Ntf;
            if (ntf.msg.Count > 0) {
                this.RefreshWarMessage(ntf.msg);
                GuildProxy.instance.SendToChat(ntf.msg);
                this.RefreshMyGuildWarExp(ntf.msg[ntf.msg.Count - 1].total_exp);
            }
            return true;
        }

        /// <summary>
        /// Writes straight into GuildProxy's MyGuildInfo, which must exist, before the optional
        /// delegate runs.
        /// </summary>
        private void RefreshMyGuildWarExp(uint totalWarExp) {
            GuildProxy.instance.MyGuildInfo.warExp = totalWarExp;
            if (GuildController.instance.refreshWarExpHandler != null) 
            {
                GuildController.instance.refreshWarExpHandler();
            }
        }

        private bool LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildWarEndPlayerMsg_Ntf ntf = note.Body as LOBBY2CLIENT_GuildWarEndPlayerMsg_Ntf;
            this.RefreshWarEndPlayerMessage(ntf.msg);
            return true;
        }

        /// <summary>
        /// The end messages are stored before endGuildWarHandler runs, so that listener can read
        /// them.
        /// </summary>
        private bool LOBBY2CLIENT_GUILDWARENDMSG_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildWarEndMsg_Ntf ntf = note.Body as LOBBY2CLIENT_GuildWarEndMsg_Ntf;
            this.RefreshWarEndMessage(ntf.msg);
            if (GuildController.instance.endGuildWarHandler != null)
            {
                GuildController.instance.endGuildWarHandler();
            }
            return true;
        }

        /// <summary>
        /// No result code is checked. The reply sets the opponent, progress and seconds, replaces
        /// the message list, sets the war exp, and then asks the proxy to recompute war stats.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDWARINFO_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildWarInfo_Ret ret = note.Body as LOBBY2CLIENT_GetGuildWarInfo_Ret;
            this.RefreshWarInfo(ret.enemyGuild, ret.opening, ret.seconds);
            if (ret.msg.Count > 0) {
                // Passes shouldClearList as true, whereas the broadcast notification handler uses
                // the default false.
                this.RefreshWarMessage(ret.msg, true);
            }
            this.RefreshMyGuildWarExp(ret.total_exp);
            GuildProxy.instance.RefreshWarStat();
            return true;
        }

        /// <summary>
        /// On success, keeps the received list itself, not a copy, and redraws the opponent list.
        /// </summary>
        private bool LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_GetGuildWarEnemyList_Ret ret = note.Body as LOBBY2CLIENT_GetGuildWarEnemyList_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    _opponentGuildList = ret.item;
                    if (GuildController.instance.refreshWarOpponentListHandler != null) 
                    {
                        GuildController.instance.refreshWarOpponentListHandler();
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, looks up the chosen guild id in the stored opponent list. If the list is
        /// null or has no match, nothing changes and the choose-opponent view stays open, yet the
        /// handler still returns true.
        /// </summary>
        private bool LOBBY2CLIENT_SELECTGUILDWARENEMY_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_SelectGuildWarEnemy_Ret ret = note.Body as LOBBY2CLIENT_SelectGuildWarEnemy_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    if (_opponentGuildList != null) {
                        for (int i = 0, iMax = _opponentGuildList.Count; i < iMax; i++) {
                            if (_opponentGuildList[i].info.id == ret.guildid)
                            {
                                _currentInWarEnemy = _opponentGuildList[i];
                                if (GuildController.instance.refreshWarInfoHandler != null) {
                                    GuildController.instance.refreshWarInfoHandler();
                                }
                                UIMgr.instance.Close("ui/guild/guild_choose_war_opponent_view");
                                // Stops at the first match, so with duplicate ids the earliest
                                // entry wins.
                                break;
                            }
                        }
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The member list goes straight to the delegate and is not stored; without a listener the
        /// data is lost.
        /// </summary>
        private bool LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret ret = note.Body as LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    if (GuildController.instance.refreshOpponentMembersList != null) {
                        GuildController.instance.refreshOpponentMembersList(ret.item);
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    return false;
            }
            return true;
        }

        /// <summary>
        /// On success, stores both battle players and opens the view that shows the chosen opponent
        /// member. On failure it also asks for fresh war info so the screen catches up with the
        /// server.
        /// </summary>
        private bool LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_AttackGuildWarEnemy_Ret ret = note.Body as LOBBY2CLIENT_AttackGuildWarEnemy_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    _myPlayer = ret.battle_player;
                    _enemyPlayer = ret.enemy_player;
                    UIMgr.instance.Open<GuildGotOpponentMemberView>("ui/guild/guild_got_opponent_member_view");
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    GuildController.instance.SendRetrieveWarInfoRequest();
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The rewards and the GuildWarTimes count from ret.attacked_times are both skipped when
        /// BattleProxy is null. On failure, fresh war info is requested, as in the attack handler.
        /// </summary>
        private bool LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET_Handler(Observers.Interfaces.INotification note){
            LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret ret = note.Body as LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret;
            switch((emLobby2ClientErr)ret.ret){
                case emLobby2ClientErr.L2C_SUCCESS:
                    if (BattleProxy.instance != null)
                    {
                        BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(ret.sources));
                        GameProxy.instance.SetRefreshCount(ERefershType.GuildWarTimes, ret.attacked_times);
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    GuildController.instance.SendRetrieveWarInfoRequest();
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites all three war fields at once, including setting the enemy to whatever the
        /// reply holds, before notifying the view.
        /// </summary>
        private void RefreshWarInfo(ClientGuildInfo opponentGuildInfo, bool isInProgress, uint remainSeconds) {

            _currentInWarEnemy = opponentGuildInfo;
            _isWarInProgress = isInProgress;
            _warRemainSeconds = remainSeconds;

            if (GuildController.instance.refreshWarInfoHandler != null) {
                GuildController.instance.refreshWarInfoHandler();
            }
        }

        /// <summary>
        /// By default new messages are passed with shouldClearList false; only the war-info reply
        /// passes true.
        /// </summary>
        private void RefreshWarMessage(System.Collections.Generic.List<ClientGuildWarMsg> list, bool shouldClearList = false) 
        {
            GuildProxy.instance.RefreshWarMessages(list, shouldClearList);
            if (GuildController.instance.refreshWarMsgHandler != null)
            {
                GuildController.instance.refreshWarMsgHandler();
            }
        }

        /// <summary>
        /// This single-message version and the list version below share refreshWarMsgHandler, so
        /// one redraw covers both kinds of end message.
        /// </summary>
        private void RefreshWarEndPlayerMessage(ClientGuildWarEndMsg msg)
        {
            GuildProxy.instance.RefreshWarEndMessages(msg);
            if (GuildController.instance.refreshWarMsgHandler != null)
            {
                GuildController.instance.refreshWarMsgHandler();
            }
        }

        private void RefreshWarEndMessage(System.Collections.Generic.List<ClientGuildWarEndMsg> list) 
        {
            GuildProxy.instance.RefreshWarEndMessages( list);
            if (GuildController.instance.refreshWarMsgHandler != null)
            {
                GuildController.instance.refreshWarMsgHandler();
            }
        }

        /// <summary>
        /// Always closes the opponent-member view first. If an attack reply has stored both
        /// players, it builds the battle; otherwise it asks the controller to send a start request
        /// instead.
        /// </summary>
        public void StartGuildWarBattle()
        {

            UIMgr.instance.Close("ui/guild/guild_got_opponent_member_view");
            if (_myPlayer != null && _enemyPlayer != null)
            {
                BattleStartInfo startInfo = new BattleStartInfo();
                startInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                // Uses a fixed map id, unlike the territory battle, which reads _currentMapID.
                startInfo.mapData = MapData.GetMapData(590100010);
                startInfo.mySoldierInfoList = new System.Collections.Generic.List<BattleSoldierInfo>();
                startInfo.eMapSubType = EMapSubType.Guild_War;
                // Both stored players are parsed into startInfo here. No recommended enemy
                // capacity is assigned afterwards, unlike the territory version.
                BattleUtil.ParseClientBattlePlayer(_myPlayer, _enemyPlayer, ref startInfo, EMapSubType.Guild_War);
                startInfo.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + startInfo.mapData.mapID);
                GameController.instance.BattleStartInfo = startInfo;

                // Cleared after the hand-off so that a second call cannot start another battle
                // with the same pair and goes down the request path instead.
                _myPlayer = null;
                _enemyPlayer = null;
            }
            else
            {
                GuildController.instance.SendStartWarRequest();
            }

        }
    }
}
