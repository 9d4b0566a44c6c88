/*
 * Defines the numeric result codes that lobby messages carry, each member tagged for protobuf-net
 * with its contract name and number. Zero is the success code and every other member has its own
 * nonzero number. Members whose names share a prefix mostly sit in adjacent numbers, with unused
 * numbers between the groups. The type holds no state or logic; code elsewhere puts a value into a
 * message field, and under protobuf encoding only the integer is sent, so both ends must agree on
 * every number.
 */
namespace Zenlavio.Protocol
{
	/// <summary>
	/// ProtoContract gives the enum its contract name for protobuf-net metadata. The global::
	/// prefix makes ProtoBuf resolve from the root namespace, so a type or namespace named ProtoBuf
	/// inside Zenlavio cannot shadow it.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"emLobby2ClientErr")]
    public enum emLobby2ClientErr
    {
            
		  /// <summary>
		  /// Zero is the C# default for any enum, so default(emLobby2ClientErr), a freshly
		  /// allocated array of it, or an unassigned field of this type all read as L2C_SUCCESS. A
		  /// caller that never assigns a code therefore reports success. Moving another member onto
		  /// 0 would change what those unset values mean.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SUCCESS", Value=0)]
		  L2C_SUCCESS = 0,
            
		  /// <summary>
		  /// Each member states its number twice, once in the attribute's Value and once as the
		  /// constant. In every member here the two match and the Name string repeats the
		  /// identifier. Editing only one of the pair leaves the contract and the C# value
		  /// disagreeing.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DB_LOST", Value=1)]
		  L2C_DB_LOST = 1,
            
		  /// <summary>
		  /// Codes 1 through 4 all carry the DB_ prefix and sit in one contiguous block; new codes
		  /// with that prefix have no free number left between 4 and the next member, which is 5.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DB_TIMEDOUT", Value=2)]
		  L2C_DB_TIMEDOUT = 2,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DB_EXECERR", Value=3)]
		  L2C_DB_EXECERR = 3,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DB_DATA", Value=4)]
		  L2C_DB_DATA = 4,
            
		  /// <summary>
		  /// Codes 5 through 9 form a run of NOT_ENOUGH names, with L2C_ITEM_NOT_FIND at 7 in the
		  /// middle. Since only the integer travels, a receiver tells them apart by number alone,
		  /// so reordering these lines is harmless but renumbering them is not.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GOLD_NOT_ENOUGH", Value=5)]
		  L2C_GOLD_NOT_ENOUGH = 5,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CASH_NOT_ENOUGH", Value=6)]
		  L2C_CASH_NOT_ENOUGH = 6,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_NOT_FIND", Value=7)]
		  L2C_ITEM_NOT_FIND = 7,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STAMINA_NOT_ENOUGH", Value=8)]
		  L2C_STAMINA_NOT_ENOUGH = 8,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_VIP_NOT_ENOUGH", Value=9)]
		  L2C_VIP_NOT_ENOUGH = 9,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_VERSION_NOT_MATCH", Value=10)]
		  L2C_VERSION_NOT_MATCH = 10,
            
		  /// <summary>
		  /// Codes 10 through 16 are contiguous. L2C_CDING is 16, and the next member is 18, so 17
		  /// is not assigned.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_AUTHERN_ERR", Value=11)]
		  L2C_AUTHERN_ERR = 11,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_LOBBYCREATECHAR_ERR", Value=12)]
		  L2C_LOBBYCREATECHAR_ERR = 12,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DBCREATECHAR_ERR", Value=13)]
		  L2C_DBCREATECHAR_ERR = 13,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PLAYERLOCK_ERR", Value=14)]
		  L2C_PLAYERLOCK_ERR = 14,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ROLE_LOGINING", Value=15)]
		  L2C_ROLE_LOGINING = 15,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CDING", Value=16)]
		  L2C_CDING = 16,
            
		  /// <summary>
		  /// Number 17 has no member. In C#, casting 17 to this enum still compiles and runs: the
		  /// result has no name, ToString() returns "17", and Enum.IsDefined reports false. Giving
		  /// 17 to a new member would put a name on any such value.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HIRE_LIMIT", Value=18)]
		  L2C_HIRE_LIMIT = 18,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BATTLE_ERROR", Value=19)]
		  L2C_BATTLE_ERROR = 19,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOT_MAIN_HERO", Value=20)]
		  L2C_NOT_MAIN_HERO = 20,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_STAR_MAX", Value=21)]
		  L2C_HERO_STAR_MAX = 21,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_EXIST", Value=22)]
		  L2C_HERO_EXIST = 22,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_LEVEL_MAX", Value=23)]
		  L2C_HERO_LEVEL_MAX = 23,
            
