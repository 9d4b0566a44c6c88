/*
 * Gives every packet kind a fixed int number, with protobuf-net attributes that give the enum and
 * each member an explicit schema name and number. The numbers fall in blocks by leading digits,
 * and the member prefixes name two endpoints. The blocks are loose, though: several ranges hold
 * both directions, some replies sit in a request block, and a few members are declared far from
 * their numeric neighbours. Declaration order is therefore not numeric order. Pairs of related
 * messages keep no single arithmetic offset. Anything that pairs, filters or routes these values
 * should match exact member names, not prefixes, suffixes or number ranges.
 */
using ProtoBuf;
namespace Zenlavio.Protocol{
 // 定义消息编号的类型，各个消息以及其注释定义放在这个文件下面  
 [ProtoContract(Name = @"PacketDef")]
  public enum PacketDef
 {
   /// <summary>
   /// These two members are declared first but hold the largest numbers in the enum, so a listing
   /// sorted by value, as Enum.GetValues returns it, puts them last. When protobuf-net writes a
   /// field of this type as a varint, 1234567 still fits in three bytes (0x87 0xAD 0x4B) because it
   /// is below 2097152. 7654321 needs four bytes (0xB1 0x97 0xD3 0x03). Every other member lies
   /// between 100000 and 900006 and so also takes exactly three bytes.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2DIR_LOGIN_REQ", Value = 1234567)]
  CLIENT2DIR_LOGIN_REQ = 1234567,
   /// <summary>
   /// Each ProtoEnum Name here spells its member exactly, and each Value repeats the number after
   /// the equals sign. When adding or renumbering a member, change both together so the attribute
   /// and the C# constant keep naming the same number. No two members share a number, so ToString
   /// and Enum.GetName give one name for each value.
   /// </summary>
   [ProtoEnum(Name = @"DIR2CLIENT_LOGIN_RET", Value = 7654321)]
  DIR2CLIENT_LOGIN_RET = 7654321,
   //CLIENT 2 LOBBY req  
   [ProtoEnum(Name = @"CLIENT2LOBBY_LOGIN_REQ", Value = 100000)]
  CLIENT2LOBBY_LOGIN_REQ = 100000,
   /// <summary>
   /// The client-to-lobby block has holes: 100003, 100004, 100012, 100018 and 100020 have no
   /// member. An int in such a hole still casts to PacketDef, but Enum.IsDefined returns false for
   /// it and ToString prints only the digits. A new member may take a hole only if no block
   /// anywhere else in the enum already uses that number.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_LOGIN_TOKEN_REQ", Value = 100001)]
  CLIENT2LOBBY_LOGIN_TOKEN_REQ = 100001,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CREATE_CHAR_REQ", Value = 100002)]
  CLIENT2LOBBY_CREATE_CHAR_REQ = 100002,
   /// <summary>
   /// This request at 100005 and LOBBY2CLIENT_CHANGE_FORMATION_RET at 200005 differ by 100000, but
   /// the text after their prefixes is spelled differently. Swapping CLIENT2LOBBY for LOBBY2CLIENT
   /// in one name therefore does not give the other. Enum.Parse is case-sensitive by default and
   /// needs the exact spelling shown, underscore included.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHANGEFO_RMATION_REQ", Value = 100005)]
  CLIENT2LOBBY_CHANGEFO_RMATION_REQ = 100005,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHANGENAME_REQ", Value = 100006)]
  CLIENT2LOBBY_CHANGENAME_REQ = 100006,
   /// <summary>
   /// Copper purchase at 100007 and LOBBY2CLIENT_BUY_COPPER_RET at 200007 show the common +100000
   /// step between a request and its same-worded reply. The entries below show that this step is a
   /// habit of the table, not a rule it keeps.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUY_COPPER_REQ", Value = 100007)]
  CLIENT2LOBBY_BUY_COPPER_REQ = 100007,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHANGEPHOTO_REQ", Value = 100008)]
  CLIENT2LOBBY_CHANGEPHOTO_REQ = 100008,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SYN_ITEM_REQ", Value = 100009)]
  CLIENT2LOBBY_SYN_ITEM_REQ = 100009,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SALE_ITEM_REQ", Value = 100010)]
  CLIENT2LOBBY_SALE_ITEM_REQ = 100010,
   [ProtoEnum(Name = @"CLIENT2LOBBY_TICK", Value = 100011)]
  CLIENT2LOBBY_TICK = 100011,
   /// <summary>
   /// Signin breaks the +100000 step. 200013 holds LOBBY2CLIENT_SIGNIN_INFO_NTF, so the member
   /// named LOBBY2CLIENT_SIGNIN_RET sits at 200014, one above the usual position.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_SIGNIN_REQ", Value = 100013)]
  CLIENT2LOBBY_SIGNIN_REQ = 100013,
   /// <summary>
   /// The VIP signin reward request at 100014 matches LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET at
   /// 200015, keeping the +100001 shift that signin started.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ", Value = 100014)]
  CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ = 100014,
   /// <summary>
   /// Adding 100000 to this value gives 200015, which is the VIP signin reward reply, not a member
   /// with token in its name. No LOBBY2CLIENT member in the 2000xx range repeats this request's
   /// words.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_AUTH_TOEKN_REQ", Value = 100015)]
  CLIENT2LOBBY_AUTH_TOEKN_REQ = 100015,
   /// <summary>
   /// 100016 and LOBBY2CLIENT_CHANGE_RAISE_RET at 200016 return to the plain +100000 step, though
   /// their words after the prefix are spelled differently.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHANGEFO_RAISE_REQ", Value = 100016)]
  CLIENT2LOBBY_CHANGEFO_RAISE_REQ = 100016,
   [ProtoEnum(Name = @"CLIENT2LOBBY_PROGRESS_REQ", Value = 100017)]
  CLIENT2LOBBY_PROGRESS_REQ = 100017,
   /// <summary>
   /// 100019 pairs by words with LOBBY2CLIENT_RESOLVERET at 200019, and 100018 is left unused. On
   /// the other side, 200018 is taken by LOBBY2CLIENT_LOGINDATACOMPLETE_NTF.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_RESOLVEREQ", Value = 100019)]
  CLIENT2LOBBY_RESOLVEREQ = 100019,
   /// <summary>
   /// 100100 is declared between 100019 and 100021. A value-sorted listing puts it after 100022,
   /// just before the hero requests starting at 100101. The LOBBY2CLIENT member with the same words
   /// is at 200100.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHAT_INFO_NTF", Value = 100100)]
  CLIENT2LOBBY_CHAT_INFO_NTF = 100100,
   /// <summary>
   /// No member sits at 200021. The nearest chat-worded lobby member is
   /// LOBBY2CLIENT_CHAT_RECORD_NTF at 200099.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETCHATRECORD_REQ", Value = 100021)]
  CLIENT2LOBBY_GETCHATRECORD_REQ = 100021,
   /// <summary>
   /// The matching LOBBY2CLIENT_HERO_DEIFICATION_RET is at 200098, not 200022, and it is declared
   /// after 200102 in the lobby-to-client list.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_HERO_DEIFICATION_REQ", Value = 100022)]
  CLIENT2LOBBY_HERO_DEIFICATION_REQ = 100022,
   /// <summary>
   /// Force and evolution are crossed: force is 100101 with its reply at 200102, and evolution is
   /// 100102 with its reply at 200101. Adding 100000 to the force request lands on the evolution
   /// reply, which is a concrete case where computing the partner number gives the wrong member.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_HERO_FORCE_REQ", Value = 100101)]
  CLIENT2LOBBY_HERO_FORCE_REQ = 100101,
   [ProtoEnum(Name = @"CLIENT2LOBBY_HERO_EVOLUTION_REQ", Value = 100102)]
  CLIENT2LOBBY_HERO_EVOLUTION_REQ = 100102,
   /// <summary>
   /// Equip force keeps the plain step: 100103 and LOBBY2CLIENT_EQUIP_FORCE_RET at 200103.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_EQUIP_FORCE_REQ", Value = 100103)]
  CLIENT2LOBBY_EQUIP_FORCE_REQ = 100103,
   /// <summary>
   /// The same-worded reply LOBBY2CLIENT_SACRIFICE_RET is at 200506, inside the instance replies,
   /// so this pair is 100402 apart.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_SACRIFICE_REQ", Value = 100104)]
  CLIENT2LOBBY_SACRIFICE_REQ = 100104,
   /// <summary>
   /// A member in the lobby-to-client block, LOBBY2CLIENT_HERO_SYN_REQ at 200104, also ends in
   /// _REQ. Filtering by the _REQ or _RET suffix therefore does not split the enum by direction;
   /// only the full prefix does.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_HERO_SYN_REQ", Value = 100105)]
  CLIENT2LOBBY_HERO_SYN_REQ = 100105,
   /// <summary>
   /// Open box at 100106 has its same-worded reply at 200105, one below the +100000 position.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_OPEN_BOX_REQ", Value = 100106)]
  CLIENT2LOBBY_OPEN_BOX_REQ = 100106,
   [ProtoEnum(Name = @"CLIENT2LOBBY_HEROSKILLUPGRADE_REQ", Value = 100107)]
  CLIENT2LOBBY_HEROSKILLUPGRADE_REQ = 100107,
   /// <summary>
   /// 100107 to 100111 map to 200107 to 200111 at +100000. For 100108, the reply at 200108 spells
   /// its middle word differently, so a name built from this request's text would not find it.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETOPENBOXINFO_REQ", Value = 100108)]
  CLIENT2LOBBY_GETOPENBOXINFO_REQ = 100108,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SKILLINFO_REQ", Value = 100109)]
  CLIENT2LOBBY_SKILLINFO_REQ = 100109,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUY_SKILLPOINT_REQ", Value = 100110)]
  CLIENT2LOBBY_BUY_SKILLPOINT_REQ = 100110,
   [ProtoEnum(Name = @"CLIENT2LOBBY_USE_EXPITEM_REQ", Value = 100111)]
  CLIENT2LOBBY_USE_EXPITEM_REQ = 100111,
   /// <summary>
   /// Awake at 100112 matches LOBBY2CLIENT_HERO_AWAKE_RET at 200113, because 200112 holds
   /// LOBBY2CLIENT_ANNOUNCEMENT_NTF.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_HERO_AWAKE_REQ", Value = 100112)]
  CLIENT2LOBBY_HERO_AWAKE_REQ = 100112,
   /// <summary>
   /// The request at 100113 and the LOBBY2CLIENT reply at 100114 both sit in the 100xxx block. A
   /// leading digit of 1 is therefore not a test for CLIENT2LOBBY traffic.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_HEROUPWINGS_REQ", Value = 100113)]
  CLIENT2LOBBY_HEROUPWINGS_REQ = 100113,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HEROUPWINGS_RET", Value = 100114)]
  LOBBY2CLIENT_HEROUPWINGS_RET = 100114,
   /// <summary>
   /// Item moves at 100200 line up with LOBBY2CLIENT_MOVE_ITEM_NTF at 200202, a notice rather than
   /// a _RET name. The swap and overlap notices at 200203 and 200204 have no CLIENT2LOBBY member
   /// with their words.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_MOVE_ITEM_REQ", Value = 100200)]
  CLIENT2LOBBY_MOVE_ITEM_REQ = 100200,
   /// <summary>
   /// The bag load at 100201 has its same-worded reply at 200205. The DB hop for the same words
   /// uses 300004 and 350004.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_LOAD_BAG_REQ", Value = 100201)]
  CLIENT2LOBBY_LOAD_BAG_REQ = 100201,
   [ProtoEnum(Name = @"CLIENT2LOBBY_OPEN_BAG_REQ", Value = 100202)]
  CLIENT2LOBBY_OPEN_BAG_REQ = 100202,
   [ProtoEnum(Name = @"CLIENT2LOBBY_USE_PROP_REQ", Value = 100203)]
  CLIENT2LOBBY_USE_PROP_REQ = 100203,
   /// <summary>
   /// The three shop requests 100204 to 100206 line up with LOBBY2CLIENT_GETSHOPINFO_RET,
   /// BUYGOODS_RET and REFRESHSHOP_RET at 200206 to 200208, a +100002 step.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETSHOPINFO_REQ", Value = 100204)]
  CLIENT2LOBBY_GETSHOPINFO_REQ = 100204,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYGOODS_REQ", Value = 100205)]
  CLIENT2LOBBY_BUYGOODS_REQ = 100205,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REFRESHSHOP_REQ", Value = 100206)]
  CLIENT2LOBBY_REFRESHSHOP_REQ = 100206,
   /// <summary>
   /// Quest commit keeps +100000 with 200300, and commit-all at 100304 matches 200306. The members
   /// at 200301 to 200305 do not repeat the words of 100301 to 100303.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_COMMIT_QUEST_REQ", Value = 100300)]
  CLIENT2LOBBY_COMMIT_QUEST_REQ = 100300,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ACCEPT_QUEST_NTF", Value = 100301)]
  CLIENT2LOBBY_ACCEPT_QUEST_NTF = 100301,
   [ProtoEnum(Name = @"CLIENT2LOBBY_NPC_TALK_REQ", Value = 100302)]
  CLIENT2LOBBY_NPC_TALK_REQ = 100302,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GIVEUP_QUEST_REQ", Value = 100303)]
  CLIENT2LOBBY_GIVEUP_QUEST_REQ = 100303,
   [ProtoEnum(Name = @"CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ", Value = 100304)]
  CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ = 100304,
   /// <summary>
   /// Instance challenge 100500 and its result 100501 match 200500 and 200501. 100502 has no
   /// same-worded reply, so from the flop at 100503 onward the replies sit one lower: flop pairs
   /// with 200502 and chapter reward with 200503.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ", Value = 100500)]
  CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ = 100500,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHALLENGE_RESULT", Value = 100501)]
  CLIENT2LOBBY_CHALLENGE_RESULT = 100501,
   [ProtoEnum(Name = @"CLIENT2LOBBY_KILL_MONSTER_NTF", Value = 100502)]
  CLIENT2LOBBY_KILL_MONSTER_NTF = 100502,
   [ProtoEnum(Name = @"CLIENT2LOBBY_FLOP_REQ", Value = 100503)]
  CLIENT2LOBBY_FLOP_REQ = 100503,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_CHAPTERREWARD_REQ", Value = 100504)]
  CLIENT2LOBBY_GET_CHAPTERREWARD_REQ = 100504,
   /// <summary>
   /// Revive goes back to +100000 with 200505. The slot between, 200504, holds
   /// LOBBY2CLIENT_GET_ARCHAEOLOGYINFO_RET, which has no CLIENT2LOBBY member with its words.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_REVIVE_REQ", Value = 100505)]
  CLIENT2LOBBY_REVIVE_REQ = 100505,
   /// <summary>
   /// The reply for this request is at 200507, because 200506 holds the sacrifice reply.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ", Value = 100506)]
  CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ = 100506,
   /// <summary>
   /// Reading mail at 100600 matches LOBBY2CLIENT_READMAIL_RET at 200602, two past the +100000
   /// slot. That slot and the next hold the mail list and new-mail notices.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_READMAIL_REQ", Value = 100600)]
  CLIENT2LOBBY_READMAIL_REQ = 100600,
   [ProtoEnum(Name = @"CLIENT2LOBBY_DELMAIL_REQ", Value = 100601)]
  CLIENT2LOBBY_DELMAIL_REQ = 100601,
   /// <summary>
   /// This reply to the mail delete at 100601 lives in the 100xxx block right after it. A separate
   /// LOBBY2CLIENT_DELMAIL_NTF also exists at 200603, so two lobby-to-client members share the
   /// delete words.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_DELMAIL_RET", Value = 100602)]
  LOBBY2CLIENT_DELMAIL_RET = 100602,
   /// <summary>
   /// Expedition result at 100611 matches LOBBY2CLIENT_EXPEDITIONRESULT_RET at 200604, and the
   /// reset at 100613 matches 200606. 200605, the expedition reward reply, has no request with its
   /// words.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_EXPEDITION_RESULT", Value = 100611)]
  CLIENT2LOBBY_EXPEDITION_RESULT = 100611,
   [ProtoEnum(Name = @"CLIENT2LOBBY_RESET_EXPEDITION_REQ", Value = 100613)]
  CLIENT2LOBBY_RESET_EXPEDITION_REQ = 100613,
   /// <summary>
   /// Arena requests 100614 to 100618 sit 99999 above... below their same-worded replies: 100614
   /// matches 200613, 100615 matches 200614, 100617 matches 200616 and 100618 matches 200617. For
   /// 100616, the number 200615 holds LOBBY2CLIENT_CHALLENGE_ARENA_REWARD.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_ARENAINFO_REQ", Value = 100614)]
  CLIENT2LOBBY_GET_ARENAINFO_REQ = 100614,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHALLENGE_ARENA_REQ", Value = 100615)]
  CLIENT2LOBBY_CHALLENGE_ARENA_REQ = 100615,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHALLENGE_ARENA_RESULT", Value = 100616)]
  CLIENT2LOBBY_CHALLENGE_ARENA_RESULT = 100616,
   [ProtoEnum(Name = @"CLIENT2LOBBY_RESET_ARENA_REQ", Value = 100617)]
  CLIENT2LOBBY_RESET_ARENA_REQ = 100617,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHANGE_ARENA_DEFENCE_REQ", Value = 100618)]
  CLIENT2LOBBY_CHANGE_ARENA_DEFENCE_REQ = 100618,
   /// <summary>
   /// 100608 is declared after 100618 but sorts before 100611 in any value-ordered listing. Its
   /// reply, 200608, is likewise declared after 200617.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_ARENAFASTFIGHT_REQ", Value = 100608)]
  CLIENT2LOBBY_ARENAFASTFIGHT_REQ = 100608,
   /// <summary>
   /// Friend info at 100620 lines up with LOBBY2CLIENT_FRIENDLIST_RET at 200620, and 100621 to
   /// 100626 line up with 200621 to 200626. Target friend info at 100627 matches 200630, because
   /// 200627 to 200629 hold friend notices.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_FRIENDINFO_REQ", Value = 100620)]
  CLIENT2LOBBY_GET_FRIENDINFO_REQ = 100620,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ADD_FRIEND_REQ", Value = 100621)]
  CLIENT2LOBBY_ADD_FRIEND_REQ = 100621,
   [ProtoEnum(Name = @"CLIENT2LOBBY_DEL_FRIEND_REQ", Value = 100622)]
  CLIENT2LOBBY_DEL_FRIEND_REQ = 100622,
   [ProtoEnum(Name = @"CLIENT2LOBBY_OP_APPLYLIST_REQ", Value = 100623)]
  CLIENT2LOBBY_OP_APPLYLIST_REQ = 100623,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ADD_BLACKLIST_REQ", Value = 100624)]
  CLIENT2LOBBY_ADD_BLACKLIST_REQ = 100624,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ENERGYONCE_REQ", Value = 100625)]
  CLIENT2LOBBY_ENERGYONCE_REQ = 100625,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ENERGYALL_REQ", Value = 100626)]
  CLIENT2LOBBY_ENERGYALL_REQ = 100626,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ", Value = 100627)]
  CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ = 100627,
   /// <summary>
   /// All six equip requests, 100631 to 100636, match the replies 200631 to 200636 at exactly
   /// +100000.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_EQUIP_REQ", Value = 100631)]
  CLIENT2LOBBY_EQUIP_REQ = 100631,
   [ProtoEnum(Name = @"CLIENT2LOBBY_UNEQUIP_REQ", Value = 100632)]
  CLIENT2LOBBY_UNEQUIP_REQ = 100632,
   [ProtoEnum(Name = @"CLIENT2LOBBY_STRENG_EQUIP_REQ", Value = 100633)]
  CLIENT2LOBBY_STRENG_EQUIP_REQ = 100633,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REFINE_EQUIP_REQ", Value = 100634)]
  CLIENT2LOBBY_REFINE_EQUIP_REQ = 100634,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SALE_EQUIP_REQ", Value = 100635)]
  CLIENT2LOBBY_SALE_EQUIP_REQ = 100635,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SHOP_BUY_GOODS_REQ", Value = 100636)]
  CLIENT2LOBBY_SHOP_BUY_GOODS_REQ = 100636,
   /// <summary>
   /// From here the lobby's replies move into a 2206xx range. Activity 100640 maps to 220640, and
   /// the same +120000 step holds for 100641, 100643, the four rank requests, both achievement
   /// requests, nearby players at 100666 and fashion at 100670. 100642 is unused, while 220642 is
   /// an update notice with no request.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETACTIVITYDATA_REQ", Value = 100640)]
  CLIENT2LOBBY_GETACTIVITYDATA_REQ = 100640,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETACTIVITYREWARD_REQ", Value = 100641)]
  CLIENT2LOBBY_GETACTIVITYREWARD_REQ = 100641,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYREBATE_REQ", Value = 100643)]
  CLIENT2LOBBY_BUYREBATE_REQ = 100643,
   /// <summary>
   /// Rank requests 100650 to 100653 match LOBBY2CLIENT_GETRANK*_RET at 220650 to 220653 in the
   /// same order.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETRANKDATA_REQ", Value = 100650)]
  CLIENT2LOBBY_GETRANKDATA_REQ = 100650,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETRANKFIVEHERO_REQ", Value = 100651)]
  CLIENT2LOBBY_GETRANKFIVEHERO_REQ = 100651,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETRANKWEAPON_REQ", Value = 100652)]
  CLIENT2LOBBY_GETRANKWEAPON_REQ = 100652,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETRANKHERO_REQ", Value = 100653)]
  CLIENT2LOBBY_GETRANKHERO_REQ = 100653,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETACHIEVE_REQ", Value = 100660)]
  CLIENT2LOBBY_GETACHIEVE_REQ = 100660,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETACHIEVEREWARD_REQ", Value = 100661)]
  CLIENT2LOBBY_GETACHIEVEREWARD_REQ = 100661,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETNEARBYPLAYERS_REQ", Value = 100666)]
  CLIENT2LOBBY_GETNEARBYPLAYERS_REQ = 100666,
   [ProtoEnum(Name = @"CLIENT2LOBBY_PUTFASHION_REQ", Value = 100670)]
  CLIENT2LOBBY_PUTFASHION_REQ = 100670,
   /// <summary>
   /// Equip evolve and awake pair with LOBBY2CLIENT replies placed right after them, at 100681 and
   /// 100683, so this block ends with two lobby-to-client members.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_EVOLVEEQUIP_REQ", Value = 100680)]
  CLIENT2LOBBY_EVOLVEEQUIP_REQ = 100680,
   [ProtoEnum(Name = @"LOBBY2CLIENT_EVOLVEEQUIP_RET", Value = 100681)]
  LOBBY2CLIENT_EVOLVEEQUIP_RET = 100681,
   [ProtoEnum(Name = @"CLIENT2LOBBY_AWAKEEQUIP_REQ", Value = 100682)]
  CLIENT2LOBBY_AWAKEEQUIP_REQ = 100682,
   [ProtoEnum(Name = @"LOBBY2CLIENT_AWAKEEQUIP_RET", Value = 100683)]
  LOBBY2CLIENT_AWAKEEQUIP_RET = 100683,
   //Lobby to client  
   [ProtoEnum(Name = @"LOBBY2CLIENT_LOGIN_FAILED", Value = 200000)]
  LOBBY2CLIENT_LOGIN_FAILED = 200000,
   /// <summary>
   /// 200001 and 200002 are the only create-character lobby members. 200002 holds the failure name
   /// while the CLIENT2LOBBY create request is at 100002, so the +100000 slot here is a failure,
   /// not a _RET.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_CREATE_CHARACTER_CMD", Value = 200001)]
  LOBBY2CLIENT_CREATE_CHARACTER_CMD = 200001,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CREATE_CHAR_FAILED", Value = 200002)]
  LOBBY2CLIENT_CREATE_CHAR_FAILED = 200002,
   /// <summary>
   /// 200003 and 200004 have no CLIENT2LOBBY member with their words, and neither do 200011, 200012
   /// or 200020 below.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHARACTER_INFO_NTF", Value = 200003)]
  LOBBY2CLIENT_CHARACTER_INFO_NTF = 200003,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHAR_BASEINFO_UPDATE", Value = 200004)]
  LOBBY2CLIENT_CHAR_BASEINFO_UPDATE = 200004,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHANGE_FORMATION_RET", Value = 200005)]
  LOBBY2CLIENT_CHANGE_FORMATION_RET = 200005,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHANGENAME_RET", Value = 200006)]
  LOBBY2CLIENT_CHANGENAME_RET = 200006,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUY_COPPER_RET", Value = 200007)]
  LOBBY2CLIENT_BUY_COPPER_RET = 200007,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHANGEPHOTO_RET", Value = 200008)]
  LOBBY2CLIENT_CHANGEPHOTO_RET = 200008,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SYN_ITEM_RET", Value = 200009)]
  LOBBY2CLIENT_SYN_ITEM_RET = 200009,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SALE_ITEM_RET", Value = 200010)]
  LOBBY2CLIENT_SALE_ITEM_RET = 200010,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HEROINFO_UPDATE", Value = 200011)]
  LOBBY2CLIENT_HEROINFO_UPDATE = 200011,
   [ProtoEnum(Name = @"LOBBY2CLIENT_KICK_NTF", Value = 200012)]
  LOBBY2CLIENT_KICK_NTF = 200012,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SIGNIN_INFO_NTF", Value = 200013)]
  LOBBY2CLIENT_SIGNIN_INFO_NTF = 200013,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SIGNIN_RET", Value = 200014)]
  LOBBY2CLIENT_SIGNIN_RET = 200014,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET", Value = 200015)]
  LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET = 200015,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHANGE_RAISE_RET", Value = 200016)]
  LOBBY2CLIENT_CHANGE_RAISE_RET = 200016,
   [ProtoEnum(Name = @"LOBBY2CLIENT_PROGRESS_RET", Value = 200017)]
  LOBBY2CLIENT_PROGRESS_RET = 200017,
   /// <summary>
   /// This notice takes 200018, the lobby-side number opposite the unused 100018.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_LOGINDATACOMPLETE_NTF", Value = 200018)]
  LOBBY2CLIENT_LOGINDATACOMPLETE_NTF = 200018,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RESOLVERET", Value = 200019)]
  LOBBY2CLIENT_RESOLVERET = 200019,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERODELETE_NTF", Value = 200020)]
  LOBBY2CLIENT_HERODELETE_NTF = 200020,
   /// <summary>
   /// 200098, 200099 and 200100 form a run of three chat and deification members, but 200098 is
   /// declared later in the list, after 200102.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHAT_RECORD_NTF", Value = 200099)]
  LOBBY2CLIENT_CHAT_RECORD_NTF = 200099,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHAT_INFO_NTF", Value = 200100)]
  LOBBY2CLIENT_CHAT_INFO_NTF = 200100,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERO_EVOLUTION_RET", Value = 200101)]
  LOBBY2CLIENT_HERO_EVOLUTION_RET = 200101,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERO_FORCE_RET", Value = 200102)]
  LOBBY2CLIENT_HERO_FORCE_RET = 200102,
   /// <summary>
   /// Declared here between 200102 and 200103, yet 200098 sorts before 200099 when values are
   /// listed in order.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERO_DEIFICATION_RET", Value = 200098)]
  LOBBY2CLIENT_HERO_DEIFICATION_RET = 200098,
   [ProtoEnum(Name = @"LOBBY2CLIENT_EQUIP_FORCE_RET", Value = 200103)]
  LOBBY2CLIENT_EQUIP_FORCE_RET = 200103,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERO_SYN_REQ", Value = 200104)]
  LOBBY2CLIENT_HERO_SYN_REQ = 200104,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OPEN_BOX_RET", Value = 200105)]
  LOBBY2CLIENT_OPEN_BOX_RET = 200105,
   /// <summary>
   /// The same supreme hot box words appear at 300008 as a LOBBY2DB update and at 350007 as a
   /// DB2LOBBY notice.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_SUPREMEHOTBOX_NTF", Value = 200106)]
  LOBBY2CLIENT_SUPREMEHOTBOX_NTF = 200106,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HEROSKILLUPGRADE_RET", Value = 200107)]
  LOBBY2CLIENT_HEROSKILLUPGRADE_RET = 200107,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GRTOPENBOXINFO_RET", Value = 200108)]
  LOBBY2CLIENT_GRTOPENBOXINFO_RET = 200108,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SKILLINFO_RET", Value = 200109)]
  LOBBY2CLIENT_SKILLINFO_RET = 200109,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUY_SKILLPOINT_RET", Value = 200110)]
  LOBBY2CLIENT_BUY_SKILLPOINT_RET = 200110,
   [ProtoEnum(Name = @"LOBBY2CLIENT_USE_EXPITEM_RET", Value = 200111)]
  LOBBY2CLIENT_USE_EXPITEM_RET = 200111,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ANNOUNCEMENT_NTF", Value = 200112)]
  LOBBY2CLIENT_ANNOUNCEMENT_NTF = 200112,
   [ProtoEnum(Name = @"LOBBY2CLIENT_HERO_AWAKE_RET", Value = 200113)]
  LOBBY2CLIENT_HERO_AWAKE_RET = 200113,
   /// <summary>
   /// 200200 to 200204 are all notices. Only 200202 matches a request (100200) by words.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_SEND_THINGS_NTF", Value = 200200)]
  LOBBY2CLIENT_SEND_THINGS_NTF = 200200,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REDUCE_THINGS_NTF", Value = 200201)]
  LOBBY2CLIENT_REDUCE_THINGS_NTF = 200201,
   [ProtoEnum(Name = @"LOBBY2CLIENT_MOVE_ITEM_NTF", Value = 200202)]
  LOBBY2CLIENT_MOVE_ITEM_NTF = 200202,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SWAP_ITEM_NTF", Value = 200203)]
  LOBBY2CLIENT_SWAP_ITEM_NTF = 200203,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OVERLAP_ITEM_NTF", Value = 200204)]
  LOBBY2CLIENT_OVERLAP_ITEM_NTF = 200204,
   [ProtoEnum(Name = @"LOBBY2CLIENT_LOAD_BAG_RET", Value = 200205)]
  LOBBY2CLIENT_LOAD_BAG_RET = 200205,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETSHOPINFO_RET", Value = 200206)]
  LOBBY2CLIENT_GETSHOPINFO_RET = 200206,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYGOODS_RET", Value = 200207)]
  LOBBY2CLIENT_BUYGOODS_RET = 200207,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REFRESHSHOP_RET", Value = 200208)]
  LOBBY2CLIENT_REFRESHSHOP_RET = 200208,
   /// <summary>
   /// 200209 is the last value in the shop group, but 200210 and 200211 are taken by the robot
   /// effect pair declared much lower, after 210205. Check the whole enum before choosing a number
   /// near here.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_SHOPACTIVITY_NTF", Value = 200209)]
  LOBBY2CLIENT_SHOPACTIVITY_NTF = 200209,
   [ProtoEnum(Name = @"LOBBY2CLIENT_COMMIT_QUEST_RET", Value = 200300)]
  LOBBY2CLIENT_COMMIT_QUEST_RET = 200300,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEW_QUEST_NTF", Value = 200301)]
  LOBBY2CLIENT_NEW_QUEST_NTF = 200301,
   [ProtoEnum(Name = @"LOBBY2CLIENT_QUEST_FIN_STATUS", Value = 200302)]
  LOBBY2CLIENT_QUEST_FIN_STATUS = 200302,
   [ProtoEnum(Name = @"LOBBY2CLIENT_QUEST_OBJ_NTF", Value = 200303)]
  LOBBY2CLIENT_QUEST_OBJ_NTF = 200303,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REMOVE_QUEST", Value = 200304)]
  LOBBY2CLIENT_REMOVE_QUEST = 200304,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEW_SIDE_QUEST_NTF", Value = 200305)]
  LOBBY2CLIENT_NEW_SIDE_QUEST_NTF = 200305,
   [ProtoEnum(Name = @"LOBBY2CLIENT_COMMIT_QUEST_ALL_RET", Value = 200306)]
  LOBBY2CLIENT_COMMIT_QUEST_ALL_RET = 200306,
   /// <summary>
   /// Neither the festivity notice at 200310 nor the new-day notice at 200320 has a CLIENT2LOBBY
   /// member with its words.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_FESTIVITY_NTF", Value = 200310)]
  LOBBY2CLIENT_FESTIVITY_NTF = 200310,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEWDAYUPDATE_NTF", Value = 200320)]
  LOBBY2CLIENT_NEWDAYUPDATE_NTF = 200320,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHALLENGE_INSTANCE_RET", Value = 200500)]
  LOBBY2CLIENT_CHALLENGE_INSTANCE_RET = 200500,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHALLENGE_RESULT", Value = 200501)]
  LOBBY2CLIENT_CHALLENGE_RESULT = 200501,
   [ProtoEnum(Name = @"LOBBY2CLIENT_FLOP_RET", Value = 200502)]
  LOBBY2CLIENT_FLOP_RET = 200502,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_CHAPTERREWARD_RET", Value = 200503)]
  LOBBY2CLIENT_GET_CHAPTERREWARD_RET = 200503,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_ARCHAEOLOGYINFO_RET", Value = 200504)]
  LOBBY2CLIENT_GET_ARCHAEOLOGYINFO_RET = 200504,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REVIVE_RET", Value = 200505)]
  LOBBY2CLIENT_REVIVE_RET = 200505,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SACRIFICE_RET", Value = 200506)]
  LOBBY2CLIENT_SACRIFICE_RET = 200506,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RESETEVALUATIONTIMES_RET", Value = 200507)]
  LOBBY2CLIENT_RESETEVALUATIONTIMES_RET = 200507,
   /// <summary>
   /// 200600 and 200601 are mail notices, which pushes the read-mail reply to 200602.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_MAIL_LIST", Value = 200600)]
  LOBBY2CLIENT_MAIL_LIST = 200600,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEW_MAIL_NTF", Value = 200601)]
  LOBBY2CLIENT_NEW_MAIL_NTF = 200601,
   [ProtoEnum(Name = @"LOBBY2CLIENT_READMAIL_RET", Value = 200602)]
  LOBBY2CLIENT_READMAIL_RET = 200602,
   [ProtoEnum(Name = @"LOBBY2CLIENT_DELMAIL_NTF", Value = 200603)]
  LOBBY2CLIENT_DELMAIL_NTF = 200603,
   [ProtoEnum(Name = @"LOBBY2CLIENT_EXPEDITIONRESULT_RET", Value = 200604)]
  LOBBY2CLIENT_EXPEDITIONRESULT_RET = 200604,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETEXPEDITIONREWARD_RET", Value = 200605)]
  LOBBY2CLIENT_GETEXPEDITIONREWARD_RET = 200605,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RESET_EXPEDITION_RET", Value = 200606)]
  LOBBY2CLIENT_RESET_EXPEDITION_RET = 200606,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_ARENAINFO_RET", Value = 200613)]
  LOBBY2CLIENT_GET_ARENAINFO_RET = 200613,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHALLENGE_ARENA_RET", Value = 200614)]
  LOBBY2CLIENT_CHALLENGE_ARENA_RET = 200614,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHALLENGE_ARENA_REWARD", Value = 200615)]
  LOBBY2CLIENT_CHALLENGE_ARENA_REWARD = 200615,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RESET_ARENA_RET", Value = 200616)]
  LOBBY2CLIENT_RESET_ARENA_RET = 200616,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHANGE_ARENA_DEFENCE_RET", Value = 200617)]
  LOBBY2CLIENT_CHANGE_ARENA_DEFENCE_RET = 200617,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ARENAFASTFIGHT_RET", Value = 200608)]
  LOBBY2CLIENT_ARENAFASTFIGHT_RET = 200608,
   /// <summary>
   /// 200627 to 200629 are friend notices between the friend replies at 200626 and 200630.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_FRIENDLIST_RET", Value = 200620)]
  LOBBY2CLIENT_FRIENDLIST_RET = 200620,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ADD_FRIEND_RET", Value = 200621)]
  LOBBY2CLIENT_ADD_FRIEND_RET = 200621,
   [ProtoEnum(Name = @"LOBBY2CLIENT_DEL_FRIEND_RET", Value = 200622)]
  LOBBY2CLIENT_DEL_FRIEND_RET = 200622,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OP_APPLYLIST_RET", Value = 200623)]
  LOBBY2CLIENT_OP_APPLYLIST_RET = 200623,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ADD_BLACKLIST_RET", Value = 200624)]
  LOBBY2CLIENT_ADD_BLACKLIST_RET = 200624,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ENERGYONCE_RET", Value = 200625)]
  LOBBY2CLIENT_ENERGYONCE_RET = 200625,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ENERGYALL_RET", Value = 200626)]
  LOBBY2CLIENT_ENERGYALL_RET = 200626,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEW_APPLY_NTF", Value = 200627)]
  LOBBY2CLIENT_NEW_APPLY_NTF = 200627,
   [ProtoEnum(Name = @"LOBBY2CLIENT_NEW_FRIEND_NTF", Value = 200628)]
  LOBBY2CLIENT_NEW_FRIEND_NTF = 200628,
   [ProtoEnum(Name = @"LOBBY2CLIENT_DEL_FRIEND_NTF", Value = 200629)]
  LOBBY2CLIENT_DEL_FRIEND_NTF = 200629,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET", Value = 200630)]
  LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET = 200630,
   [ProtoEnum(Name = @"LOBBY2CLIENT_EQUIP_RET", Value = 200631)]
  LOBBY2CLIENT_EQUIP_RET = 200631,
   [ProtoEnum(Name = @"LOBBY2CLIENT_UNEQUIP_RET", Value = 200632)]
  LOBBY2CLIENT_UNEQUIP_RET = 200632,
   [ProtoEnum(Name = @"LOBBY2CLIENT_STRENG_EQUIP_RET", Value = 200633)]
  LOBBY2CLIENT_STRENG_EQUIP_RET = 200633,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REFINE_EQUIP_RET", Value = 200634)]
  LOBBY2CLIENT_REFINE_EQUIP_RET = 200634,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SALE_EQUIP_RET", Value = 200635)]
  LOBBY2CLIENT_SALE_EQUIP_RET = 200635,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SHOP_BUY_GOODS_RET", Value = 200636)]
  LOBBY2CLIENT_SHOP_BUY_GOODS_RET = 200636,
   /// <summary>
   /// The lobby-to-client list jumps here from 200636 to 220640, 20004 higher, so 200637 to 220639
   /// hold no member.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETACTIVITYDATA_RET", Value = 220640)]
  LOBBY2CLIENT_GETACTIVITYDATA_RET = 220640,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETACTIVITYREWARD_RET", Value = 220641)]
  LOBBY2CLIENT_GETACTIVITYREWARD_RET = 220641,
   [ProtoEnum(Name = @"LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF", Value = 220642)]
  LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF = 220642,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYREBATE_RET", Value = 220643)]
  LOBBY2CLIENT_BUYREBATE_RET = 220643,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETRANKDATA_RET", Value = 220650)]
  LOBBY2CLIENT_GETRANKDATA_RET = 220650,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETRANKFIVEHERO_RET", Value = 220651)]
  LOBBY2CLIENT_GETRANKFIVEHERO_RET = 220651,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETRANKWEAPON_RET", Value = 220652)]
  LOBBY2CLIENT_GETRANKWEAPON_RET = 220652,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETRANKHERO_RET", Value = 220653)]
  LOBBY2CLIENT_GETRANKHERO_RET = 220653,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETACHIEVE_RET", Value = 220660)]
  LOBBY2CLIENT_GETACHIEVE_RET = 220660,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETACHIEVEREWARD_RET", Value = 220661)]
  LOBBY2CLIENT_GETACHIEVEREWARD_RET = 220661,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETNEARBYPLAYERS_RET", Value = 220666)]
  LOBBY2CLIENT_GETNEARBYPLAYERS_RET = 220666,
   [ProtoEnum(Name = @"LOBBY2CLIENT_PUTFASHION_RET", Value = 220670)]
  LOBBY2CLIENT_PUTFASHION_RET = 220670,
   /// <summary>
   /// The 210000 block mixes both directions in one range. Requests and replies take adjacent
   /// numbers, usually request first: 210000 and 210001, 210003 and 210004, 210008 and 210009.
   /// 210002, 210005 and 210010 are a notice, a notice and a gap.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_TARGET_USERINFO_REQ", Value = 210000)]
  CLIENT2LOBBY_GET_TARGET_USERINFO_REQ = 210000,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_TARGET_USERINFO_RET", Value = 210001)]
  LOBBY2CLIENT_GET_TARGET_USERINFO_RET = 210001,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GLOBAL_NTF", Value = 210002)]
  LOBBY2CLIENT_GLOBAL_NTF = 210002,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_SEVEN_REWARD_REQ", Value = 210003)]
  CLIENT2LOBBY_GET_SEVEN_REWARD_REQ = 210003,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_SEVEN_REWARD_RET", Value = 210004)]
  LOBBY2CLIENT_GET_SEVEN_REWARD_RET = 210004,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SEVEN_NTF", Value = 210005)]
  LOBBY2CLIENT_SEVEN_NTF = 210005,
   /// <summary>
   /// The lobby notice at 210006 comes before the client member at 210007, and that member ends in
   /// _REP, neither _REQ nor _RET.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_HEART_NTF", Value = 210006)]
  LOBBY2CLIENT_HEART_NTF = 210006,
   [ProtoEnum(Name = @"CLIENT2LOBBY_HEART_REP", Value = 210007)]
  CLIENT2LOBBY_HEART_REP = 210007,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SEVEN_HALF_BUY_REQ", Value = 210008)]
  CLIENT2LOBBY_SEVEN_HALF_BUY_REQ = 210008,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SEVEN_HALF_BUY_RET", Value = 210009)]
  LOBBY2CLIENT_SEVEN_HALF_BUY_RET = 210009,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYMAPTIMES_REQ", Value = 210011)]
  CLIENT2LOBBY_BUYMAPTIMES_REQ = 210011,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYMAPTIMES_RET", Value = 210012)]
  LOBBY2CLIENT_BUYMAPTIMES_RET = 210012,
   /// <summary>
   /// Rebel army start, end, boss and boss share take the paired numbers 210013 to 210020, request
   /// odd and reply even. The boss tip pair is far below at 210300 and 210301.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ", Value = 210013)]
  CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ = 210013,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET", Value = 210014)]
  LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET = 210014,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ", Value = 210015)]
  CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ = 210015,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET", Value = 210016)]
  LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET = 210016,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ", Value = 210017)]
  CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ = 210017,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REBEL_ARMY_BOSS_RET", Value = 210018)]
  LOBBY2CLIENT_REBEL_ARMY_BOSS_RET = 210018,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ", Value = 210019)]
  CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ = 210019,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET", Value = 210020)]
  LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET = 210020,
   /// <summary>
   /// These two reuse the words of 210000 and 210001 with both prefix and suffix swapped. The same
   /// words also appear at 380000 and 380001 for the DB hop, so five members share them and only
   /// the full name tells them apart.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_TARGET_USERINFO_REQ", Value = 210021)]
  LOBBY2CLIENT_GET_TARGET_USERINFO_REQ = 210021,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_TARGET_USERINFO_RET", Value = 210022)]
  CLIENT2LOBBY_GET_TARGET_USERINFO_RET = 210022,
   /// <summary>
   /// Here the reply at 210023 comes one number before its request at 210024. The DB hop for the
   /// same words is at 360000 and 360001.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET", Value = 210023)]
  LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET = 210023,
   [ProtoEnum(Name = @"CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ", Value = 210024)]
  CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ = 210024,
   [ProtoEnum(Name = @"LOBBY2CLIENT_FRIENDINFO_NTF", Value = 210025)]
  LOBBY2CLIENT_FRIENDINFO_NTF = 210025,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_RAID_TEAM_REQ", Value = 210026)]
  CLIENT2LOBBY_GET_RAID_TEAM_REQ = 210026,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_RAID_TEAM_RET", Value = 210027)]
  LOBBY2CLIENT_GET_RAID_TEAM_RET = 210027,
   [ProtoEnum(Name = @"CLIENT2LOBBY_OPT_RAID_TEAM_REQ", Value = 210028)]
  CLIENT2LOBBY_OPT_RAID_TEAM_REQ = 210028,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OPT_RAID_TEAM_RET", Value = 210029)]
  LOBBY2CLIENT_OPT_RAID_TEAM_RET = 210029,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ACTION_RECORD_NTF", Value = 210030)]
  LOBBY2CLIENT_ACTION_RECORD_NTF = 210030,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RECHARGE_NTF", Value = 210031)]
  LOBBY2CLIENT_RECHARGE_NTF = 210031,
   /// <summary>
   /// Raid team get and operate are at 210026 to 210029 and create is at 210032 and 210033, with
   /// two lobby notices between. 210034 and 210035 are further notices.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_CREATE_RAID_TEAM_REQ", Value = 210032)]
  CLIENT2LOBBY_CREATE_RAID_TEAM_REQ = 210032,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CREATE_RAID_TEAM_RET", Value = 210033)]
  LOBBY2CLIENT_CREATE_RAID_TEAM_RET = 210033,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SHARE_NTF", Value = 210034)]
  LOBBY2CLIENT_SHARE_NTF = 210034,
   [ProtoEnum(Name = @"LOBBY2CLIENT_RAID_TEAM_NTF", Value = 210035)]
  LOBBY2CLIENT_RAID_TEAM_NTF = 210035,
   /// <summary>
   /// 210036 has no same-worded reply, and 210037 to 210039 are unused before the guild block.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_FRIEND_APPLY_INFO_REQ", Value = 210036)]
  CLIENT2LOBBY_FRIEND_APPLY_INFO_REQ = 210036,
   /// <summary>
   /// Guild requests 210040 to 210056 are even and each reply is the next odd number, nine pairs in
   /// all. 210058 is unused, and 210059 to 210061 are notices.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDLIST_REQ", Value = 210040)]
  CLIENT2LOBBY_GETGUILDLIST_REQ = 210040,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDLIST_RET", Value = 210041)]
  LOBBY2CLIENT_GETGUILDLIST_RET = 210041,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CREATEGUILD_REQ", Value = 210042)]
  CLIENT2LOBBY_CREATEGUILD_REQ = 210042,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CREATEGUILD_RET", Value = 210043)]
  LOBBY2CLIENT_CREATEGUILD_RET = 210043,
   [ProtoEnum(Name = @"CLIENT2LOBBY_APPLYGUILD_REQ", Value = 210044)]
  CLIENT2LOBBY_APPLYGUILD_REQ = 210044,
   [ProtoEnum(Name = @"LOBBY2CLIENT_APPLYGUILD_RET", Value = 210045)]
  LOBBY2CLIENT_APPLYGUILD_RET = 210045,
   [ProtoEnum(Name = @"CLIENT2LOBBY_APPLyGUILDRESPOND_REQ", Value = 210046)]
  CLIENT2LOBBY_APPLyGUILDRESPOND_REQ = 210046,
   [ProtoEnum(Name = @"LOBBY2CLIENT_APPLYGUILDRESPOND_RET", Value = 210047)]
  LOBBY2CLIENT_APPLYGUILDRESPOND_RET = 210047,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ", Value = 210048)]
  CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ = 210048,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDAPPLYLIST_RET", Value = 210049)]
  LOBBY2CLIENT_GETGUILDAPPLYLIST_RET = 210049,
   [ProtoEnum(Name = @"CLIENT2LOBBY_QUITGUILD_REQ", Value = 210050)]
  CLIENT2LOBBY_QUITGUILD_REQ = 210050,
   [ProtoEnum(Name = @"LOBBY2CLIENT_QUITGUILD_RET", Value = 210051)]
  LOBBY2CLIENT_QUITGUILD_RET = 210051,
   [ProtoEnum(Name = @"CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ", Value = 210052)]
  CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ = 210052,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OPERATEGUILDMEMBER_RET", Value = 210053)]
  LOBBY2CLIENT_OPERATEGUILDMEMBER_RET = 210053,
   [ProtoEnum(Name = @"CLIENT2LOBBY_MODIFYGUILDTEXT_REQ", Value = 210054)]
  CLIENT2LOBBY_MODIFYGUILDTEXT_REQ = 210054,
   [ProtoEnum(Name = @"LOBBY2CLIENT_MODIFYGUILDTEXT_RET", Value = 210055)]
  LOBBY2CLIENT_MODIFYGUILDTEXT_RET = 210055,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ", Value = 210056)]
  CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ = 210056,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDMEMBERLIST_RET", Value = 210057)]
  LOBBY2CLIENT_GETGUILDMEMBERLIST_RET = 210057,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDINFO_NTF", Value = 210059)]
  LOBBY2CLIENT_GUILDINFO_NTF = 210059,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDMEMBER_NTF", Value = 210060)]
  LOBBY2CLIENT_GUILDMEMBER_NTF = 210060,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDAPPLY_NTF", Value = 210061)]
  LOBBY2CLIENT_GUILDAPPLY_NTF = 210061,
   /// <summary>
   /// Ritual pairs keep even request, odd reply through 210067, then 210068 is a notice. Guild
   /// state starts a pair on an odd number, 210069 and 210070, so the parity changes within this
   /// run.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GUILDRITUAL_REQ", Value = 210062)]
  CLIENT2LOBBY_GUILDRITUAL_REQ = 210062,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDRITUAL_RET", Value = 210063)]
  LOBBY2CLIENT_GUILDRITUAL_RET = 210063,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ", Value = 210064)]
  CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ = 210064,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET", Value = 210065)]
  LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET = 210065,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ", Value = 210066)]
  CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ = 210066,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET", Value = 210067)]
  LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET = 210067,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDRITUAL_NTF", Value = 210068)]
  LOBBY2CLIENT_GUILDRITUAL_NTF = 210068,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDSTATE_REQ", Value = 210069)]
  CLIENT2LOBBY_GETGUILDSTATE_REQ = 210069,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDSTATE_RET", Value = 210070)]
  LOBBY2CLIENT_GETGUILDSTATE_RET = 210070,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDSTATE_NTF", Value = 210071)]
  LOBBY2CLIENT_GUILDSTATE_NTF = 210071,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GET_PRIZE_REQ", Value = 210072)]
  CLIENT2LOBBY_GET_PRIZE_REQ = 210072,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GET_PRIZE_RET", Value = 210073)]
  LOBBY2CLIENT_GET_PRIZE_RET = 210073,
   [ProtoEnum(Name = @"LOBBY2CLIENT_PRIZEINFO_NTF", Value = 210074)]
  LOBBY2CLIENT_PRIZEINFO_NTF = 210074,
   /// <summary>
   /// After the notice at 210080, guild map requests are odd (210081 to 210089) and each reply is
   /// the next even number. This is the reverse of the guild block above, so parity alone cannot
   /// tell a request from a reply.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDMAPINFO_NTF", Value = 210080)]
  LOBBY2CLIENT_GUILDMAPINFO_NTF = 210080,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ", Value = 210081)]
  CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ = 210081,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SELECTGUILDCHAPTER_RET", Value = 210082)]
  LOBBY2CLIENT_SELECTGUILDCHAPTER_RET = 210082,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKGUILDMAP_REQ", Value = 210083)]
  CLIENT2LOBBY_ATTACKGUILDMAP_REQ = 210083,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKGUILDMAP_RET", Value = 210084)]
  LOBBY2CLIENT_ATTACKGUILDMAP_RET = 210084,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ", Value = 210085)]
  CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ = 210085,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET", Value = 210086)]
  LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET = 210086,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ", Value = 210087)]
  CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ = 210087,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET", Value = 210088)]
  LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET = 210088,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ", Value = 210089)]
  CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ = 210089,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET", Value = 210090)]
  LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET = 210090,
   /// <summary>
   /// Territory requests 210128 to 210142 are even with odd replies, ending in a notice at 210144.
   /// The members between 210090 and 210128 are declared further down, so declaration order jumps
   /// here.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ", Value = 210128)]
  CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ = 210128,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET", Value = 210129)]
  LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET = 210129,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDTERRITORYINFO_REQ", Value = 210130)]
  CLIENT2LOBBY_GETGUILDTERRITORYINFO_REQ = 210130,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET", Value = 210131)]
  LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET = 210131,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ", Value = 210132)]
  CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ = 210132,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET", Value = 210133)]
  LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET = 210133,
   [ProtoEnum(Name = @"CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ", Value = 210134)]
  CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ = 210134,
   [ProtoEnum(Name = @"LOBBY2CLIENT_PATROLGUILDTERRITORY_RET", Value = 210135)]
  LOBBY2CLIENT_PATROLGUILDTERRITORY_RET = 210135,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ", Value = 210136)]
  CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ = 210136,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET", Value = 210137)]
  LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET = 210137,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDMEMBERSTERRITORYLIST_REQ", Value = 210138)]
  CLIENT2LOBBY_GETGUILDMEMBERSTERRITORYLIST_REQ = 210138,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET", Value = 210139)]
  LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET = 210139,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ", Value = 210140)]
  CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ = 210140,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET", Value = 210141)]
  LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET = 210141,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ", Value = 210142)]
  CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ = 210142,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET", Value = 210143)]
  LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET = 210143,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF", Value = 210144)]
  LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF = 210144,
   /// <summary>
   /// Guild skill and guild war requests run even from 210150 to 210164, each followed by its
   /// reply. 210166 to 210169 are four notices with no requests.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ", Value = 210150)]
  CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ = 210150,
   [ProtoEnum(Name = @"LOBBY2CLIENT_UNLOCKGUILDSKILL_RET", Value = 210151)]
  LOBBY2CLIENT_UNLOCKGUILDSKILL_RET = 210151,
   [ProtoEnum(Name = @"CLIENT2LOBBY_UPGUILDSKILL_REQ", Value = 210152)]
  CLIENT2LOBBY_UPGUILDSKILL_REQ = 210152,
   [ProtoEnum(Name = @"LOBBY2CLIENT_UPGUILDSKILL_RET", Value = 210153)]
  LOBBY2CLIENT_UPGUILDSKILL_RET = 210153,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDWARENEMYLIST_REQ", Value = 210154)]
  CLIENT2LOBBY_GETGUILDWARENEMYLIST_REQ = 210154,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET", Value = 210155)]
  LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET = 210155,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ", Value = 210156)]
  CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ = 210156,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SELECTGUILDWARENEMY_RET", Value = 210157)]
  LOBBY2CLIENT_SELECTGUILDWARENEMY_RET = 210157,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETGUILDWARINFO_REQ", Value = 210158)]
  CLIENT2LOBBY_GETGUILDWARINFO_REQ = 210158,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETGUILDWARINFO_RET", Value = 210159)]
  LOBBY2CLIENT_GETGUILDWARINFO_RET = 210159,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ", Value = 210160)]
  CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ = 210160,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET", Value = 210161)]
  LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET = 210161,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ", Value = 210162)]
  CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ = 210162,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET", Value = 210163)]
  LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET = 210163,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ", Value = 210164)]
  CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ = 210164,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET", Value = 210165)]
  LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET = 210165,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDWARMSG_NTF", Value = 210166)]
  LOBBY2CLIENT_GUILDWARMSG_NTF = 210166,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDWARENDMSG_NTF", Value = 210167)]
  LOBBY2CLIENT_GUILDWARENDMSG_NTF = 210167,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF", Value = 210168)]
  LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF = 210168,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GUILDTECHNOLOGY_NTF", Value = 210169)]
  LOBBY2CLIENT_GUILDTECHNOLOGY_NTF = 210169,
   /// <summary>
   /// 210099 and 210100 are declared after 210169 but sort between the guild map reply at 210090
   /// and the rob block at 210101.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ", Value = 210099)]
  CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ = 210099,
   [ProtoEnum(Name = @"LOBBY2CLIENT_USE_ITEM_SPECAIL_RET", Value = 210100)]
  LOBBY2CLIENT_USE_ITEM_SPECAIL_RET = 210100,
   /// <summary>
   /// The rob block lists five requests, 210101 to 210105, and then their replies in the same
   /// order. Each reply is its request plus 5: 210101 maps to 210106, and the treasure combine at
   /// 210104 maps to 210109.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_ROBPLAYER_REQ", Value = 210101)]
  CLIENT2LOBBY_ROBPLAYER_REQ = 210101,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ", Value = 210102)]
  CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ = 210102,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ", Value = 210103)]
  CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ = 210103,
   [ProtoEnum(Name = @"CLIENT2LOBBY_TREASURE_COMBINE_REQ", Value = 210104)]
  CLIENT2LOBBY_TREASURE_COMBINE_REQ = 210104,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ROB_OPEN_BOX_REQ", Value = 210105)]
  CLIENT2LOBBY_ROB_OPEN_BOX_REQ = 210105,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ROBPLAYER_RET", Value = 210106)]
  LOBBY2CLIENT_ROBPLAYER_RET = 210106,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET", Value = 210107)]
  LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET = 210107,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET", Value = 210108)]
  LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET = 210108,
   [ProtoEnum(Name = @"LOBBY2CLIENT_TREASURE_COMBINE_RET", Value = 210109)]
  LOBBY2CLIENT_TREASURE_COMBINE_RET = 210109,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ROB_OPEN_BOX_RET", Value = 210110)]
  LOBBY2CLIENT_ROB_OPEN_BOX_RET = 210110,
   /// <summary>
   /// Notice members use 210120 to 210122. The notice itself comes first, then its request and
   /// reply.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_NOTICE_NTF", Value = 210120)]
  LOBBY2CLIENT_NOTICE_NTF = 210120,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETNOTICEITEM_REQ", Value = 210121)]
  CLIENT2LOBBY_GETNOTICEITEM_REQ = 210121,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETNOTICEITEM_RET", Value = 210122)]
  LOBBY2CLIENT_GETNOTICEITEM_RET = 210122,
   /// <summary>
   /// 210200 is a notice, and the buy and position pairs that follow use 210201 and 210202 and
   /// 210203 and 210204. 210205 is another notice.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_REFERSHTIMES_NTF", Value = 210200)]
  LOBBY2CLIENT_REFERSHTIMES_NTF = 210200,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYPRICETIMES_REQ", Value = 210201)]
  CLIENT2LOBBY_BUYPRICETIMES_REQ = 210201,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYPRICETIMES_RET", Value = 210202)]
  LOBBY2CLIENT_BUYPRICETIMES_RET = 210202,
   [ProtoEnum(Name = @"CLIENT2LOBBY_UPPOSITION_REQ", Value = 210203)]
  CLIENT2LOBBY_UPPOSITION_REQ = 210203,
   [ProtoEnum(Name = @"LOBBY2CLIENT_UPPOSITION_RET", Value = 210204)]
  LOBBY2CLIENT_UPPOSITION_RET = 210204,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETFIRSTWEAPON_NTF", Value = 210205)]
  LOBBY2CLIENT_GETFIRSTWEAPON_NTF = 210205,
   /// <summary>
   /// This pair takes 200210 and 200211 in the lobby-to-client range, right after the shop activity
   /// notice at 200209, even though it is declared among the 2102xx members.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETROBOTEFFECT_REQ", Value = 200210)]
  CLIENT2LOBBY_GETROBOTEFFECT_REQ = 200210,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GetRobotEffect_RET", Value = 200211)]
  LOBBY2CLIENT_GetRobotEffect_RET = 200211,
   //首冲奖励请求  
   [ProtoEnum(Name = @"CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ", Value = 200220)]
  CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ = 200220,
   /// <summary>
   /// First-charge and continue-charge pairs sit at 200220 and 200221 and 200230 and 200231. The
   /// continue-charge notice is at 210320, in a different range.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET", Value = 200221)]
  LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET = 200221,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ", Value = 200230)]
  CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ = 200230,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET", Value = 200231)]
  LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET = 200231,
   [ProtoEnum(Name = @"CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ", Value = 210300)]
  CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ = 210300,
   [ProtoEnum(Name = @"LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET", Value = 210301)]
  LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET = 210301,
   /// <summary>
   /// Expedition battle player, seven-day rank and PK battle player pairs use 210312 to 210317,
   /// request even. 210318 is a notice, 210319 is unused and 210320 is another notice.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ", Value = 210312)]
  CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ = 210312,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET", Value = 210313)]
  LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET = 210313,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETSEVENDAYRANK_REQ", Value = 210314)]
  CLIENT2LOBBY_GETSEVENDAYRANK_REQ = 210314,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETSEVENDAYRANK_RET", Value = 210315)]
  LOBBY2CLIENT_GETSEVENDAYRANK_RET = 210315,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ", Value = 210316)]
  CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ = 210316,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETPKBATTLEPLAYER_RET", Value = 210317)]
  LOBBY2CLIENT_GETPKBATTLEPLAYER_RET = 210317,
   [ProtoEnum(Name = @"LOBBY2CLIENT_TEAMEFFECT_NTF", Value = 210318)]
  LOBBY2CLIENT_TEAMEFFECT_NTF = 210318,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CONTINUE_CHARGE_NTF", Value = 210320)]
  LOBBY2CLIENT_CONTINUE_CHARGE_NTF = 210320,
   /// <summary>
   /// The turntable run mixes three endpoints: a client notice at 210330, a client pair at 210331
   /// and 210332, and then LOBBY2CENTER and CENTER2LOBBY members at 210333 and 210334. A range
   /// check that treats 21xxxx as client traffic would sort these two center members wrongly.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_TURNTABLERESULT_NTF", Value = 210330)]
  LOBBY2CLIENT_TURNTABLERESULT_NTF = 210330,
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETTURNTABLERANK_REQ", Value = 210331)]
  CLIENT2LOBBY_GETTURNTABLERANK_REQ = 210331,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETTURNTABLERANK_RET", Value = 210332)]
  LOBBY2CLIENT_GETTURNTABLERANK_RET = 210332,
   [ProtoEnum(Name = @"LOBBY2CENTER_CLOSETURNTABLERANK_NTF", Value = 210333)]
  LOBBY2CENTER_CLOSETURNTABLERANK_NTF = 210333,
   [ProtoEnum(Name = @"CENTER2LOBBY_TURNTABLERANKREWARD_NTF", Value = 210334)]
  CENTER2LOBBY_TURNTABLERANKREWARD_NTF = 210334,
   /// <summary>
   /// These three are in the 31xxxx range, above the LOBBY2DB numbers that start at 300000. Here
   /// the CENTER2LOBBY member carries _REQ, the LOBBY2CENTER member carries _RET, and 310337 is a
   /// CLIENT2LOBBY request with no same-worded reply.
   /// </summary>
   [ProtoEnum(Name = @"CENTER2LOBBY_GETARENALIST_REQ", Value = 310335)]
  CENTER2LOBBY_GETARENALIST_REQ = 310335,
   [ProtoEnum(Name = @"LOBBY2CENTER_GETARENALIST_RET", Value = 310336)]
  LOBBY2CENTER_GETARENALIST_RET = 310336,
   [ProtoEnum(Name = @"CLIENT2LOBBY_INVITEFRIENDTEAM_REQ", Value = 310337)]
  CLIENT2LOBBY_INVITEFRIENDTEAM_REQ = 310337,
   /// <summary>
   /// Server-war requests run even from 210350 to 210364, each followed by its odd-numbered reply:
   /// eight pairs.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ", Value = 210350)]
  CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ = 210350,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET", Value = 210351)]
  LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET = 210351,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ", Value = 210352)]
  CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ = 210352,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET", Value = 210353)]
  LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET = 210353,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ", Value = 210354)]
  CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ = 210354,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET", Value = 210355)]
  LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET = 210355,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ", Value = 210356)]
  CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ = 210356,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARATTACKRESULT_RET", Value = 210357)]
  LOBBY2CLIENT_SERVERWARATTACKRESULT_RET = 210357,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ", Value = 210358)]
  CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ = 210358,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARGETSCORERANK_RET", Value = 210359)]
  LOBBY2CLIENT_SERVERWARGETSCORERANK_RET = 210359,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ", Value = 210360)]
  CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ = 210360,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET", Value = 210361)]
  LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET = 210361,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARATTACK_REQ", Value = 210362)]
  CLIENT2LOBBY_SERVERWARATTACK_REQ = 210362,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARATTACK_RET", Value = 210363)]
  LOBBY2CLIENT_SERVERWARATTACK_RET = 210363,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ", Value = 210364)]
  CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ = 210364,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET", Value = 210365)]
  LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET = 210365,
   /// <summary>
   /// 210366 to 210369 are center notices that alternate CENTER2LOBBY and LOBBY2CENTER, inside the
   /// otherwise client-facing 2103xx numbers.
   /// </summary>
   [ProtoEnum(Name = @"CENTER2LOBBY_SERVERWARRANKREWARD_NTF", Value = 210366)]
  CENTER2LOBBY_SERVERWARRANKREWARD_NTF = 210366,
   [ProtoEnum(Name = @"LOBBY2CENTER_CLOSESWAR_NTF", Value = 210367)]
  LOBBY2CENTER_CLOSESWAR_NTF = 210367,
   [ProtoEnum(Name = @"LOBBY2CENTER_UPDATETEAMHONOR_NTF", Value = 210368)]
  LOBBY2CENTER_UPDATETEAMHONOR_NTF = 210368,
   [ProtoEnum(Name = @"CENTER2LOBBY_SERVERTEAMRANKREWARD_NTF", Value = 210369)]
  CENTER2LOBBY_SERVERTEAMRANKREWARD_NTF = 210369,
   /// <summary>
   /// In the server-team run, requests are not always answered by _RET names. The close request at
   /// 210372 is next to a notice at 210373, and the position change at 210378 is next to a notice
   /// at 210379. 210380 to 210383 are notices with no request.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERTEAMOP_REQ", Value = 210370)]
  CLIENT2LOBBY_SERVERTEAMOP_REQ = 210370,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMOP_RET", Value = 210371)]
  LOBBY2CLIENT_SERVERTEAMOP_RET = 210371,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERTEAMCLOSE_REQ", Value = 210372)]
  CLIENT2LOBBY_SERVERTEAMCLOSE_REQ = 210372,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMCLOSE_NTF", Value = 210373)]
  LOBBY2CLIENT_SERVERTEAMCLOSE_NTF = 210373,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF", Value = 210374)]
  LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF = 210374,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERTEAMINVITEFRIEND_REQ", Value = 210375)]
  CLIENT2LOBBY_SERVERTEAMINVITEFRIEND_REQ = 210375,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET", Value = 210376)]
  LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET = 210376,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMINVITED_NTF", Value = 210377)]
  LOBBY2CLIENT_SERVERTEAMINVITED_NTF = 210377,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERTEAMCHANGEPOS_REQ", Value = 210378)]
  CLIENT2LOBBY_SERVERTEAMCHANGEPOS_REQ = 210378,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF", Value = 210379)]
  LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF = 210379,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF", Value = 210380)]
  LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF = 210380,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF", Value = 210381)]
  LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF = 210381,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMQUIT_NTF", Value = 210382)]
  LOBBY2CLIENT_SERVERTEAMQUIT_NTF = 210382,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMDOREADY_NTF", Value = 210383)]
  LOBBY2CLIENT_SERVERTEAMDOREADY_NTF = 210383,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ", Value = 210384)]
  CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ = 210384,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET", Value = 210385)]
  LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET = 210385,
   /// <summary>
   /// 210386 and 210387 are another LOBBY2CENTER and CENTER2LOBBY pair inside the 2103xx range.
   /// 210388 returns to a client notice.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CENTER_REDUCEGLOBALGOODSNUM_NTF", Value = 210386)]
  LOBBY2CENTER_REDUCEGLOBALGOODSNUM_NTF = 210386,
   [ProtoEnum(Name = @"CENTER2LOBBY_UPDATEGLOBALGOODS_NTF", Value = 210387)]
  CENTER2LOBBY_UPDATEGLOBALGOODS_NTF = 210387,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CLEARSERVERTEAMHONORRANK_NTF", Value = 210388)]
  LOBBY2CLIENT_CLEARSERVERTEAMHONORRANK_NTF = 210388,
   /// <summary>
   /// The handbook reply at 210400 is numbered one below its request at 210401.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CLIENT_HANDBOOK_STRENGTH_RET", Value = 210400)]
  LOBBY2CLIENT_HANDBOOK_STRENGTH_RET = 210400,
   [ProtoEnum(Name = @"CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ", Value = 210401)]
  CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ = 210401,
   /// <summary>
   /// The search-tomb members have no _RET names. Requests are at 210500, 210501 and 210503, with a
   /// single lobby notice at 210502.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ", Value = 210500)]
  CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ = 210500,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SEARCHTOMBGO_REQ", Value = 210501)]
  CLIENT2LOBBY_SEARCHTOMBGO_REQ = 210501,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF", Value = 210502)]
  LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF = 210502,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ", Value = 210503)]
  CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ = 210503,
   /// <summary>
   /// Secret-hole requests run even from 210510 to 210524, each followed by its reply, eight pairs.
   /// 210504 to 210509 are unused.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GETSECRETHOLEINFO_REQ", Value = 210510)]
  CLIENT2LOBBY_GETSECRETHOLEINFO_REQ = 210510,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GETSECRETHOLEINFO_RET", Value = 210511)]
  LOBBY2CLIENT_GETSECRETHOLEINFO_RET = 210511,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKSECRETHOLE_REQ", Value = 210512)]
  CLIENT2LOBBY_ATTACKSECRETHOLE_REQ = 210512,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKSECRETHOLE_RET", Value = 210513)]
  LOBBY2CLIENT_ATTACKSECRETHOLE_RET = 210513,
   [ProtoEnum(Name = @"CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ", Value = 210514)]
  CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ = 210514,
   [ProtoEnum(Name = @"LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET", Value = 210515)]
  LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET = 210515,
   [ProtoEnum(Name = @"CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ", Value = 210516)]
  CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ = 210516,
   [ProtoEnum(Name = @"LOBBY2CLIENT_OPENSECRETHOLEBOX_RET", Value = 210517)]
  LOBBY2CLIENT_OPENSECRETHOLEBOX_RET = 210517,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYSECRETHOLEBUFF_REQ", Value = 210518)]
  CLIENT2LOBBY_BUYSECRETHOLEBUFF_REQ = 210518,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET", Value = 210519)]
  LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET = 210519,
   [ProtoEnum(Name = @"CLIENT2LOBBY_CHOOSESECRETHOLE_REQ", Value = 210520)]
  CLIENT2LOBBY_CHOOSESECRETHOLE_REQ = 210520,
   [ProtoEnum(Name = @"LOBBY2CLIENT_CHOOSESECRETHOLE_RET", Value = 210521)]
  LOBBY2CLIENT_CHOOSESECRETHOLE_RET = 210521,
   [ProtoEnum(Name = @"CLIENT2LOBBY_SWEEPSECRETHOLE_REQ", Value = 210522)]
  CLIENT2LOBBY_SWEEPSECRETHOLE_REQ = 210522,
   [ProtoEnum(Name = @"LOBBY2CLIENT_SWEEPSECRETHOLE_RET", Value = 210523)]
  LOBBY2CLIENT_SWEEPSECRETHOLE_RET = 210523,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ", Value = 210524)]
  CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ = 210524,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET", Value = 210525)]
  LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET = 210525,
   /// <summary>
   /// These four carry no _REQ or _RET suffix, and each CLIENT2LOBBY and LOBBY2CLIENT pair shares
   /// the same tail. Only the prefix separates the two names, so the request is even and the lobby
   /// member is the next odd number.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYSEVENONEINFOUR", Value = 210526)]
  CLIENT2LOBBY_BUYSEVENONEINFOUR = 210526,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYSEVENONEINFOUR", Value = 210527)]
  LOBBY2CLIENT_BUYSEVENONEINFOUR = 210527,
   [ProtoEnum(Name = @"CLIENT2LOBBY_BUYSEVENONEINFOUR_SELF", Value = 210528)]
  CLIENT2LOBBY_BUYSEVENONEINFOUR_SELF = 210528,
   [ProtoEnum(Name = @"LOBBY2CLIENT_BUYSEVENONEINFOUR_SELF", Value = 210529)]
  LOBBY2CLIENT_BUYSEVENONEINFOUR_SELF = 210529,
   //Lobby 2 DB req:  
   [ProtoEnum(Name = @"LOBBY2DB_LOAD_CHARACTER_REQ", Value = 300000)]
  LOBBY2DB_LOAD_CHARACTER_REQ = 300000,
   /// <summary>
   /// DB loads and saves 300000 to 300004 line up with DB2LOBBY members at 350000 to 350004,
   /// +50000. 300005 has no DB2LOBBY member, so from the char list at 300006 the matching names sit
   /// one lower, at 350005.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_CREATE_CHARACTER_REQ", Value = 300001)]
  LOBBY2DB_CREATE_CHARACTER_REQ = 300001,
   [ProtoEnum(Name = @"LOBBY2DB_SAVE_CHARACTER_REQ", Value = 300002)]
  LOBBY2DB_SAVE_CHARACTER_REQ = 300002,
   [ProtoEnum(Name = @"LOBBY2DB_SAVE_BAG_REQ", Value = 300003)]
  LOBBY2DB_SAVE_BAG_REQ = 300003,
   [ProtoEnum(Name = @"LOBBY2DB_LOAD_BAG_REQ", Value = 300004)]
  LOBBY2DB_LOAD_BAG_REQ = 300004,
   [ProtoEnum(Name = @"LOBBY2DB_ADDDIAMOND_REQ", Value = 300005)]
  LOBBY2DB_ADDDIAMOND_REQ = 300005,
   [ProtoEnum(Name = @"LOBBY2DB_LOAD_CHARLIST_REQ", Value = 300006)]
  LOBBY2DB_LOAD_CHARLIST_REQ = 300006,
   [ProtoEnum(Name = @"LOBBY2DB_CHANGE_NAME_CHECK_REQ", Value = 300007)]
  LOBBY2DB_CHANGE_NAME_CHECK_REQ = 300007,
   /// <summary>
   /// This update at 300008 shares its words with the DB2LOBBY notice at 350007, not a _RET name.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_UPDATE_SUPREMEHOTBOX", Value = 300008)]
  LOBBY2DB_UPDATE_SUPREMEHOTBOX = 300008,
   /// <summary>
   /// The advanced char info and save pairs keep the +49999 step: 300009 maps to 350008 and 300010
   /// maps to 350009. 300011 is unused.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_GET_ADVANCED_CHARINFO_REQ", Value = 300009)]
  LOBBY2DB_GET_ADVANCED_CHARINFO_REQ = 300009,
   [ProtoEnum(Name = @"LOBBY2DB_SAVE_ADVANCED_CHARACTER_REQ", Value = 300010)]
  LOBBY2DB_SAVE_ADVANCED_CHARACTER_REQ = 300010,
   /// <summary>
   /// 300012 to 300014 have no DB2LOBBY member with their words.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_UPDATE_ARENA_RANK", Value = 300012)]
  LOBBY2DB_UPDATE_ARENA_RANK = 300012,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATE_ARENA_LOG", Value = 300013)]
  LOBBY2DB_UPDATE_ARENA_LOG = 300013,
   [ProtoEnum(Name = @"LOBBY2DB_OFFLINE_MAIL", Value = 300014)]
  LOBBY2DB_OFFLINE_MAIL = 300014,
   /// <summary>
   /// From the token check onward the step shrinks again: 300015 maps to DB2LOBBY_CHECKTOKEN_RET at
   /// 350010, and 300016 to 300019 map to 350011 to 350014 by words.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_CHECKTOKEN_REQ", Value = 300015)]
  LOBBY2DB_CHECKTOKEN_REQ = 300015,
   [ProtoEnum(Name = @"LOBBY2DB_SERVER", Value = 300016)]
  LOBBY2DB_SERVER = 300016,
   [ProtoEnum(Name = @"LOBBY2DB_APPLY_FRIEND", Value = 300017)]
  LOBBY2DB_APPLY_FRIEND = 300017,
   [ProtoEnum(Name = @"LOBBY2DB_ADD_FRIEND", Value = 300018)]
  LOBBY2DB_ADD_FRIEND = 300018,
   [ProtoEnum(Name = @"LOBBY2DB_DEL_FRIEND", Value = 300019)]
  LOBBY2DB_DEL_FRIEND = 300019,
   /// <summary>
   /// 300020 and 300021 have no DB2LOBBY member with their words. The target friend info at 300022
   /// matches DB2LOBBY_GET_TARGET_FRIENDINFO_RET at 350016, and 350015 is a DB2LOBBY shop member.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_SENDENERGY", Value = 300020)]
  LOBBY2DB_SENDENERGY = 300020,
   [ProtoEnum(Name = @"LOBBY2DB_PURCHASEINFO", Value = 300021)]
  LOBBY2DB_PURCHASEINFO = 300021,
   [ProtoEnum(Name = @"LOBBY2DB_GET_TARGET_FRIENDINFO", Value = 300022)]
  LOBBY2DB_GET_TARGET_FRIENDINFO = 300022,
   /// <summary>
   /// Activity, rank and arena loads go back to an exact +50000 step: 300050, 300060 and 300070 map
   /// to 350050, 350060 and 350070. Their update and clear members at 300051, 300061, 300062 and
   /// 300071 have no DB2LOBBY partner.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_LOADACTIVITYREQ", Value = 300050)]
  LOBBY2DB_LOADACTIVITYREQ = 300050,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEACTIVITYREQ", Value = 300051)]
  LOBBY2DB_UPDATEACTIVITYREQ = 300051,
   [ProtoEnum(Name = @"LOBBY2DB_LOADRANKREQ", Value = 300060)]
  LOBBY2DB_LOADRANKREQ = 300060,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATERANKREQ", Value = 300061)]
  LOBBY2DB_UPDATERANKREQ = 300061,
   [ProtoEnum(Name = @"LOBBY2DB_CLEARRANKREQ", Value = 300062)]
  LOBBY2DB_CLEARRANKREQ = 300062,
   [ProtoEnum(Name = @"LOBBY2DB_LOADARENAREQ", Value = 300070)]
  LOBBY2DB_LOADARENAREQ = 300070,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEARENAREQ", Value = 300071)]
  LOBBY2DB_UPDATEARENAREQ = 300071,
   //DB 2 Lobby ret  
   [ProtoEnum(Name = @"DB2LOBBY_LOAD_CHARACTER_RET", Value = 350000)]
  DB2LOBBY_LOAD_CHARACTER_RET = 350000,
   [ProtoEnum(Name = @"DB2LOBBY_CREATE_CHARACTER_RET", Value = 350001)]
  DB2LOBBY_CREATE_CHARACTER_RET = 350001,
   [ProtoEnum(Name = @"DB2LOBBY_SAVE_CHARACTER_RET", Value = 350002)]
  DB2LOBBY_SAVE_CHARACTER_RET = 350002,
   [ProtoEnum(Name = @"DB2LOBBY_SAVE_BAG_RET", Value = 350003)]
  DB2LOBBY_SAVE_BAG_RET = 350003,
   [ProtoEnum(Name = @"DB2LOBBY_LOAD_BAG_RET", Value = 350004)]
  DB2LOBBY_LOAD_BAG_RET = 350004,
   [ProtoEnum(Name = @"DB2LOBBY_LOAD_CHARLIST_RET", Value = 350005)]
  DB2LOBBY_LOAD_CHARLIST_RET = 350005,
   [ProtoEnum(Name = @"DB2LOBBY_CHANGE_NAME_CHECK_RET", Value = 350006)]
  DB2LOBBY_CHANGE_NAME_CHECK_RET = 350006,
   [ProtoEnum(Name = @"DB2LOBBY_SUPREMEHOTBOX_NTF", Value = 350007)]
  DB2LOBBY_SUPREMEHOTBOX_NTF = 350007,
   [ProtoEnum(Name = @"DB2LOBBY_GET_ADVANCED_CHARINFO_RET", Value = 350008)]
  DB2LOBBY_GET_ADVANCED_CHARINFO_RET = 350008,
   [ProtoEnum(Name = @"DB2LOBBY_SAVE_ADVANCED_CHARACTER_RET", Value = 350009)]
  DB2LOBBY_SAVE_ADVANCED_CHARACTER_RET = 350009,
   [ProtoEnum(Name = @"DB2LOBBY_CHECKTOKEN_RET", Value = 350010)]
  DB2LOBBY_CHECKTOKEN_RET = 350010,
   [ProtoEnum(Name = @"DB2LOBBY_SERVER", Value = 350011)]
  DB2LOBBY_SERVER = 350011,
   [ProtoEnum(Name = @"DB2LOBBY_APPLY_FRIEND", Value = 350012)]
  DB2LOBBY_APPLY_FRIEND = 350012,
   [ProtoEnum(Name = @"DB2LOBBY_ADD_FRIEND", Value = 350013)]
  DB2LOBBY_ADD_FRIEND = 350013,
   [ProtoEnum(Name = @"DB2LOBBY_DEL_FRIEND", Value = 350014)]
  DB2LOBBY_DEL_FRIEND = 350014,
   [ProtoEnum(Name = @"DB2LOBBY_SHOP", Value = 350015)]
  DB2LOBBY_SHOP = 350015,
   [ProtoEnum(Name = @"DB2LOBBY_GET_TARGET_FRIENDINFO_RET", Value = 350016)]
  DB2LOBBY_GET_TARGET_FRIENDINFO_RET = 350016,
   [ProtoEnum(Name = @"DB2LOBBY_LOADACTIVITYRET", Value = 350050)]
  DB2LOBBY_LOADACTIVITYRET = 350050,
   [ProtoEnum(Name = @"DB2LOBBY_LOADRANKRET", Value = 350060)]
  DB2LOBBY_LOADRANKRET = 350060,
   [ProtoEnum(Name = @"DB2LOBBY_LOADARENARET", Value = 350070)]
  DB2LOBBY_LOADARENARET = 350070,
   /// <summary>
   /// This LOBBY2DB request sits inside the 35xxxx numbers used by DB2LOBBY replies. Three DB2LOBBY
   /// guild members follow at 350081 to 350083, and 350084 is unused.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_LOADGUILD_REQ", Value = 350080)]
  LOBBY2DB_LOADGUILD_REQ = 350080,
   [ProtoEnum(Name = @"DB2LOBBY_GUILDINFO_RET", Value = 350081)]
  DB2LOBBY_GUILDINFO_RET = 350081,
   [ProtoEnum(Name = @"DB2LOBBY_GUILDPlAYERS_RET", Value = 350082)]
  DB2LOBBY_GUILDPlAYERS_RET = 350082,
   [ProtoEnum(Name = @"DB2LOBBY_GUILDAPPLYS_RET", Value = 350083)]
  DB2LOBBY_GUILDAPPLYS_RET = 350083,
   /// <summary>
   /// Guild updates 350085 to 350089 are all LOBBY2DB with no DB2LOBBY members in this range.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEGUILDINFO_REQ", Value = 350085)]
  LOBBY2DB_UPDATEGUILDINFO_REQ = 350085,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEGUILDPLAYER_REQ", Value = 350086)]
  LOBBY2DB_UPDATEGUILDPLAYER_REQ = 350086,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEGUILDAPPLY_REQ", Value = 350087)]
  LOBBY2DB_UPDATEGUILDAPPLY_REQ = 350087,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEGUILDRITUAL_REQ", Value = 350088)]
  LOBBY2DB_UPDATEGUILDRITUAL_REQ = 350088,
   [ProtoEnum(Name = @"LOBBY2DB_UPDATEGUILDNEWDAY_REQ", Value = 350089)]
  LOBBY2DB_UPDATEGUILDNEWDAY_REQ = 350089,
   /// <summary>
   /// 360000 to 360005 alternate LOBBY2DB on even numbers and DB2LOBBY on odd numbers. The global
   /// notice at 360003 shares its words with LOBBY2CLIENT_GLOBAL_NTF at 210002.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_GET_RECOMMAND_FRIEND_REQ", Value = 360000)]
  LOBBY2DB_GET_RECOMMAND_FRIEND_REQ = 360000,
   [ProtoEnum(Name = @"DB2LOBBY_GET_RECOMMAND_FRIEND_RET", Value = 360001)]
  DB2LOBBY_GET_RECOMMAND_FRIEND_RET = 360001,
   [ProtoEnum(Name = @"LOBBY2DB_SAVE_GLOBAL_REQ", Value = 360002)]
  LOBBY2DB_SAVE_GLOBAL_REQ = 360002,
   [ProtoEnum(Name = @"DB2LOBBY_GLOBAL_NTF", Value = 360003)]
  DB2LOBBY_GLOBAL_NTF = 360003,
   [ProtoEnum(Name = @"LOBBY2DB_LOAD_TREASURE_REQ", Value = 360004)]
  LOBBY2DB_LOAD_TREASURE_REQ = 360004,
   [ProtoEnum(Name = @"DB2LOBBY_LOAD_TREASURE_RET", Value = 360005)]
  DB2LOBBY_LOAD_TREASURE_RET = 360005,
   /// <summary>
   /// 380000 and 380001 are the DB hop for the target user info words also used at 210000, 210001,
   /// 210021 and 210022.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DB_GET_TARGET_USERINFO_REQ", Value = 380000)]
  LOBBY2DB_GET_TARGET_USERINFO_REQ = 380000,
   [ProtoEnum(Name = @"DB2LOBBY_GET_TARGET_USERINFO_RET", Value = 380001)]
  DB2LOBBY_GET_TARGET_USERINFO_RET = 380001,
   /// <summary>
   /// Besides the two members declared first, these are the only DIR-worded members, both sent from
   /// the lobby side and both notices or updates.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2DIR_LASTLOGINSERVERID_NTF", Value = 390000)]
  LOBBY2DIR_LASTLOGINSERVERID_NTF = 390000,
   [ProtoEnum(Name = @"LOBBY2DIR_UPDATE_STATE", Value = 390001)]
  LOBBY2DIR_UPDATE_STATE = 390001,
   /// <summary>
   /// 400001 to 400004 are S2N and 400005 to 400008 are N2S. Three N2S members are exactly 4 above
   /// S2N members with related words: START 400006 and STARTED 400002, STOP 400007 and STOPPED
   /// 400003, SHELL_COMMAND 400008 and SHELL_COMMAND_OVER 400004.
   /// </summary>
   [ProtoEnum(Name = @"S2N_READY", Value = 400001)]
  S2N_READY = 400001,
   [ProtoEnum(Name = @"S2N_STARTED", Value = 400002)]
  S2N_STARTED = 400002,
   [ProtoEnum(Name = @"S2N_STOPPED", Value = 400003)]
  S2N_STOPPED = 400003,
   [ProtoEnum(Name = @"S2N_SHELL_COMMAND_OVER", Value = 400004)]
  S2N_SHELL_COMMAND_OVER = 400004,
   [ProtoEnum(Name = @"N2S_UPDATE_CONFIG", Value = 400005)]
  N2S_UPDATE_CONFIG = 400005,
   [ProtoEnum(Name = @"N2S_START", Value = 400006)]
  N2S_START = 400006,
   [ProtoEnum(Name = @"N2S_STOP", Value = 400007)]
  N2S_STOP = 400007,
   [ProtoEnum(Name = @"N2S_SHELL_COMMAND", Value = 400008)]
  N2S_SHELL_COMMAND = 400008,
   /// <summary>
   /// 500000 stands alone. H2NET members are 500001 to 500003 and NET2H members are 500004 to
   /// 500008, so a single bound at 500004 separates the two prefixes in this range.
   /// </summary>
   [ProtoEnum(Name = @"HNET_TRANSFER_PACKET", Value = 500000)]
  HNET_TRANSFER_PACKET = 500000,
   [ProtoEnum(Name = @"H2NET_SETUP_LISTENERS", Value = 500001)]
  H2NET_SETUP_LISTENERS = 500001,
   [ProtoEnum(Name = @"H2NET_CLOSE_NETWORK", Value = 500002)]
  H2NET_CLOSE_NETWORK = 500002,
   [ProtoEnum(Name = @"H2NET_CONNECT", Value = 500003)]
  H2NET_CONNECT = 500003,
   [ProtoEnum(Name = @"NET2H_ACCEPTED", Value = 500004)]
  NET2H_ACCEPTED = 500004,
   [ProtoEnum(Name = @"NET2H_CONNECTED", Value = 500005)]
  NET2H_CONNECTED = 500005,
   [ProtoEnum(Name = @"NET2H_LOST", Value = 500006)]
  NET2H_LOST = 500006,
   [ProtoEnum(Name = @"NET2H_CONNECTFAIL", Value = 500007)]
  NET2H_CONNECTFAIL = 500007,
   [ProtoEnum(Name = @"NET2H_LISTEN_FAILED", Value = 500008)]
  NET2H_LISTEN_FAILED = 500008,
   /// <summary>
   /// The 6000xx members come in adjacent pairs, keep-alive and ack, monitor command and result, RS
   /// command and prompt, plus one single at 600003. 600004 and 600007 are unused.
   /// </summary>
   [ProtoEnum(Name = @"KEEP_ALIVE", Value = 600001)]
  KEEP_ALIVE = 600001,
   [ProtoEnum(Name = @"KEEP_ALIVE_ACK", Value = 600002)]
  KEEP_ALIVE_ACK = 600002,
   [ProtoEnum(Name = @"PACKET_PACK", Value = 600003)]
  PACKET_PACK = 600003,
   [ProtoEnum(Name = @"MONITOR_CMD", Value = 600005)]
  MONITOR_CMD = 600005,
   [ProtoEnum(Name = @"MONITOR_CMD_RESULT", Value = 600006)]
  MONITOR_CMD_RESULT = 600006,
   [ProtoEnum(Name = @"RS_CMD", Value = 600008)]
  RS_CMD = 600008,
   [ProtoEnum(Name = @"RS_PROMPT", Value = 600009)]
  RS_PROMPT = 600009,
   /// <summary>
   /// ALL2LOG members 700001 to 700004 and LOG2ALL members 700012 to 700015 use the same four
   /// words, each LOG2ALL value being its ALL2LOG value plus 11. For example, WRITE_LOG is 700003
   /// and 700014.
   /// </summary>
   [ProtoEnum(Name = @"ALL2LOG_ALLOC_LOG", Value = 700001)]
  ALL2LOG_ALLOC_LOG = 700001,
   [ProtoEnum(Name = @"ALL2LOG_BEGIN_LOG", Value = 700002)]
  ALL2LOG_BEGIN_LOG = 700002,
   [ProtoEnum(Name = @"ALL2LOG_WRITE_LOG", Value = 700003)]
  ALL2LOG_WRITE_LOG = 700003,
   [ProtoEnum(Name = @"ALL2LOG_END_LOG", Value = 700004)]
  ALL2LOG_END_LOG = 700004,
   /// <summary>
   /// The seven LOBBY2REPORT members fill 700005 to 700011 exactly, the whole space between the two
   /// log groups.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2REPORT_LOGIN", Value = 700005)]
  LOBBY2REPORT_LOGIN = 700005,
   [ProtoEnum(Name = @"LOBBY2REPORT_REGISTER", Value = 700006)]
  LOBBY2REPORT_REGISTER = 700006,
   [ProtoEnum(Name = @"LOBBY2REPORT_ACCEPT", Value = 700007)]
  LOBBY2REPORT_ACCEPT = 700007,
   [ProtoEnum(Name = @"LOBBY2REPORT_INVITE", Value = 700008)]
  LOBBY2REPORT_INVITE = 700008,
   [ProtoEnum(Name = @"LOBBY2REPORT_CONSUME", Value = 700009)]
  LOBBY2REPORT_CONSUME = 700009,
   [ProtoEnum(Name = @"LOBBY2REPORT_RECHARGE", Value = 700010)]
  LOBBY2REPORT_RECHARGE = 700010,
   [ProtoEnum(Name = @"LOBBY2REPORT_QUIT", Value = 700011)]
  LOBBY2REPORT_QUIT = 700011,
   [ProtoEnum(Name = @"LOG2ALL_ALLOC_LOG", Value = 700012)]
  LOG2ALL_ALLOC_LOG = 700012,
   [ProtoEnum(Name = @"LOG2ALL_BEGIN_LOG", Value = 700013)]
  LOG2ALL_BEGIN_LOG = 700013,
   [ProtoEnum(Name = @"LOG2ALL_WRITE_LOG", Value = 700014)]
  LOG2ALL_WRITE_LOG = 700014,
   [ProtoEnum(Name = @"LOG2ALL_END_LOG", Value = 700015)]
  LOG2ALL_END_LOG = 700015,
   /// <summary>
   /// As with the 2105xx buy members, these two share a tail and differ only in prefix, with the
   /// client member first and the lobby member one higher.
   /// </summary>
   [ProtoEnum(Name = @"CLIENT2LOBBY_GM_CMD", Value = 800000)]
  CLIENT2LOBBY_GM_CMD = 800000,
   [ProtoEnum(Name = @"LOBBY2CLIENT_GM_CMD", Value = 800001)]
  LOBBY2CLIENT_GM_CMD = 800001,
   /// <summary>
   /// 900000 to 900006 hold six LOBBY2CENTER members and one CENTER2LOBBY member at 900003, placed
   /// right after the turntable rank request at 900002. Other center members live at 210333 and
   /// 210334, 210366 to 210369, 210386 and 210387, and 310335 and 310336, so a 9xxxxx range test
   /// finds only some of them.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CENTER_SERVERINFO_NTF", Value = 900000)]
  LOBBY2CENTER_SERVERINFO_NTF = 900000,
   [ProtoEnum(Name = @"LOBBY2CENTER_PLAYERTURNTABLE_NTF", Value = 900001)]
  LOBBY2CENTER_PLAYERTURNTABLE_NTF = 900001,
   [ProtoEnum(Name = @"LOBBY2CENTER_GETTURNTABLERANK_REQ", Value = 900002)]
  LOBBY2CENTER_GETTURNTABLERANK_REQ = 900002,
   [ProtoEnum(Name = @"CENTER2LOBBY_GETTURNTABLERANK_RET", Value = 900003)]
  CENTER2LOBBY_GETTURNTABLERANK_RET = 900003,
   [ProtoEnum(Name = @"LOBBY2CENTER_SERVERWARCONF_NTF", Value = 900004)]
  LOBBY2CENTER_SERVERWARCONF_NTF = 900004,
   [ProtoEnum(Name = @"LOBBY2CENTER_SETTIME_NTF", Value = 900005)]
  LOBBY2CENTER_SETTIME_NTF = 900005,
   /// <summary>
   /// This is the last member, and its trailing comma is legal C#, so a new member can be appended
   /// below it. The new member needs its own ProtoEnum with matching Name and Value and a number
   /// not used anywhere above.
   /// </summary>
   [ProtoEnum(Name = @"LOBBY2CENTER_SERVERCONF_NTF", Value = 900006)]
  LOBBY2CENTER_SERVERCONF_NTF = 900006,
  }
}
