/*
 * Sends ranking requests to the lobby server and handles the four matching replies. Start
 * registers one observer per reply packet with the Facade, keyed by the packet id as a string, and
 * OnDestroy removes the same four. RequestRankData serves a cached list from RankProxy when it can
 * and otherwise asks the server. The rank-data reply stores its list in RankProxy and opens a view
 * through OpenWithType. The formation, hero and weapon replies are turned into client models and
 * passed to RankProxy, whose delegates let subscribed views show tips.
 */
using System;
using System.Collections.Generic;
using GameBase;
using GameBase.Protocol;
using Zenlavio.Arena.Controller;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Guild.View;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Rank.Model;
using Zenlavio.Rank.View;
using Zenlavio.UI;
using Zenlavio.Uncharted.View;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using UnityEngine;

namespace Zenlavio.Rank.Controller
{
    public class RankController : MonoBehaviour
    {
        public static RankController instance;

        void Awake()
        {
            // A second RankController throws on Awake, so only the first one becomes instance.
            if (null != instance)
            {
                throw new Exception("RankController must be singleton");
            }
            else
            {
                instance = this;
            }
        }

        // Use this for initialization
        void Start()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKDATA_RET).ToString(), new Func<INotification, bool>(LOBBY2CLIENT_GETRANKDATA_RET_Handler));
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET).ToString(),
                new Func<INotification, bool>(LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler));
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKHERO_RET).ToString()
                , new Func<INotification, bool>(LOBBY2CLIENT_GETRANKHERO_RET_Handler));
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET).ToString()
                , new Func<INotification, bool>(LOBBY2CLIENT_GETRANKWEAPON_RET_Handler));
        }
        #region 销毁

        void OnDestroy()
        {
            // Removal is skipped when Facade.Instance is null. The new delegates match the
            // registered ones by target and method, so each removal finds its registration.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKDATA_RET).ToString(),
                    new Func<INotification, bool>(LOBBY2CLIENT_GETRANKDATA_RET_Handler));
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET).ToString(),
                    new Func<INotification, bool>(LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler));
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKHERO_RET).ToString()
                    , new Func<INotification, bool>(LOBBY2CLIENT_GETRANKHERO_RET_Handler));
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET).ToString()
                    , new Func<INotification, bool>(LOBBY2CLIENT_GETRANKWEAPON_RET_Handler));
            }
        }

        #endregion

        /// <summary>
        /// Picks the view by rank type: arena uses RankArenaView, guild war and secret-hole-star
        /// use their own views, and all other types use RankView. The guild war and
        /// secret-hole-star views open only when the list is nonempty and its first entry has
        /// items; otherwise a floating error text appears. For example, a guild war list whose
        /// first entry has no items shows text 14448012 and opens nothing.
        /// </summary>
        public void OpenWithType(List<ClientRankList> list, ERankType type)
        {
            switch (type)
            {
                case ERankType.ERankType_Arena:
                    RankArenaView raView = UIMgr.instance.Open<RankArenaView>(RankArenaView.PrefabPath);
                    raView.CreateItems(list, type);
                    break;
                case ERankType.ERankType_GuildWar:
                    if (list.Count > 0 && list[0].items.Count > 0)
                    {
                        GuildWarRankingView gv = UIMgr.instance.Open<GuildWarRankingView>("ui/guild/guild_war_ranking_view");
                        gv.CreateItems(list);
                    }
                    else
                    {
                        Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14448012));
                    }
                    break;
                case ERankType.ERankType_SecretHoleStar:
                    if (list.Count > 0 && list[0].items.Count > 0)
                    {
                        UnchartedRankingView view = UIMgr.instance.Open<UnchartedRankingView>("ui/uncharted/uncharted_ranking_view");
                        view.CreateItems(list);
                    }
                    else
                    {
                        Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(15000917));
                    }
                    break;
                default:
                    RankView rankView = UIMgr.instance.Open<RankView>(RankView.PrefabPath);
                    rankView.CreateItems(list, type);
                    break;
            }
        }

        public void RequestRankData(ERankType type, bool forceRefresh = false)
        {
            // A cached nonempty list opens at once unless forceRefresh is set. Otherwise,
            // including when the cached list is empty, a request goes out and the view opens later
            // from LOBBY2CLIENT_GETRANKDATA_RET_Handler.
            List<ClientRankList> list = RankProxy.instance.GetClientRankList(type);
            if (list != null && list.Count > 0 && !forceRefresh)
            {
                OpenWithType(list, type);
            }
            else
            {
                CLIENT2LOBBY_GetRankData_Req req = new CLIENT2LOBBY_GetRankData_Req();
                req.type = type;
                ProtocolProxy.Instance.SendProtocol(req);
            }
        }

        /// <summary>
        /// Asks for another player's formation; the reply arrives in
        /// LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler.
        /// </summary>
        public void RequestRankFiveHero(ulong charid, ChangeFormationType formationType)
        {
            CLIENT2LOBBYGetTargetUserinfoReq req = new CLIENT2LOBBYGetTargetUserinfoReq();
            req.dstCharId = charid;
            req.type = formationType;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// LOBBY2CLIENT_GETRANKHERO_RET_Handler handles the reply and turns it into a hero tip.
        /// </summary>
        public void RequestRankHero(ulong charid, uint templateId)
        {
            CLIENT2LOBBY_GetRankHero_Req req = new CLIENT2LOBBY_GetRankHero_Req();
            req.charId = charid;
            req.templateId = templateId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// LOBBY2CLIENT_GETRANKWEAPON_RET_Handler handles the reply, which it looks up by the
        /// weapon's template id.
        /// </summary>
        public void RequestRankWeapon(ulong charid, ulong instanceId)
        {
            CLIENT2LOBBY_GetRankWeapon_Req req = new CLIENT2LOBBY_GetRankWeapon_Req();
            req.charId = charid;
            req.instanceId = instanceId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public bool LOBBY2CLIENT_GETRANKDATA_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetRankData_Ret ret = note.Body as LOBBY2CLIENT_GetRankData_Ret;
            // A nonzero ret is used directly as a language id for the error text, and the handler
            // returns false. The other three handlers follow the same pattern.
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                return false;
            }
            else
            {
                // Exploits and Harm rankings are acknowledged with true but are neither cached nor
                // opened here.
                if (ret.info.type == ERankType.ERankType_Exploits || ret.info.type == ERankType.ERankType_Harm)
                {
                    return true;
                }

                // The single ClientRankList in the reply is wrapped in a new list. That list
                // replaces any cached list for its type before the view opens.
                List<ClientRankList> list = new List<ClientRankList>();
                list.Add(ret.info);
                RankProxy.instance.AddClientRankList(list, ret.info.type);
                OpenWithType(list, ret.info.type);
            }
            return true;
        }

        public bool LOBBY2CLIENT_GET_TARGET_USERINFO_RET_Handler(INotification note)
        {
            LOBBY2CLIENTGetTargetUserInfoRet ret = note.Body as LOBBY2CLIENTGetTargetUserInfoRet;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                return false;
            }
            else
            {
                // Builds an arena-opponent model only so RankProxy subscribers can show a
                // five-hero tip. The name bytes are decoded as UTF-8, and the win count and robot
                // flag are both zero.
                ClientArenaOpponent cao = new ClientArenaOpponent();
                cao.battle_player = new ClientBattlePlayer();
                cao.battle_player.charId = ret.myCharId;
                cao.battle_player.charName = System.Text.Encoding.UTF8.GetString(ret.charName);
                cao.battle_player.charLevel = ret.charLevel;
                cao.battle_player.photo = ret.photo;
                cao.battle_player.vipLevel = ret.vipLevel;
                cao.battle_player.effect = ret.effect;
                cao.totalWin = 0;
                cao.battle_player.isRobot = 0;
                // Each formation hero keeps only its template id and level. Evolution and force
                // levels are fixed at 1, and the name is an empty byte array.
                for (int i = 0, count = ret.formationHero.Count; i < count; i++)
                {
                    ClientHeroInfo info = ret.formationHero[i];
                    ClientBattleHero hero = new ClientBattleHero();
                    hero.templateId = info.templateId;
                    hero.level = info.level;
                    hero.evolutionLevel = 1;
                    hero.forceLevel = 1;
                    hero.heroName = System.Text.Encoding.Default.GetBytes(string.Empty);
                    cao.battle_player.hero.Add(hero);
                }
                RankProxy.instance.ShowFiveHeroTip(cao);
            }
            return true;
        }

        public bool LOBBY2CLIENT_GETRANKHERO_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetRankHero_Ret ret = note.Body as LOBBY2CLIENT_GetRankHero_Ret;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                return false;
            }
            else
            {
                // Level is cast to ushort and star to byte, so values above 65535 or 255 would
                // wrap. Power comes from the reply's effect value.
                HeroInfo heroInfo = new HeroInfo(ret.templateId, (ushort)ret.level, 1);
                heroInfo.StarLevel = (byte)ret.star;
                heroInfo.power = ret.effect;
                if (heroInfo != null)
                {
                    RankProxy.instance.ShowHeroTip(heroInfo);
                }
                else
                {
                    MDebug.LogError("templateid not exist=" + ret.templateId);
                }
            }
            return true;
        }

        public bool LOBBY2CLIENT_GETRANKWEAPON_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetRankWeapon_Ret ret = note.Body as LOBBY2CLIENT_GetRankWeapon_Ret;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
                return false;
            }
            else
            {
                // Only the template id is used. When no EquipNewData exists for it, an error is
                // logged and no tip appears, but the handler still returns true.
                EquipNewData equipData = EquipNewData.GetEquipNewData(ret.templateId);
                if (equipData != null)
                {
                    RankProxy.instance.ShowWeaponTip(equipData);
                }
                else
                {
                    MDebug.LogError("templateid not exist=" + ret.templateId);
                }
            }
            return true;
        }
    }
}