		  /// <summary>
		  /// Codes 20 through 28 share the HERO_ prefix and are numbered consecutively, so adding
		  /// another code with that prefix means choosing a number outside this run.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_NOT_EXIST", Value=24)]
		  L2C_HERO_NOT_EXIST = 24,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_IN_FORMATION", Value=25)]
		  L2C_HERO_IN_FORMATION = 25,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_FORCE_NOT_ENOUGH", Value=26)]
		  L2C_HERO_FORCE_NOT_ENOUGH = 26,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_DEIFICATION_MAX", Value=27)]
		  L2C_HERO_DEIFICATION_MAX = 27,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HERO_ALREADY_AWAKE", Value=28)]
		  L2C_HERO_ALREADY_AWAKE = 28,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_LEVEL_LIMIT", Value=29)]
		  L2C_LEVEL_LIMIT = 29,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DBLOADBAG_ERR", Value=30)]
		  L2C_DBLOADBAG_ERR = 30,
            
		  /// <summary>
		  /// L2C_BAG_NOT_LOAD, L2C_BAG_NOT_ENOUGH and the other bag codes occupy 30 through 33 next
		  /// to L2C_DBLOADBAG_ERR at 30, and the numbering runs on without a gap to 38.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BAG_NOT_LOAD", Value=31)]
		  L2C_BAG_NOT_LOAD = 31,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BAG_NOT_ENOUGH", Value=32)]
		  L2C_BAG_NOT_ENOUGH = 32,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_LOBBYCREATEBAG_ERR", Value=33)]
		  L2C_LOBBYCREATEBAG_ERR = 33,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NAME_REPEATED", Value=34)]
		  L2C_NAME_REPEATED = 34,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PHOTO_REPEATED", Value=35)]
		  L2C_PHOTO_REPEATED = 35,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SKILL_LV_MAX", Value=36)]
		  L2C_SKILL_LV_MAX = 36,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SKILL_NOT_ENOUGH", Value=37)]
		  L2C_SKILL_NOT_ENOUGH = 37,
            
		  /// <summary>
		  /// L2C_NAME_LEN_ERROR (38) and L2C_NAME_LENGTH (57) are separate members with different
		  /// numbers, so a check against one of them never matches the other.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NAME_LEN_ERROR", Value=38)]
		  L2C_NAME_LEN_ERROR = 38,
            
		  /// <summary>
		  /// Number 39 is skipped; L2C_ENTERCOUNT_MAX starts a new run at 40 that ends at 44,
		  /// followed by an unused stretch from 45 through 49.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ENTERCOUNT_MAX", Value=40)]
		  L2C_ENTERCOUNT_MAX = 40,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ENTERMAP_CD", Value=41)]
		  L2C_ENTERMAP_CD = 41,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STAR_NOT_ENOUGH", Value=42)]
		  L2C_STAR_NOT_ENOUGH = 42,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_LEVEL_NOT_ENOUGH", Value=43)]
		  L2C_LEVEL_NOT_ENOUGH = 43,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BUYMAPTIMES_LIMIT", Value=44)]
		  L2C_BUYMAPTIMES_LIMIT = 44,
            
		  /// <summary>
		  /// The QUEST_ codes take 50 through 52; 53 and 54 are unused before L2C_NOT_ONLINE at 55.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_QUEST_NOT_FINISH", Value=50)]
		  L2C_QUEST_NOT_FINISH = 50,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_QUEST_NOT_FIND", Value=51)]
		  L2C_QUEST_NOT_FIND = 51,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_QUEST_REWARD_GOT", Value=52)]
		  L2C_QUEST_REWARD_GOT = 52,
            
		  /// <summary>
		  /// L2C_NOT_ONLINE (55) is distinct from L2C_RAID_TEAM_NOT_ONLINE (189); comparing against
		  /// one does not cover the other.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOT_ONLINE", Value=55)]
		  L2C_NOT_ONLINE = 55,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_DIRTY_WORD", Value=56)]
		  L2C_DIRTY_WORD = 56,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NAME_LENGTH", Value=57)]
		  L2C_NAME_LENGTH = 57,
            
