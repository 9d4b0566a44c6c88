/*
 * Maps numeric message ids to the C# message classes and back, in two separate pairs of tables:
 * one for the login server, keyed by EProtocolId, and one for the lobby, keyed by PacketDef. Awake
 * creates the four dictionaries and publishes the component as the static Instance. Start then
 * fills the tables through AddLoginServerProtocol and AddProtocol. The static lookups all read
 * through Instance, so they work only after this component's Awake has run, and they find entries
 * only after its Start has finished. A lookup that finds nothing logs an error and returns null or
 * 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio;
using Zenlavio.Net;
using Zenlavio.Protocol;

namespace GameBase.Protocol
{
    /// <summary>
    /// As a MonoBehaviour it must be attached to a GameObject in a loaded scene, because Unity is
    /// what calls the Awake and Start below. Only one live component is accepted, since Awake
    /// refuses a second one while Instance is set.
    /// </summary>
    public class ProtocolConf : MonoBehaviour
    {
        /// <summary>
        /// Public static and not const, so the value is read at run time, and an assignment
        /// anywhere in the program changes it for every reader. Because it does not go through
        /// Instance, it can be read before any Awake has run.
        /// </summary>
        public static int PACKGE_LEN = 4;
        /// <summary>
        /// A mutable static holding 8. Like PACKGE_LEN it is independent of Instance and of the
        /// tables, so reading it never depends on this component's lifecycle.
        /// </summary>
        public static int PROTOCOL_HEAD_LENGTH = 8;

        /// <summary>
        /// Forward lobby table from a PacketDef value, taken as UInt32, to the class registered for
        /// it. It is written only by AddProtocol and read only by GetTypeByID. Entries named
        /// CLIENT2LOBBY and entries named LOBBY2CLIENT share this one table, so it is not split by
        /// direction.
        /// </summary>
        private Dictionary<uint, Type> _protocolDic;
        /// <summary>
        /// Reverse of _protocolDic. It is keyed by Type object identity, so only the exact
        /// registered class matches; a subclass or base class does not. AddProtocol writes both
        /// maps in the same call, which keeps them in step as long as no class is registered under
        /// two different ids.
        /// </summary>
        private Dictionary<Type, uint> _protocolDicReverse;


        /// <summary>
        /// The login server tables are kept apart from the lobby ones, so the same numeric id can
        /// name different classes in each. A caller chooses the table by calling either the
        /// LoginServer lookups or the plain ones.
        /// </summary>
        private Dictionary<uint, Type> _loginServerProtocolDic;
        /// <summary>
        /// Reverse of _loginServerProtocolDic. It is written only by AddLoginServerProtocol and
        /// read only by GetLoginServerIdByType.
        /// </summary>
        private Dictionary<Type, uint> _loginServerProtocolDicReverse;

        /// <summary>
        /// Assigned only in Awake. Every static lookup below dereferences it without a null check,
        /// so calling one before this component's Awake has run throws NullReferenceException
        /// rather than logging a miss.
        /// </summary>
        public static ProtocolConf Instance { get; private set; }

        /// <summary>
        /// Unity calls every Awake in a scene before any Start, so the tables exist, still empty,
        /// by the time other components start. The order of Awake calls across different objects is
        /// not fixed, though, so another component's Awake may still see Instance as null.
        /// </summary>
        void Awake()
        {
            // The maps are created here rather than in Start so that they are non-null as soon as
            // Awake finishes. A lookup made between Awake and Start therefore logs a miss instead
            // of failing on a null dictionary.
            _protocolDic = new Dictionary<uint, Type>();
            _protocolDicReverse = new Dictionary<Type, uint>();

            _loginServerProtocolDic = new Dictionary<uint, Type>();
            _loginServerProtocolDicReverse = new Dictionary<Type, uint>();

            // This check enforces the single-instance rule. If an earlier component already set
            // Instance, this one throws, and Instance keeps pointing to the first.
            if (Instance != null)
            {
                throw new Exception(" more than one ProtocolConf?");
            }

            // Instance is published only after the check has passed, so a later component never
            // overwrites it.
            Instance = this;
        }
        /// <summary>
        /// Registration runs in Start, after every Awake in the scene, so each lookup logs and
        /// returns null or 0 until this method finishes. Login ids go into the login tables first,
        /// and everything after them goes into the lobby tables. When a key is registered twice
        /// within one table, the later class is kept, because both helpers assign through the
        /// indexer instead of calling Add. Dictionary supports concurrent readers only while
        /// nothing writes to it, so a lookup from another thread must not overlap this method.
        /// </summary>
        void Start()
        {
            // Each login entry goes through AddLoginServerProtocol, which narrows the id to 16
            // bits. A later login lookup must therefore be made with that narrowed value.
            AddLoginServerProtocol(EProtocolId.ACCOUNT_LOGIN_REQ, typeof(PAccountLoginReq));
            AddLoginServerProtocol(EProtocolId.PLATFORM_LOGIN_REQ, typeof(PPlateformLoginReq));
            AddLoginServerProtocol(EProtocolId.LOGIN_RET, typeof(PLoginRet));
            AddLoginServerProtocol(EProtocolId.SERVER_LIST_REQ, typeof(PServerListReq));
            AddLoginServerProtocol(EProtocolId.SERVER_LIST_RET, typeof(PServerListRet));
            AddLoginServerProtocol(EProtocolId.SERVER_CHOOSE_REQ, typeof(PServerChooseReq));
            AddLoginServerProtocol(EProtocolId.SERVER_CHOOSE_RET, typeof(PServerChooseRet));


            // From here on, every entry is a PacketDef id stored through AddProtocol. Entries
            // named CLIENT2LOBBY and LOBBY2CLIENT share one table, so GetIdByType and GetTypeByID
            // can each serve either kind of class.
            AddProtocol(PacketDef.LOBBY2CLIENT_HEART_NTF, typeof(LOBBY2CLIENTHeartNtf));
            AddProtocol(PacketDef.CLIENT2LOBBY_HEART_REP, typeof(CLIENT2LOBBYHeartRep));
            // Lobby2CLIENT_GmCmd here and CLIENT2Lobby_GmCmd further down are distinct classes
            // under distinct PacketDef members, so each keeps its own entry in both maps.
            AddProtocol(PacketDef.LOBBY2CLIENT_GM_CMD, typeof(Lobby2CLIENT_GmCmd));
            AddProtocol(PacketDef.CLIENT2LOBBY_LOGIN_REQ, typeof(CLIENT2LOBBY_LoginReq));
            // LOBBY2CLIENT_LOGIN_FAILED is registered again in the character-creation group with
            // the same class. That second write stores the same key and value, so it leaves the
            // table unchanged.
            AddProtocol(PacketDef.LOBBY2CLIENT_LOGIN_FAILED, typeof(LOBBY2CLIENT_LoginFailed));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHARACTER_INFO_NTF, typeof(LOBBY2CLIENT_CharInfo));
            AddProtocol(PacketDef.LOBBY2CLIENT_LOAD_BAG_RET, typeof(LOBBY2CLIENT_LoadBagRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET, typeof(LOBBY2CLIENT_GetShopInfo_Ret));

            // Each message class needs its own AddProtocol line. Registering a request does not
            // register its reply, and registering a reply does not register its request.
            AddProtocol(PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET, typeof(LOBBY2CLIENT_ResetExpedition_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET, typeof(LOBBY2CLIENT_ExpeditionResult_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_GetRobotEffect_RET, typeof(LOBBY2CLIENT_GetRobotEffect_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_EXPEDITION_RESULT, typeof(CLIENT2LOBBY_ExpeditionResult));
            AddProtocol(PacketDef.CLIENT2LOBBY_RESET_EXPEDITION_REQ, typeof(CLIENT2LOBBY_ResetExpedition_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETROBOTEFFECT_REQ, typeof(CLIENT2LOBBY_GetRobotEffect_Req));

            AddProtocol(PacketDef.CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ, typeof(CLIENT2LOBBY_GetExpeditionBattlePlayer_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET, typeof(LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret));
            #region RebelArmy

            // Region markers only group lines in the editor. They have no effect on what is
            // registered or in what order.
            AddProtocol(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ, typeof(CLIENT2LOBBYRebelArmyBossTipReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET, typeof(LOBBY2CLIENTRebelArmyBossTipRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET, typeof(LOBBY2CLIENTRebelArmyBossRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET, typeof(LOBBY2CLIENTRebelArmyBattleStartRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET, typeof(LOBBY2CLIENTRebelArmyBattleEndRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET, typeof(LOBBY2CLIENTRebelArmyBossShareRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ, typeof(CLIENT2LOBBYRebelArmyBossReq));
            AddProtocol(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ, typeof(CLIENT2LOBBYRebelArmyBattleStartReq));
            AddProtocol(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ, typeof(CLIENT2LOBBYRebelArmyBattleEndReq));
            AddProtocol(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ, typeof(CLIENT2LOBBYRebelArmyBossShareReq));
            #endregion

            // The commit-all quest pair uses ids different from the single commit pair registered
            // later, so the two pairs do not overwrite each other.
            AddProtocol(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ, typeof(CLIENT2LOBBY_CommitQuestAllReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET, typeof(LOBBY2CLIENT_CommitQuestAllRet));

            AddProtocol(PacketDef.LOBBY2CLIENT_FESTIVITY_NTF, typeof(LOBBY2CLIENT_Festivity_Ntf));

            // The same PacketDef member and class appear again in the quest group below. The later
            // line rewrites an identical entry, so the table ends up with one entry for this id.
            AddProtocol(PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF, typeof(LOBBY2CLIENT_QuestObj));

            // Registered again below through the fully qualified Zenlavio.Protocol names. Those
            // resolve to the same enum member and type as here, because the namespace is imported,
            // so both lines write the same key and value.
            AddProtocol(PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF, typeof(LOBBY2CLIENT_NewMail_Ntf));

            // LOBBY2CLIENT_CHAT_RECORD_NTF is written again in the chat group below with the same
            // class, which leaves a single unchanged entry.
            AddProtocol(PacketDef.LOBBY2CLIENT_CHAT_RECORD_NTF, typeof(LOBBY2CLIENT_ChatRecord));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETCHATRECORD_REQ, typeof(CLIENT2LOBBY_GetChatRecord_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, typeof(LOBBY2CLIENT_CharBaseInfoUpdate));

            // The same pair is written again in the box section below, and the result is one
            // entry.
            AddProtocol(PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF, typeof(LOBBY2CLIENT_SupremeHotBoxNtf));

            AddProtocol(PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, typeof(LOBBY2CLIENT_SendThings));

            AddProtocol(PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, typeof(LOBBY2CLIENT_ReduceThings));

            AddProtocol(PacketDef.LOBBY2CLIENT_KICK_NTF, typeof(LOBBY2CLIENT_KickNtf));

            // REFERSHTIMES is used exactly as PacketDef declares it. Only the enum's numeric value
            // and the Type object reach the tables, so the spelling has no effect at run time.
            AddProtocol(PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF, typeof(LOBBY2CLIENT_RefershTimes_Ntf));

            // The fully qualified names point at the same Zenlavio.Protocol members that the short
            // names elsewhere use. Writing them out changes nothing about the stored ids.
            AddProtocol(Zenlavio.Protocol.PacketDef.LOBBY2CLIENT_MAIL_LIST, typeof(Zenlavio.Protocol.LOBBY2CLIENT_MailList));
            AddProtocol(Zenlavio.Protocol.PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF, typeof(Zenlavio.Protocol.LOBBY2CLIENT_NewMail_Ntf));
            AddProtocol(Zenlavio.Protocol.PacketDef.LOBBY2CLIENT_READMAIL_RET, typeof(Zenlavio.Protocol.LOBBY2CLIENT_ReadMail_Ret));
            AddProtocol(Zenlavio.Protocol.PacketDef.LOBBY2CLIENT_DELMAIL_NTF, typeof(Zenlavio.Protocol.LOBBY2CLIENT_DelMail_Ntf));
            AddProtocol(Zenlavio.Protocol.PacketDef.CLIENT2LOBBY_READMAIL_REQ, typeof(Zenlavio.Protocol.CLIENT2LOBBY_ReadMail_Req));
            AddProtocol(Zenlavio.Protocol.PacketDef.CLIENT2LOBBY_DELMAIL_REQ, typeof(Zenlavio.Protocol.CLIENT2LOBBY_DelMail_Req));
            AddProtocol(Zenlavio.Protocol.PacketDef.LOBBY2CLIENT_DELMAIL_RET, typeof(Zenlavio.Protocol.LOBBY2CLIENT_DelMail_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_BUYGOODS_RET, typeof(LOBBY2CLIENT_BuyGoods_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_REFRESHSHOP_RET, typeof(LOBBY2CLIENT_RefreshShop_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_BUYGOODS_REQ, typeof(CLIENT2LOBBY_BuyGoods_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_REFRESHSHOP_REQ, typeof(CLIENT2LOBBY_RefreshShop_Req));
            // This registers the CLIENT2Lobby_GmCmd class under its own id. Its counterpart
            // Lobby2CLIENT_GmCmd was registered near the top of the method, so the two classes
            // resolve to different ids.
            AddProtocol(PacketDef.CLIENT2LOBBY_GM_CMD, typeof(CLIENT2Lobby_GmCmd));

            AddProtocol(PacketDef.CLIENT2LOBBY_SIGNIN_REQ, typeof(CLIENT2LOBBY_SignIn_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF, typeof(LOBBY2CLIENT_SignInInfo_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SIGNIN_RET, typeof(LOBBY2CLIENT_SignIn_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ, typeof(CLIENT2LOBBY_GetVipSignInReward_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET, typeof(LOBBY2CLIENT_GetVipSignInReward_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_COMMIT_QUEST_RET, typeof(LOBBY2CLIENT_CommitQuestRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_NEW_QUEST_NTF, typeof(LOBBY2CLIENT_NewQuest));
            // This repeats the earlier LOBBY2CLIENT_QUEST_OBJ_NTF registration with the same
            // class. The indexer overwrite makes it a no-op for both maps.
            AddProtocol(PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF, typeof(LOBBY2CLIENT_QuestObj));
            AddProtocol(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_REQ, typeof(CLIENT2LOBBY_CommitQuestReq));

            AddProtocol(PacketDef.LOBBY2CLIENT_CHAT_INFO_NTF, typeof(LOBBY2CLIENT_ChatInfo));
            // This repeats an earlier chat record registration with an identical class, so nothing
            // changes in either map.
            AddProtocol(PacketDef.LOBBY2CLIENT_CHAT_RECORD_NTF, typeof(LOBBY2CLIENT_ChatRecord));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHAT_INFO_NTF, typeof(CLIENT2LOBBY_ChatInfo));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETOPENBOXINFO_REQ, typeof(CLIENT2LOBBY_GetOpenBoxInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_OPEN_BOX_REQ, typeof(CLIENT2LOBBY_OpenBox_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_OPEN_BOX_RET, typeof(LOBBY2CLIENT_OpenBox_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET, typeof(LOBBY2CLIENT_GetOpenBoxInfo_Ret));
            // This repeats an earlier registration with the same class. The forward and reverse
            // entries stay as they were.
            AddProtocol(PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF, typeof(LOBBY2CLIENT_SupremeHotBoxNtf));

            AddProtocol(PacketDef.CLIENT2LOBBY_HEROSKILLUPGRADE_REQ, typeof(CLIENT2LOBBY_HeroSkillUpgrade_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_HEROSKILLUPGRADE_RET, typeof(LOBBY2CLIENT_HeroSkillUpgrade_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_HEROINFO_UPDATE, typeof(LOBBY2CLIENT_HeroInfoUpdate));

            AddProtocol(PacketDef.CLIENT2LOBBY_USE_EXPITEM_REQ, typeof(CLIENT2LOBBY_UseExpItem_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_USE_EXPITEM_RET, typeof(LOBBY2CLIENT_UseExpItemRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_HERO_FORCE_REQ, typeof(CLIENT2LOBBY_HeroForce_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_HERO_FORCE_RET, typeof(LOBBY2CLIENT_HeroForce_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_HERO_EVOLUTION_REQ,typeof(CLIENT2LOBBY_HeroEvolution_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_HERO_EVOLUTION_RET,typeof(LOBBY2CLIENT_HeroEvolution_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_PUTFASHION_RET, typeof(LOBBY2CLIENT_PutFashion_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_PUTFASHION_REQ, typeof(CLIENT2LOBBY_PutFashion_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_HERODELETE_NTF, typeof(LOBBY2CLIENT_HeroDelete_Ntf));

            AddProtocol(PacketDef.CLIENT2LOBBY_HERO_DEIFICATION_REQ,typeof(CLIENT2LOBBY_HeroDeification_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_HERO_DEIFICATION_RET,typeof(LOBBY2CLIENT_HeroDeification_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_HEROUPWINGS_RET, typeof(LOBBY2CLIENT_HeroUpWings_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_HEROUPWINGS_REQ, typeof(CLIENT2LOBBY_HeroUpWings_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET, typeof(LOBBY2CLIENT_ShopBuyGoods_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_SHOP_BUY_GOODS_REQ, typeof(CLIENT2LOBBY_ShopBuyGoods_Req));

            AddProtocol(PacketDef.CLIENT2LOBBY_EQUIP_FORCE_REQ, typeof(CLIENT2LOBBY_EquipForce_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_EQUIP_FORCE_RET, typeof(LOBBY2CLIENT_EquipForce_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_SALE_ITEM_REQ, typeof(CLIENT2LOBBY_SaleItemReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_SALE_ITEM_RET, typeof(LOBBY2CLIENT_SaleItemRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_SYN_ITEM_REQ, typeof(CLIENT2LOBBY_SynItemReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_SYN_ITEM_RET, typeof(LOBBY2CLIENT_SynItemRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, typeof(CLIENT2LOBBY_CreateCharReq));
            // These are the character-creation entries. The LOGIN_FAILED line closing this group
            // repeats an earlier registration and leaves that entry as it was.
            AddProtocol(PacketDef.LOBBY2CLIENT_CREATE_CHARACTER_CMD, typeof(LOBBY2CLIENT_CreateCharCmd));
            AddProtocol(PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED, typeof(LOBBY2CLIENT_CreateCharFailed));
            // The member name AUTH_TOEKN is used exactly as PacketDef declares it, and the class
            // stored under it is CLIENT2LOBBY_AuthReq. The lookup works by numeric value, not by
            // any resemblance between the two names.
            AddProtocol(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, typeof(CLIENT2LOBBY_AuthReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_LOGIN_FAILED, typeof(LOBBY2CLIENT_LoginFailed));

            AddProtocol(PacketDef.CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ, typeof(CLIENT2LOBBY_ChallengeInstanceReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET, typeof(LOBBY2CLIENT_ChallengeInstanceRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_CHALLENGE_RESULT, typeof(CLIENT2LOBBY_ChallengeResult));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT, typeof(LOBBY2CLIENT_ChallengeResult));

            // The PacketDef member is spelled CHANGEFO_RMATION while the class is ChangeFormation.
            // Only the enum's numeric value reaches the table, so the spelling affects nothing at
            // run time.
            AddProtocol(PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ, typeof(CLIENT2LOBBY_ChangeFormation_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET, typeof(LOBBY2CLIENT_ChangeFormation_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GET_CHAPTERREWARD_REQ, typeof(CLIENT2LOBBY_GetChapterReward_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET, typeof(LOBBY2CLIENT_GetChapterReward_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_BUYMAPTIMES_REQ, typeof(CLIENT2LOBBY_BuyMapTimesReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_BUYMAPTIMES_RET, typeof(LOBBY2CLIENT_BuyMapTimesRet));

            #region 竞技场

            // In this region the arena replies are listed before their requests. The order of
            // different ids has no effect, because each line writes its own key.
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_ARENAINFO_RET, typeof(LOBBY2CLIENT_GetArenaInfo_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_RET, typeof(LOBBY2CLIENT_ChallengeArena_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_REWARD, typeof(LOBBY2CLIENT_ChallengeArenaReward));
            AddProtocol(PacketDef.LOBBY2CLIENT_RESET_ARENA_RET, typeof(LOBBY2CLIENT_ResetArena_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHANGE_ARENA_DEFENCE_RET, typeof(LOBBY2CLIENT_ChangeArenaDefence_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GET_ARENAINFO_REQ, typeof(CLIENT2LOBBY_GetArenaInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_REQ, typeof(CLIENT2LOBBY_ChallengeArena_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_RESULT, typeof(CLIENT2LOBBY_ChallengeArenaResult));
            AddProtocol(PacketDef.CLIENT2LOBBY_RESET_ARENA_REQ, typeof(CLIENT2LOBBY_ResetArena_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHANGE_ARENA_DEFENCE_REQ, typeof(CLIENT2LOBBY_ChangeArenaDefence_Req));

            AddProtocol(PacketDef.CLIENT2LOBBY_ARENAFASTFIGHT_REQ, typeof(CLIENT2LOBBY_ArenaFastFight_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ARENAFASTFIGHT_RET, typeof(LOBBY2CLIENT_ArenaFastFight_Ret));
            #endregion
    
            // Each equip operation registers a RET class and a REQ class separately. For evolve
            // and awake, both replies come before both requests, which is fine because order
            // matters only for repeated keys.
            AddProtocol(PacketDef.LOBBY2CLIENT_EQUIP_RET, typeof(LOBBY2CLIENT_Equip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_EQUIP_REQ, typeof(CLIENT2LOBBY_Equip_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_UNEQUIP_RET, typeof(LOBBY2CLIENT_UnEquip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_UNEQUIP_REQ, typeof(CLIENT2LOBBY_UnEquip_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_STRENG_EQUIP_RET, typeof(LOBBY2CLIENT_StrengEquip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_STRENG_EQUIP_REQ, typeof(CLIENT2LOBBY_StrengEquip_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_REFINE_EQUIP_RET, typeof(LOBBY2CLIENT_RefineEquip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_REFINE_EQUIP_REQ, typeof(CLIENT2LOBBY_RefineEquip_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SALE_EQUIP_RET, typeof(LOBBY2CLIENT_SaleEquip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_SALE_EQUIP_REQ, typeof(CLIENT2LOBBY_SaleEquip_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_EVOLVEEQUIP_RET, typeof(LOBBY2CLIENT_EvolveEquip_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_AWAKEEQUIP_RET, typeof(LOBBY2CLIENT_AwakeEquip_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_EVOLVEEQUIP_REQ, typeof(CLIENT2LOBBY_EvolveEquip_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_AWAKEEQUIP_REQ, typeof(CLIENT2LOBBY_AwakeEquip_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_CHANGENAME_RET, typeof(LOBBY2CLIENT_ChangeNameRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHANGENAME_REQ, typeof(CLIENT2LOBBY_ChangeNameReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHANGEPHOTO_RET, typeof(LOBBY2CLIENT_ChangePhotoRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHANGEPHOTO_REQ, typeof(CLIENT2LOBBY_ChangePhotoReq));

            AddProtocol(PacketDef.LOBBY2CLIENT_FRIENDLIST_RET, typeof(LOBBY2CLIENT_FriendList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GET_FRIENDINFO_REQ, typeof(CLIENT2LOBBY_GetFriendInfo_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET, typeof(LOBBY2CLIENT_AddFriend_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ADD_FRIEND_REQ, typeof(CLIENT2LOBBY_AddFriend_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET, typeof(LOBBY2CLIENT_DelFriend_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_DEL_FRIEND_REQ, typeof(CLIENT2LOBBY_DelFriend_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET, typeof(LOBBY2CLIENT_ApplyList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_OP_APPLYLIST_REQ, typeof(CLIENT2LOBBY_OPApplyList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET, typeof(LOBBY2CLIENT_AddBlackList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ADD_BLACKLIST_REQ, typeof(CLIENT2LOBBY_AddBlackList_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_ENERGYONCE_RET, typeof(LOBBY2CLIENT_SendRcvEnergyOnce_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ENERGYONCE_REQ, typeof(CLIENT2LOBBY_SendRcvEnergyOnce_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ENERGYALL_RET, typeof(LOBBY2CLIENT_SendRcvEnergyAll_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ENERGYALL_REQ, typeof(CLIENT2LOBBY_SendRcvEnergyAll_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET, typeof(LOBBY2CLIENT_GetTargetFriendInfo_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ, typeof(CLIENT2LOBBY_GetTargetFriendInfo_Req));

            // These class names drop the underscore used elsewhere, as in
            // LOBBY2CLIENTRecommandFriendListRet. The tables compare Type objects, so naming style
            // makes no difference.
            AddProtocol(PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET, typeof(LOBBY2CLIENTRecommandFriendListRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ, typeof(CLIENT2LOBBYRecommandFriendListReq));

            AddProtocol(PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET, typeof(LOBBY2CLIENT_ResetEvaluationTimes_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ, typeof(CLIENT2LOBBY_ResetEvaluationTimes_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_PROGRESS_RET, typeof(LOBBY2CLIENTProgressRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_PROGRESS_REQ, typeof(CLIENT2LOBBYProgressReq));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETFIRSTWEAPON_NTF, typeof(LOBBY2CLIENT_GetFirstWeapon_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF, typeof(LOBBY2CLIENT_LoginDataComplete_Ntf));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET, typeof(LOBBY2CLIENT_GetActivityData_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, typeof(LOBBY2CLIENT_UpdateActivityData_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET, typeof(LOBBY2CLIENT_GetActivityReward_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GETACTIVITYDATA_REQ, typeof(CLIENT2LOBBY_GetActivityData_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETACTIVITYREWARD_REQ, typeof(CLIENT2LOBBY_GetActivityReward_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_BUYREBATE_RET, typeof(LOBBY2CLIENT_BuyRebate_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_BUYREBATE_REQ, typeof(CLIENT2LOBBY_BuyRebate_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF, typeof(LOBBY2CLIENT_TurnTableResult_Ntf));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETTURNTABLERANK_REQ, typeof(CLIENT2LOBBY_GetTurnTableRank_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET, typeof(LOBBY2CLIENT_GetTurnTableRank_Ret));


            AddProtocol(PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET, typeof(LOBBY2CLIENTGetSevenRewardRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_SEVEN_NTF, typeof(LOBBY2CLIENTSevenNtf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GLOBAL_NTF, typeof(LOBBY2CLIENTGlobalNtf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET, typeof(LOBBY2CLIENTSevenHalfBuyRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_SEVEN_HALF_BUY_REQ, typeof(CLIENT2LOBBYSevenHalfBuyReq));
            AddProtocol(PacketDef.CLIENT2LOBBY_GET_SEVEN_REWARD_REQ, typeof(CLIENT2LOBBYGetSevenRewardReq));

            AddProtocol(PacketDef.CLIENT2LOBBY_RESOLVEREQ, typeof(CLIENT2LOBBY_ResolveReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_RESOLVERET, typeof(LOBBY2CLIENT_ResolveRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ, typeof(CLIENT2LOBBY_GetRankData_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETRANKDATA_RET, typeof(LOBBY2CLIENT_GetRankData_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETRANKFIVEHERO_REQ, typeof(CLIENT2LOBBY_GetRankFiveHero_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETRANKFIVEHERO_RET, typeof(LOBBY2CLIENT_GetRankFiveHero_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETRANKHERO_REQ, typeof(CLIENT2LOBBY_GetRankHero_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETRANKHERO_RET, typeof(LOBBY2CLIENT_GetRankHero_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETRANKWEAPON_REQ, typeof(CLIENT2LOBBY_GetRankWeapon_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET, typeof(LOBBY2CLIENT_GetRankWeapon_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GETNEARBYPLAYERS_REQ, typeof(CLIENT2LOBBY_GetNearbyPlayers_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETNEARBYPLAYERS_RET, typeof(LOBBY2CLIENT_GetNearbyPlayers_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_GET_TARGET_USERINFO_REQ, typeof(CLIENT2LOBBYGetTargetUserinfoReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET, typeof(LOBBY2CLIENTGetTargetUserInfoRet));

            AddProtocol(PacketDef.LOBBY2CLIENT_FRIENDINFO_NTF, typeof(LOBBY2CLIENT_FriendInfo_Ntf));

            AddProtocol(PacketDef.LOBBY2CLIENT_NEWDAYUPDATE_NTF, typeof(LOBBY2CLIENT_NewDayUpdate_Ntf));

            AddProtocol(PacketDef.LOBBY2CLIENT_ACTION_RECORD_NTF, typeof(LOBBY2CLIENTActionRecordNtf));

            AddProtocol(PacketDef.LOBBY2CLIENT_RECHARGE_NTF, typeof(LOBBY2CLIENT_Recharge_Ntf));

            AddProtocol(PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET, typeof(LOBBY2CLIENT_FirstChargeChoose_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ, typeof(CLIENT2LOBBYFirstChargeChooseReq));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET, typeof(LOBBY2CLIENT_GetSevenDayRank_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETSEVENDAYRANK_REQ, typeof(CLIENT2LOBBY_GetSevenDayRank_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETPKBATTLEPLAYER_RET, typeof(LOBBY2CLIENT_GetPKBattlePlayer_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ, typeof(CLIENT2LOBBY_GetPKBattlePlayer_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF, typeof(LOBBY2CLIENTContinueChargeNtf));
            AddProtocol(PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET, typeof(LOBBY2CLIENTContinueChargeChooseRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ, typeof(CLIENT2LOBBYContinueChargeChooseReq));

            AddProtocol(PacketDef.CLIENT2LOBBY_INVITEFRIENDTEAM_REQ, typeof(CLIENT2LOBBY_InviteFriendTeam_Req));

            #region For Guild
            // Guild notifications are registered first, then the request and reply pairs. The
            // nested guild map region below changes nothing about how entries are registered.
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDINFO_NTF, typeof(LOBBY2CLIENT_GuildInfo_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDMEMBER_NTF, typeof(LOBBY2CLIENT_GuildMember_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDAPPLY_NTF, typeof(LOBBY2CLIENT_GuildApply_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDRITUAL_NTF, typeof(LOBBY2CLIENT_GuildRitual_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDSTATE_NTF, typeof(LOBBY2CLIENT_GuildState_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDMAPINFO_NTF, typeof(LOBBY2CLIENT_GuildMapInfo_Ntf));

            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ, typeof(CLIENT2LOBBY_GetGuildList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDLIST_RET, typeof(LOBBY2CLIENT_GetGuildList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ, typeof(CLIENT2LOBBY_CreateGuild_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_CREATEGUILD_RET, typeof(LOBBY2CLIENT_CreateGuild_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_APPLYGUILD_REQ, typeof(CLIENT2LOBBY_ApplyGuild_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_APPLYGUILD_RET, typeof(LOBBY2CLIENT_ApplyGuild_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_APPLyGUILDRESPOND_REQ, typeof(CLIENT2LOBBY_ApplyGuildRespond_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_APPLYGUILDRESPOND_RET, typeof(LOBBY2CLIENT_ApplyGuildRespond_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ, typeof(CLIENT2LOBBY_GetGuildApplyList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDAPPLYLIST_RET, typeof(LOBBY2CLIENT_GetGuildApplyList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_QUITGUILD_REQ, typeof(CLIENT2LOBBY_QuitGuild_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_QUITGUILD_RET, typeof(LOBBY2CLIENT_QuitGuild_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ, typeof(CLIENT2LOBBY_OperateGuildMember_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_OPERATEGUILDMEMBER_RET, typeof(LOBBY2CLIENT_OperateGuildMember_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_MODIFYGUILDTEXT_REQ, typeof(CLIENT2LOBBY_ModifyGuildText_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_MODIFYGUILDTEXT_RET, typeof(LOBBY2CLIENT_ModifyGuildText_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ, typeof(CLIENT2LOBBY_GetGuildMemberList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERLIST_RET, typeof(LOBBY2CLIENT_GetGuildMemberList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GUILDRITUAL_REQ, typeof(CLIENT2LOBBY_GuildRitual_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDRITUAL_RET, typeof(LOBBY2CLIENT_GuildRitual_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ, typeof(CLIENT2LOBBY_GetGuildRitualRateReward_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET, typeof(LOBBY2CLIENT_GetGuildRitualRateReward_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ, typeof(CLIENT2LOBBY_GetGuildRitual7DayReward_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET, typeof(LOBBY2CLIENT_GetGuildRitual7DayReward_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ, typeof(CLIENT2LOBBY_GetGuildState_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDSTATE_RET, typeof(LOBBY2CLIENT_GetGuildState_Ret));

            #region For Guild map

            AddProtocol(PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ, typeof(CLIENT2LOBBY_SelectGuildChapter_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SELECTGUILDCHAPTER_RET, typeof(LOBBY2CLIENT_SelectGuildChapter_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAP_REQ, typeof(CLIENT2LOBBY_AttackGuildMap_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKGUILDMAP_RET, typeof(LOBBY2CLIENT_AttackGuildMap_Ret));
            // GETGUILDMAPREWARDLIST is registered twice in this region, here and again after the
            // SHOWGUILDMAPREWARDLIST pair. Each repeat rewrites the same key with the same class,
            // leaving one entry per map.
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ, typeof(CLIENT2LOBBY_GetGuildMapRewardList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET, typeof(LOBBY2CLIENT_GetGuildMapRewardList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ, typeof(CLIENT2LOBBY_AttackGuildMapResult_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET, typeof(LOBBY2CLIENT_AttackGuildMapResult_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ, typeof(CLIENT2LOBBY_ShowGuildMapRewardList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET, typeof(LOBBY2CLIENT_ShowGuildMapRewardList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ, typeof(CLIENT2LOBBY_GetGuildMapRewardList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET, typeof(LOBBY2CLIENT_GetGuildMapRewardList_Ret));
            #endregion

            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF, typeof(LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYINFO_REQ, typeof(CLIENT2LOBBY_GetGuildTerritoryInfo_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET, typeof(LOBBY2CLIENT_GetGuildTerritoryInfo_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ, typeof(CLIENT2LOBBY_AttackGuildTerritoryResult_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET, typeof(LOBBY2CLIENT_AttackGuildTerritoryResult_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ, typeof(CLIENT2LOBBY_PatrolGuildTerritory_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET, typeof(LOBBY2CLIENT_PatrolGuildTerritory_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ, typeof(CLIENT2LOBBY_GetGuildTerritoryReward_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET, typeof(LOBBY2CLIENT_GetGuildTerritoryReward_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERSTERRITORYLIST_REQ, typeof(CLIENT2LOBBY_GetGuildMembersTerritoryList_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET, typeof(LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ, typeof(CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET, typeof(LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ, typeof(CLIENT2LOBBY_SuppressGuildMemberTerritory_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET, typeof(LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ, typeof(CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET, typeof(LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDWARMSG_NTF, typeof(LOBBY2CLIENT_GuildWarMsg_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF, typeof(LOBBY2CLIENT_GuildWarEndPlayerMsg_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDWARENDMSG_NTF, typeof(LOBBY2CLIENT_GuildWarEndMsg_Ntf));

            AddProtocol(PacketDef.LOBBY2CLIENT_GUILDTECHNOLOGY_NTF, typeof(LOBBY2CLIENT_GuildTechnology_Ntf));
            AddProtocol(PacketDef.CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ, typeof(CLIENT2LOBBY_UnlockGuildSkill_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_UNLOCKGUILDSKILL_RET, typeof(LOBBY2CLIENT_UnlockGuildSkill_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_UPGUILDSKILL_REQ, typeof(CLIENT2LOBBY_UpGuildSkill_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_UPGUILDSKILL_RET, typeof(LOBBY2CLIENT_UpGuildSkill_Ret));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDWARINFO_RET, typeof(LOBBY2CLIENT_GetGuildWarInfo_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDWARINFO_REQ, typeof(CLIENT2LOBBY_GetGuildWarInfo_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET, typeof(LOBBY2CLIENT_GetGuildWarEnemyList_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETGUILDWARENEMYLIST_REQ, typeof(CLIENT2LOBBY_GetGuildWarEnemyList_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ, typeof(CLIENT2LOBBY_SelectGuildWarEnemy_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SELECTGUILDWARENEMY_RET, typeof(LOBBY2CLIENT_SelectGuildWarEnemy_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ, typeof(CLIENT2LOBBY_AttackGuildWarEnemy_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET, typeof(LOBBY2CLIENT_AttackGuildWarEnemy_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ, typeof(CLIENT2LOBBY_AttackGuildWarEnemyResult_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET, typeof(LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret));

            AddProtocol(PacketDef.CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ, typeof(CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET, typeof(LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret));

            #endregion

            #region For Raid
            // LOBBY2CLIENT_OPT_RAID_TEAM_RET is listed after the create pair, away from its
            // request. Placement has no effect; only the key and the class matter.
            AddProtocol(PacketDef.CLIENT2LOBBY_GET_RAID_TEAM_REQ, typeof(CLIENT2LOBBYGetRaidTeamReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_RAID_TEAM_RET, typeof(LOBBY2CLIENTGetRaidTeamRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_OPT_RAID_TEAM_REQ, typeof(CLIENT2LOBBYOptRaidTeamReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF, typeof(LOBBY2CLIENTRaidTeamNtf));

            AddProtocol(PacketDef.CLIENT2LOBBY_CREATE_RAID_TEAM_REQ, typeof(CLIENT2LOBBYCreateRaidTeamReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_CREATE_RAID_TEAM_RET, typeof(LOBBY2CLIENTCreateRaidTeamRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_OPT_RAID_TEAM_RET, typeof(LOBBY2CLIENTOptRaidTeamRet));
            #endregion

            AddProtocol(PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ, typeof(CLIENT2LOBBYGetPrizeReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, typeof(LOBBY2CLIENTGetPrizeRet));
            // This pair is written again in the Rob region below with the same class. The later
            // line wins, but it stores an identical value.
            AddProtocol(PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, typeof(LOBBY2CLIENT_PrizeInfoNtf));

            AddProtocol(PacketDef.LOBBY2CLIENT_NOTICE_NTF, typeof(LOBBY2CLIENT_Notice_Ntf));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETNOTICEITEM_REQ, typeof(CLIENT2LOBBY_GetNoticeItem_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_GETNOTICEITEM_RET, typeof(LOBBY2CLIENT_GetNoticeItem_Ret));

            #region Rob
            AddProtocol(PacketDef.CLIENT2LOBBY_ROBPLAYER_REQ, typeof(CLIENT2LOBBYRobPlayerReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_ROBPLAYER_RET, typeof(LOBBY2CLIENTRobPlayerRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ, typeof(CLIENT2LOBBYRobTreasureBattleStartReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET, typeof(LOBBY2CLIENTRobTreasureBattleStartRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ, typeof(CLIENT2LOBBYRobTreasureBattleEndReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET, typeof(LOBBY2CLIENTRobTreasureBattleEndRet));

            AddProtocol(PacketDef.CLIENT2LOBBY_TREASURE_COMBINE_REQ, typeof(CLIENT2LOBBYTreasureCombineReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET, typeof(LOBBY2CLIENTTreasureCombineRet));
            AddProtocol(PacketDef.CLIENT2LOBBY_ROB_OPEN_BOX_REQ, typeof(CLIENT2LOBBYRobOpenBoxReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET, typeof(LOBBY2CLIENTRobOpenBoxRet));
            // SPECAIL is the PacketDef spelling while the classes say Special. The mismatch has no
            // effect, because only the enum value and the Type are stored.
            AddProtocol(PacketDef.CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ, typeof(CLIENT2LOBBYUseItemSpecialReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET, typeof(LOBBY2CLIENTUseItemSpecialRet));
            AddProtocol(PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, typeof(LOBBY2CLIENT_PrizeInfoNtf));

            #endregion

            AddProtocol(PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ, typeof(CLIENT2LOBBY_BuyPriceTimes_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET, typeof(LOBBY2CLIENT_BuyPriceTimes_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_UPPOSITION_REQ, typeof(CLIENT2LOBBY_UpPosition_Req));
            AddProtocol(PacketDef.LOBBY2CLIENT_UPPOSITION_RET, typeof(LOBBY2CLIENT_UpPosition_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_TEAMEFFECT_NTF, typeof(LOBBY2CLIENT_TeamEffect_Ntf));

            #region For Server War
            // All eight requests come first, followed by the eight replies in the same order. The
            // Nth REQ line therefore matches the Nth RET line by name, from SCOREINFO through
            // ATTACK.
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ, typeof(CLIENT2LOBBY_ServerWarGetScoreInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ, typeof(CLIENT2LOBBY_ServerWarGetFightInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ, typeof(CLIENT2LOBBY_ServerWarSetCountry_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ, typeof(CLIENT2LOBBY_ServerWarRefreshEnemy_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ, typeof(CLIENT2LOBBY_ServerWarAttackResult_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ, typeof(CLIENT2LOBBY_ServerWarGetScoreRank_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ, typeof(CLIENT2LOBBY_ServerWarGetFightRank_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERWARATTACK_REQ, typeof(CLIENT2LOBBY_ServerWarAttack_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET, typeof(LOBBY2CLIENT_ServerWarGetScoreInfo_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET, typeof(LOBBY2CLIENT_ServerWarGetFightInfo_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET, typeof(LOBBY2CLIENT_ServerWarSetCountry_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET, typeof(LOBBY2CLIENT_ServerWarRefreshEnemy_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET, typeof(LOBBY2CLIENT_ServerWarAttackResult_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET, typeof(LOBBY2CLIENT_ServerWarGetScoreRank_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET, typeof(LOBBY2CLIENT_ServerWarGetFightRank_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET, typeof(LOBBY2CLIENT_ServerWarAttack_Ret));
            #endregion
            #region HandBook
            AddProtocol(PacketDef.CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ, typeof(CLIENT2LOBBYHandBookStrengthReq));
            AddProtocol(PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET, typeof(LOBBY2CLIENTHandBookStrengthRet));
            #endregion

            // Five team requests come first. The lines after them mix RET and NTF classes, and
            // each class is stored under its own id whether or not a request with a similar name
            // exists.
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERTEAMOP_REQ, typeof(CLIENT2LOBBY_ServerTeamOp_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERTEAMCLOSE_REQ, typeof(CLIENT2LOBBY_ServerTeamClose_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERTEAMINVITEFRIEND_REQ, typeof(CLIENT2LOBBY_ServerTeamInviteFriend_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERTEAMCHANGEPOS_REQ, typeof(CLIENT2LOBBY_ServerTeamChangePos_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ, typeof(CLIENT2LOBBY_ServerTeamGetHonorRank_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMOP_RET, typeof(LOBBY2CLIENT_ServerTeamOp_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF, typeof(LOBBY2CLIENT_ServerTeamPlayers_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMCLOSE_NTF, typeof(LOBBY2CLIENT_ServerTeamClose_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET, typeof(LOBBY2CLIENT_ServerTeamInviteFriend_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET, typeof(LOBBY2CLIENT_ServerTeamGetHonorRank_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMINVITED_NTF, typeof(LOBBY2CLIENT_ServerTeamInvited_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF, typeof(LOBBY2CLIENT_ServerTeamChangePos_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMDOREADY_NTF, typeof(LOBBY2CLIENT_ServerTeamDoReady_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF, typeof(LOBBY2CLIENT_ServerTeamWaitFight_Ntf));
            // The class name is spelled FightReuslt. Lookup depends on the Type object, not on the
            // spelling.
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF, typeof(LOBBY2CLIENT_ServerTeamFightReuslt_Ntf));
            AddProtocol(PacketDef.LOBBY2CLIENT_SERVERTEAMQUIT_NTF, typeof(LOBBY2CLIENT_ServerTeamQuit_Ntf));
            // The hero awake pair sits at the end of the server team block but is unrelated to it
            // by name. Position within Start does not affect lookups.
            AddProtocol(PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET, typeof(LOBBY2CLIENT_HeroAwake_Ret));
            AddProtocol(PacketDef.CLIENT2LOBBY_HERO_AWAKE_REQ, typeof(CLIENT2LOBBY_HeroAwake_Req));

            #region Tomb Search
            // For tomb search, one LOBBY2CLIENT entry is registered here alongside three requests.
            // Any other incoming tomb search id must be added in this method before GetTypeByID
            // can resolve it.
            AddProtocol(PacketDef.LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF, typeof(LOBBY2CLIENT_GetSearchTombInfo_Ntf));
            AddProtocol(PacketDef.CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ, typeof(CLIENT2LOBBY_GetSearchTombInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SEARCHTOMBGO_REQ, typeof(CLIENT2LOBBY_SearchTombGo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ, typeof(CLIENT2LOBBY_SearchTombEventDone_Req));

            #endregion

            #region SecretHole
            // Eight secret hole requests come first, then eight replies in matching order, from
            // GETSECRETHOLEINFO through BUYSECRETHOLEGOODS.
            AddProtocol(PacketDef.CLIENT2LOBBY_GETSECRETHOLEINFO_REQ, typeof(CLIENT2LOBBY_GetSecretHoleInfo_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ, typeof(CLIENT2LOBBY_ChooseSecretHole_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLE_REQ, typeof(CLIENT2LOBBY_AttackSecretHole_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ, typeof(CLIENT2LOBBY_AttackSecretHoleResult_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ, typeof(CLIENT2LOBBY_OpenSecretHoleBox_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_BUYSECRETHOLEBUFF_REQ, typeof(CLIENT2LOBBY_BuySecretHoleBuff_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_SWEEPSECRETHOLE_REQ, typeof(CLIENT2LOBBY_SweepSecretHole_Req));
            AddProtocol(PacketDef.CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ, typeof(CLIENT2LOBBY_BuySecretHoleGoods_Req));

            AddProtocol(PacketDef.LOBBY2CLIENT_GETSECRETHOLEINFO_RET, typeof(LOBBY2CLIENT_GetSecretHoleInfo_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_CHOOSESECRETHOLE_RET, typeof(LOBBY2CLIENT_ChooseSecretHole_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLE_RET, typeof(LOBBY2CLIENT_AttackSecretHole_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET, typeof(LOBBY2CLIENT_AttackSecretHoleResult_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_OPENSECRETHOLEBOX_RET, typeof(LOBBY2CLIENT_OpenSecretHoleBox_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET, typeof(LOBBY2CLIENT_BuySecretHoleBuff_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_SWEEPSECRETHOLE_RET, typeof(LOBBY2CLIENT_SweepSecretHole_Ret));
            AddProtocol(PacketDef.LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET, typeof(LOBBY2CLIENT_BuySecretHoleGoods_Ret));
            #endregion
        }



        /// <summary>
        /// Stores one mapping in both directions. Both writes use the indexer, so re-registering an
        /// id or a type replaces the old value instead of throwing as Dictionary.Add would. If one
        /// type were registered under two ids, the forward map would keep both ids while the
        /// reverse map kept only the later one. For example, registering ids 10 and then 11 to
        /// class T leaves GetIdByType(T) returning 11, while GetTypeByID(10) still returns T.
        /// </summary>
        private void AddProtocol(PacketDef protocolId, Type type)
        {
            // Converts the enum to its numeric value as UInt32. This value is the key that callers
            // must later pass to GetTypeByID.
            UInt32 id = (UInt32)protocolId;
            _protocolDic[id] = type;
            _protocolDicReverse[type] = id;
        }

        /// <summary>
        /// Login counterpart of AddProtocol, with its own pair of maps, so login ids never collide
        /// with lobby ids.
        /// </summary>
        private void AddLoginServerProtocol(EProtocolId protocolId, Type type)
        {
            // The cast goes through UInt16 before widening to UInt32. In the default unchecked
            // context this keeps only the low 16 bits: an enum value of 0x10005 would be stored as
            // 5, while any value up to 65535 is stored unchanged. Login lookups must use the same
            // 16-bit value.
            UInt32 id = (UInt16)protocolId;
            _loginServerProtocolDic[id] = type;
            _loginServerProtocolDicReverse[type] = id;
        }
        /// <summary>
        /// Resolves a lobby id to its registered class. ContainsKey is checked before indexing, so
        /// a miss never throws KeyNotFoundException; a hit costs two hash lookups. Callers receive
        /// null on a miss and must check for it before creating or casting anything.
        /// </summary>
        static public Type GetTypeByID(UInt32 protocolId)
        {
            if (Instance._protocolDic.ContainsKey(protocolId))
            {
                return Instance._protocolDic[protocolId];
            }

            // A miss is reported through MDebug.LogError with the id in decimal, and then null is
            // returned; nothing is thrown.
            MDebug.LogError("ProtocolConf can not find protocol id:" + protocolId);
            return null;
        }


        /// <summary>
        /// Resolves a message class to its lobby id by exact Type match. Pass the registered class
        /// itself, such as typeof(X), or an object's GetType() when its runtime type is exactly X.
        /// A null t makes ContainsKey throw ArgumentNullException.
        /// </summary>
        static public UInt32 GetIdByType(Type t)
        {
            if (Instance._protocolDicReverse.ContainsKey(t))
            {
                return Instance._protocolDicReverse[t];
            }
            MDebug.LogError("ProtocolConf can not find protocol Type:" + t);
            // 0 doubles as the not-found value. A caller can tell it apart from a real id only if
            // no PacketDef member registered in Start has the value 0.
            return 0;
        }
        /// <summary>
        /// Same contract as GetTypeByID, but against the login table. The id must be the 16-bit
        /// value stored by AddLoginServerProtocol, and a lobby id passed here is looked up in the
        /// wrong table.
        /// </summary>
        static public Type GetLoginServerTypeByID(UInt32 protocolId)
        {
            if (Instance._loginServerProtocolDic.ContainsKey(protocolId))
            {
                return Instance._loginServerProtocolDic[protocolId];
            }

            // The message names the login map, so a login miss can be told apart from a lobby miss
            // in the log.
            MDebug.LogError("_loginServerProtocolDic ProtocolConf can not find protocol id:" + protocolId);
            return null;
        }


        /// <summary>
        /// Login counterpart of GetIdByType: exact Type match, and 0 after logging on a miss.
        /// Because AddLoginServerProtocol narrows ids, any id returned here is at most 65535.
        /// </summary>
        static public UInt32 GetLoginServerIdByType(Type t)
        {
            if (Instance._loginServerProtocolDicReverse.ContainsKey(t))
            {
                return Instance._loginServerProtocolDicReverse[t];
            }
            MDebug.LogError("_loginServerProtocolDicReverse ProtocolConf can not find protocol Type:" + t);
            return 0;
        }
    }
}