		  /// <summary>
		  /// Numbers 58 and 59 are unused. The run from 60 through 64 carries the ARENA_ codes
		  /// together with two other names.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_OPPONENT_FIGHTING", Value=60)]
		  L2C_OPPONENT_FIGHTING = 60,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ENERY_NOT_ENOUGH", Value=61)]
		  L2C_ENERY_NOT_ENOUGH = 61,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ARENA_CANTPKBOSS", Value=62)]
		  L2C_ARENA_CANTPKBOSS = 62,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ARENA_TIMES_LIMIT", Value=63)]
		  L2C_ARENA_TIMES_LIMIT = 63,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ARENA_RANK_NOT_ENOUGH", Value=64)]
		  L2C_ARENA_RANK_NOT_ENOUGH = 64,
            
		  /// <summary>
		  /// Codes 70 through 80 form one unbroken run of FRIEND and BLACK_LIST names. The numbers
		  /// 65 through 69 before it are unused.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_FRIEND_MYSELF", Value=70)]
		  L2C_FRIEND_MYSELF = 70,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ALREADY_FRIEND", Value=71)]
		  L2C_ALREADY_FRIEND = 71,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_FRIEND_NUM_MAX", Value=72)]
		  L2C_FRIEND_NUM_MAX = 72,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BLACK_LIST", Value=73)]
		  L2C_BLACK_LIST = 73,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BLACK_LIST_MAX", Value=74)]
		  L2C_BLACK_LIST_MAX = 74,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_FRIEND_NOT_EXISTS", Value=75)]
		  L2C_FRIEND_NOT_EXISTS = 75,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_FRIEND_IS_NOT_APPLY", Value=76)]
		  L2C_FRIEND_IS_NOT_APPLY = 76,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_FRIEND_PARA_UNVALID", Value=77)]
		  L2C_FRIEND_PARA_UNVALID = 77,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BLACK_USER_IS_NOT_FRIEND", Value=78)]
		  L2C_BLACK_USER_IS_NOT_FRIEND = 78,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ALREADY_ENERGY_LIMIT", Value=79)]
		  L2C_ALREADY_ENERGY_LIMIT = 79,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NO_FRIEND", Value=80)]
		  L2C_NO_FRIEND = 80,
            
		  /// <summary>
		  /// 81 through 83 are assigned, then 84 through 90 are unused before L2C_GOODS_NOT at 91.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STRENG_MAX", Value=81)]
		  L2C_STRENG_MAX = 81,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REFINE_MAX", Value=82)]
		  L2C_REFINE_MAX = 82,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_EQUIP_NOT_FOUND", Value=83)]
		  L2C_EQUIP_NOT_FOUND = 83,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GOODS_NOT", Value=91)]
		  L2C_GOODS_NOT = 91,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_LIMIT_ERROR", Value=92)]
		  L2C_LIMIT_ERROR = 92,
            
		  /// <summary>
		  /// After 92 the numbers 93 through 99 are skipped. L2C_ITEM_NOT_ENOUGH is 100, a
		  /// different code from L2C_ITEM_NOT_FIND at 7.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_NOT_ENOUGH", Value=100)]
		  L2C_ITEM_NOT_ENOUGH = 100,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_USE_RESTRICT", Value=101)]
		  L2C_ITEM_USE_RESTRICT = 101,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_EFFECT_NOT_ENOUGH", Value=102)]
		  L2C_EFFECT_NOT_ENOUGH = 102,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GENDER_ERROR", Value=103)]
		  L2C_GENDER_ERROR = 103,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_CANNOT_USE", Value=104)]
		  L2C_ITEM_CANNOT_USE = 104,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CRUSADE_MAX_NOT_ENOUGH", Value=107)]
		  L2C_CRUSADE_MAX_NOT_ENOUGH = 107,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CRUSADE_ALL_PASSED", Value=108)]
		  L2C_CRUSADE_ALL_PASSED = 108,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CRUSADE_ERROR", Value=109)]
		  L2C_CRUSADE_ERROR = 109,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PLAYER_LEVEL_NOT_ENOUGH", Value=110)]
		  L2C_PLAYER_LEVEL_NOT_ENOUGH = 110,
            
		  /// <summary>
		  /// L2C_REWARD_ALREADY_GOT (111) stands apart from the other reward-got codes, such as 52,
		  /// 122 and 179. Each is a separate number, so a test for one of them never matches the
		  /// others.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REWARD_ALREADY_GOT", Value=111)]
		  L2C_REWARD_ALREADY_GOT = 111,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_EXPEDITION_CHAPTER_ERROR", Value=112)]
		  L2C_EXPEDITION_CHAPTER_ERROR = 112,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_EXPEDITION_SWEEP_CDING", Value=113)]
		  L2C_EXPEDITION_SWEEP_CDING = 113,
            
		  /// <summary>
		  /// The PASSWORD_ codes take 114 through 117 and the run continues without a gap into 118
		  /// and 119.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PASSWORD_TIMEOUT", Value=114)]
		  L2C_PASSWORD_TIMEOUT = 114,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PASSWORD_LIMIT", Value=115)]
		  L2C_PASSWORD_LIMIT = 115,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PASSWORD_USED", Value=116)]
		  L2C_PASSWORD_USED = 116,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PASSWORD_ERROR", Value=117)]
		  L2C_PASSWORD_ERROR = 117,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CHANNEL_ERROR", Value=118)]
		  L2C_CHANNEL_ERROR = 118,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GIFTCODE_GOT_LIMIT", Value=119)]
		  L2C_GIFTCODE_GOT_LIMIT = 119,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_NOT_EXIST", Value=120)]
		  L2C_ACTIVITY_NOT_EXIST = 120,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_NOT_INTIME", Value=121)]
		  L2C_ACTIVITY_NOT_INTIME = 121,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_REWARD_GOT", Value=122)]
		  L2C_ACTIVITY_REWARD_GOT = 122,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_VALUE_NOT_ENOUGH", Value=123)]
		  L2C_ACTIVITY_VALUE_NOT_ENOUGH = 123,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_CODE_NOT_EXIST", Value=124)]
		  L2C_ACTIVITY_CODE_NOT_EXIST = 124,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_REBATE_BUYED", Value=125)]
		  L2C_ACTIVITY_REBATE_BUYED = 125,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_RECOMMID_ERROR", Value=126)]
		  L2C_ACTIVITY_RECOMMID_ERROR = 126,
            
		  /// <summary>
		  /// Protobuf writes an enum field as a varint with seven value bits per byte. 127 is the
		  /// largest value that fits in one byte, 0x7F, so every member up to this one costs one
		  /// byte when it is present on the wire.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_RECOMMID_NOTSELF", Value=127)]
		  L2C_ACTIVITY_RECOMMID_NOTSELF = 127,
            
		  /// <summary>
		  /// 128 is the first member that needs two varint bytes: the low seven bits 0 with the
		  /// continuation bit give 0x80, then 128 &gt;&gt; 7 = 1 gives 0x01. Every value from here
		  /// up to 16383 takes two bytes.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_DEVICE_SAME", Value=128)]
		  L2C_ACTIVITY_DEVICE_SAME = 128,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACTIVITY_CODE_GOT", Value=129)]
		  L2C_ACTIVITY_CODE_GOT = 129,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CHAPTER_STAR_NOT_ENOUGH", Value=130)]
		  L2C_CHAPTER_STAR_NOT_ENOUGH = 130,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CHAPTER_BOX_GOT", Value=131)]
		  L2C_CHAPTER_BOX_GOT = 131,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SEVENDAY_NOT_COMPELETE", Value=132)]
		  L2C_SEVENDAY_NOT_COMPELETE = 132,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SEVENDAY_NOT_TIME", Value=133)]
		  L2C_SEVENDAY_NOT_TIME = 133,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SEVENDAY_NOT_REMAIN", Value=134)]
		  L2C_SEVENDAY_NOT_REMAIN = 134,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SEVENDAY_USER_ALREADY", Value=135)]
		  L2C_SEVENDAY_USER_ALREADY = 135,
            
		  /// <summary>
		  /// The REBELARMY_ codes take 136 through 139. After 140, the numbers 141 through 149 are
		  /// unused.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REBELARMY_BOSS_NOT_ALIVE", Value=136)]
		  L2C_REBELARMY_BOSS_NOT_ALIVE = 136,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REBELARMY_BOSS_ATTACKING", Value=137)]
		  L2C_REBELARMY_BOSS_ATTACKING = 137,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REBELARMY_BOSS_NO_SHARE", Value=138)]
		  L2C_REBELARMY_BOSS_NO_SHARE = 138,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_REBELARMY_FREE_NOT_ENOUGH", Value=139)]
		  L2C_REBELARMY_FREE_NOT_ENOUGH = 139,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_TARGET_USER_NOT_EXISTS", Value=140)]
		  L2C_TARGET_USER_NOT_EXISTS = 140,
            
		  /// <summary>
		  /// L2C_RANK_OUT at 150 stands alone: 151 through 154 are unused before the ACHIEVE_ codes
		  /// start at 155.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RANK_OUT", Value=150)]
		  L2C_RANK_OUT = 150,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACHIEVE_NOT_COMPLETE", Value=155)]
		  L2C_ACHIEVE_NOT_COMPLETE = 155,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACHIEVE_NOT_SELF", Value=156)]
		  L2C_ACHIEVE_NOT_SELF = 156,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ACHIEVE_GOT", Value=157)]
		  L2C_ACHIEVE_GOT = 157,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CHAT_LOCK", Value=160)]
		  L2C_CHAT_LOCK = 160,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CHAT_TIMEING", Value=161)]
		  L2C_CHAT_TIMEING = 161,
            
		  /// <summary>
		  /// Codes 165 through 185 share the GUILD_ prefix, with GUILD_MAP_ names at both ends of
		  /// the run. More GUILD_ codes appear later at 230 and 250.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_LEVEL_NOT_ENOUGH", Value=165)]
		  L2C_GUILD_LEVEL_NOT_ENOUGH = 165,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_ATTACK_LIMIT", Value=166)]
		  L2C_GUILD_MAP_ATTACK_LIMIT = 166,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_REWARD_JOINNEW", Value=167)]
		  L2C_GUILD_MAP_REWARD_JOINNEW = 167,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_REWARD_OTHER", Value=168)]
		  L2C_GUILD_MAP_REWARD_OTHER = 168,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_ATTACK_TIMEOUT", Value=169)]
		  L2C_GUILD_MAP_ATTACK_TIMEOUT = 169,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_NOT_EXIST", Value=170)]
		  L2C_GUILD_NOT_EXIST = 170,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_JOB_NOT_ENOUGH", Value=171)]
		  L2C_GUILD_JOB_NOT_ENOUGH = 171,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_ALREADY_EXIST", Value=172)]
		  L2C_GUILD_ALREADY_EXIST = 172,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MEMBER_FULL", Value=173)]
		  L2C_GUILD_MEMBER_FULL = 173,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_CANT_QUIT", Value=174)]
		  L2C_GUILD_CANT_QUIT = 174,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MEMBER_NOT_EXIST", Value=175)]
		  L2C_GUILD_MEMBER_NOT_EXIST = 175,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_DEPUTY_FULL", Value=176)]
		  L2C_GUILD_DEPUTY_FULL = 176,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_APPLY_FULL", Value=177)]
		  L2C_GUILD_APPLY_FULL = 177,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_RITUAL_DONE", Value=178)]
		  L2C_GUILD_RITUAL_DONE = 178,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_REWARD_GOT", Value=179)]
		  L2C_GUILD_REWARD_GOT = 179,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_REWARD_NOT_ENOUGH", Value=180)]
		  L2C_GUILD_REWARD_NOT_ENOUGH = 180,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_SELECT_ERROR", Value=181)]
		  L2C_GUILD_MAP_SELECT_ERROR = 181,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_SELECT_DONE", Value=182)]
		  L2C_GUILD_MAP_SELECT_DONE = 182,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_PASSED", Value=183)]
		  L2C_GUILD_MAP_PASSED = 183,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_ERROR", Value=184)]
		  L2C_GUILD_MAP_ERROR = 184,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_MAP_ATTACKING", Value=185)]
		  L2C_GUILD_MAP_ATTACKING = 185,
            
		  /// <summary>
		  /// The RAID_TEAM_ codes run from 186 through 199. One more, L2C_RAID_TEAM_FULL, sits
		  /// apart at 300, so a range test over 186..199 would miss it.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_ALREADY_APPLY", Value=186)]
		  L2C_RAID_TEAM_ALREADY_APPLY = 186,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_IN_REQUEST", Value=187)]
		  L2C_RAID_TEAM_IN_REQUEST = 187,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_ALREADY_JOIN", Value=188)]
		  L2C_RAID_TEAM_ALREADY_JOIN = 188,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_NOT_ONLINE", Value=189)]
		  L2C_RAID_TEAM_NOT_ONLINE = 189,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_LV_NOT_ENOUGH", Value=190)]
		  L2C_RAID_TEAM_LV_NOT_ENOUGH = 190,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_OPEN_TIME", Value=191)]
		  L2C_RAID_TEAM_OPEN_TIME = 191,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_ALREADY_CREATE", Value=192)]
		  L2C_RAID_TEAM_ALREADY_CREATE = 192,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_ALREADY_TEAM", Value=193)]
		  L2C_RAID_TEAM_ALREADY_TEAM = 193,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_NOT_CREATE", Value=194)]
		  L2C_RAID_TEAM_NOT_CREATE = 194,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_NOT_TEAM", Value=195)]
		  L2C_RAID_TEAM_NOT_TEAM = 195,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_NOT_LEADER", Value=196)]
		  L2C_RAID_TEAM_NOT_LEADER = 196,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_KICKED_NOT_TEAM", Value=197)]
		  L2C_RAID_TEAM_KICKED_NOT_TEAM = 197,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_NOT_ENOUGH_NUMBER", Value=198)]
		  L2C_RAID_TEAM_NOT_ENOUGH_NUMBER = 198,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_APPLY_UNVALID", Value=199)]
		  L2C_RAID_TEAM_APPLY_UNVALID = 199,
            
		  /// <summary>
		  /// Codes 200 through 204 are contiguous; 205 through 209 are unused before the ROB_ codes
		  /// at 210.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_MONTHCARD_END", Value=200)]
		  L2C_MONTHCARD_END = 200,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_MONTHCARD_ALREADY", Value=201)]
		  L2C_MONTHCARD_ALREADY = 201,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ONLINETIME_NOT_ARRIVE", Value=202)]
		  L2C_ONLINETIME_NOT_ARRIVE = 202,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ONLINEPRIZE_ALREADY", Value=203)]
		  L2C_ONLINEPRIZE_ALREADY = 203,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GETREWARD_NOT_ENOUGH", Value=204)]
		  L2C_GETREWARD_NOT_ENOUGH = 204,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ROB_BOX_ERR", Value=210)]
		  L2C_ROB_BOX_ERR = 210,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ROB_AVOID_TIME", Value=211)]
		  L2C_ROB_AVOID_TIME = 211,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ROB_DST_AVOID_TIME", Value=212)]
		  L2C_ROB_DST_AVOID_TIME = 212,
            
		  /// <summary>
		  /// NOTICE_ codes take 220 through 224, with 213 through 219 unused before them and 225
		  /// through 229 after.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOTICE_TIMEOUT", Value=220)]
		  L2C_NOTICE_TIMEOUT = 220,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOTICE_NO_ITEM", Value=221)]
		  L2C_NOTICE_NO_ITEM = 221,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOTICE_ITEM_OVER", Value=222)]
		  L2C_NOTICE_ITEM_OVER = 222,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOTICE_ITEM_GOT", Value=223)]
		  L2C_NOTICE_ITEM_GOT = 223,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_NOTICE_ITEM_LIMIT", Value=224)]
		  L2C_NOTICE_ITEM_LIMIT = 224,
            
		  /// <summary>
		  /// The GUILD_TERRITORY_ codes fill 230 through 236. Numbers 237 through 239 stay free
		  /// before the ITEM_ limits at 240.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_PATROLED", Value=230)]
		  L2C_GUILD_TERRITORY_PATROLED = 230,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_HERO_PATROLING", Value=231)]
		  L2C_GUILD_TERRITORY_HERO_PATROLING = 231,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_NOT_EXIST", Value=232)]
		  L2C_GUILD_TERRITORY_NOT_EXIST = 232,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_NOT_FINISHED", Value=233)]
		  L2C_GUILD_TERRITORY_NOT_FINISHED = 233,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_NOT_RIOTING", Value=234)]
		  L2C_GUILD_TERRITORY_NOT_RIOTING = 234,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_SUPPRESS_LIMIT", Value=235)]
		  L2C_GUILD_TERRITORY_SUPPRESS_LIMIT = 235,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TERRITORY_FINISHED", Value=236)]
		  L2C_GUILD_TERRITORY_FINISHED = 236,
            
		  /// <summary>
		  /// 240 through 242 carry ITEM_ limit codes. They are separate from L2C_ITEM_USE_RESTRICT
		  /// at 101 and L2C_ITEM_CANNOT_USE at 104.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_GLOBAL_LIMIT", Value=240)]
		  L2C_ITEM_GLOBAL_LIMIT = 240,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_PLAYER_LIMIT", Value=241)]
		  L2C_ITEM_PLAYER_LIMIT = 241,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_ITEM_USED_LIMIT", Value=242)]
		  L2C_ITEM_USED_LIMIT = 242,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TECHNOLOGY_LEVEL_NOT_ENOUGH", Value=250)]
		  L2C_GUILD_TECHNOLOGY_LEVEL_NOT_ENOUGH = 250,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_TECHNOLOGY_EXP_NOT_ENOUGH", Value=251)]
		  L2C_GUILD_TECHNOLOGY_EXP_NOT_ENOUGH = 251,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_SKILL_UNLOCKED", Value=252)]
		  L2C_GUILD_SKILL_UNLOCKED = 252,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_SKILL_LOCKED", Value=253)]
		  L2C_GUILD_SKILL_LOCKED = 253,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_NOT_OPENING", Value=254)]
		  L2C_GUILD_WAR_NOT_OPENING = 254,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_ENEMY_SELECTED", Value=255)]
		  L2C_GUILD_WAR_ENEMY_SELECTED = 255,
            
		  /// <summary>
		  /// 256 is the first value above the byte range. The enum's underlying type is int by
		  /// default, so it fits; declaring the enum as ": byte" would turn this and every later
		  /// constant into a compile error.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_ENEMY_CANT_SELECT", Value=256)]
		  L2C_GUILD_WAR_ENEMY_CANT_SELECT = 256,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_ENEMY_NOT_SELECT", Value=257)]
		  L2C_GUILD_WAR_ENEMY_NOT_SELECT = 257,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_OPPONENT_ERROR", Value=258)]
		  L2C_GUILD_WAR_OPPONENT_ERROR = 258,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_ATTACK_TIMEOUT", Value=259)]
		  L2C_GUILD_WAR_ATTACK_TIMEOUT = 259,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_JOIN_ERROR", Value=260)]
		  L2C_GUILD_WAR_JOIN_ERROR = 260,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_GUILD_WAR_ATTACK_LIMIT", Value=261)]
		  L2C_GUILD_WAR_ATTACK_LIMIT = 261,
            
		  /// <summary>
		  /// After 261, the numbers 262 through 269 are skipped; 270 through 272 follow, then
		  /// nothing until 300.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_MAIL_ITEM_NOTGOT", Value=270)]
		  L2C_MAIL_ITEM_NOTGOT = 270,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_TOMB_EVENT_NOT_DONE", Value=271)]
		  L2C_TOMB_EVENT_NOT_DONE = 271,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_TOMB_MOVE_LIMIT", Value=272)]
		  L2C_TOMB_MOVE_LIMIT = 272,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_RAID_TEAM_FULL", Value=300)]
		  L2C_RAID_TEAM_FULL = 300,
            
		  /// <summary>
		  /// L2C_BATTLE_NOT_SKIP (301) is a separate number from L2C_BATTLE_ERROR (19). Numbers 302
		  /// through 319 are unused.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_BATTLE_NOT_SKIP", Value=301)]
		  L2C_BATTLE_NOT_SKIP = 301,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_HANDBOOK_MAX_LV", Value=320)]
		  L2C_HANDBOOK_MAX_LV = 320,
            
		  /// <summary>
		  /// The SWAR_ codes run 330 through 338. Numbers 321 through 329 before them are unused,
		  /// and 339 is unused after them.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_TIME_ERROR", Value=330)]
		  L2C_SWAR_TIME_ERROR = 330,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_REG_DONE", Value=331)]
		  L2C_SWAR_REG_DONE = 331,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_NOT_REG", Value=332)]
		  L2C_SWAR_NOT_REG = 332,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_FIGHTING", Value=333)]
		  L2C_SWAR_FIGHTING = 333,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_NO_ENEMY", Value=334)]
		  L2C_SWAR_NO_ENEMY = 334,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_ENEMY_WINED", Value=335)]
		  L2C_SWAR_ENEMY_WINED = 335,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_REFRESH_LIMIT", Value=336)]
		  L2C_SWAR_REFRESH_LIMIT = 336,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_ATTACK_LIMIT", Value=337)]
		  L2C_SWAR_ATTACK_LIMIT = 337,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SWAR_ENEMY_ERROR", Value=338)]
		  L2C_SWAR_ENEMY_ERROR = 338,
            
		  /// <summary>
		  /// Codes 340 through 349 share the STEAM_ prefix, and the SECRETHOLE_ codes continue
		  /// straight on from 350. No number between them is free.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_IN_TEAM", Value=340)]
		  L2C_STEAM_IN_TEAM = 340,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_WAITING_EMPTY", Value=341)]
		  L2C_STEAM_WAITING_EMPTY = 341,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_FULL", Value=342)]
		  L2C_STEAM_FULL = 342,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_NOT_EXIST", Value=343)]
		  L2C_STEAM_NOT_EXIST = 343,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_NOT_LEADER", Value=344)]
		  L2C_STEAM_NOT_LEADER = 344,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_NOT_ALLREADY", Value=345)]
		  L2C_STEAM_NOT_ALLREADY = 345,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_NOT_FULL", Value=346)]
		  L2C_STEAM_NOT_FULL = 346,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_WAITING", Value=347)]
		  L2C_STEAM_WAITING = 347,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_NOT_INTIME", Value=348)]
		  L2C_STEAM_NOT_INTIME = 348,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_STEAM_INVITE_CD", Value=349)]
		  L2C_STEAM_INVITE_CD = 349,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_SELECTED", Value=350)]
		  L2C_SECRETHOLE_SELECTED = 350,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_NOT_SELECT", Value=351)]
		  L2C_SECRETHOLE_NOT_SELECT = 351,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_CANT_SELECT", Value=352)]
		  L2C_SECRETHOLE_CANT_SELECT = 352,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_PASSED", Value=353)]
		  L2C_SECRETHOLE_PASSED = 353,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_ATTACK_ERROR", Value=354)]
		  L2C_SECRETHOLE_ATTACK_ERROR = 354,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_OPENBOX_ERROR", Value=355)]
		  L2C_SECRETHOLE_OPENBOX_ERROR = 355,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_OPENBOX_LIMIT", Value=356)]
		  L2C_SECRETHOLE_OPENBOX_LIMIT = 356,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_ATTACK_LIMIT", Value=357)]
		  L2C_SECRETHOLE_ATTACK_LIMIT = 357,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_STARS_NOT_ENOUGH", Value=358)]
		  L2C_SECRETHOLE_STARS_NOT_ENOUGH = 358,
            
		  /// <summary>
		  /// 359 is the highest number in the contiguous feature ranges; everything from 360
		  /// through 1019 is unused, which leaves room for new groups without touching the codes
		  /// above 1019.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SECRETHOLE_GOODS_NULL", Value=359)]
		  L2C_SECRETHOLE_GOODS_NULL = 359,
            
		  /// <summary>
		  /// The four general codes jump to 1020 through 1023. 1020 encodes as two varint bytes:
		  /// 1020 − 7×128 = 124 gives 0xFC with the continuation bit, then 7 gives 0x07.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_SYS_ERROR", Value=1020)]
		  L2C_SYS_ERROR = 1020,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_CSV_ERROR", Value=1021)]
		  L2C_CSV_ERROR = 1021,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_PARA_INVALID", Value=1022)]
		  L2C_PARA_INVALID = 1022,
            
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_INVALID_CMD", Value=1023)]
		  L2C_INVALID_CMD = 1023,
            
		  /// <summary>
		  /// 1024 is the highest value and the last member, written with no trailing comma, so
		  /// adding a member after it needs a comma here first. As a varint it is 0x80 0x08,
		  /// because 1024 is 8×128 with zero low bits.
		  /// </summary>
		  [global::ProtoBuf.ProtoEnum(Name=@"L2C_MAX_ERROR", Value=1024)]
		  L2C_MAX_ERROR = 1024
    }
}
