/*
 * Declares the protocol enums for protobuf-net, tagging each member with ProtoEnum to give its
 * schema name and number. For every member here the attribute's Value equals the member's C#
 * value, so the serialized number and the enum integer agree; a new member needs both kept in
 * step. The repeated namespace blocks all declare into the one Zenlavio.Protocol namespace.
 * Several enums end in a Max member one past their highest real value, and several start above 0,
 * which leaves default(T) unnamed.
 */
using ProtoBuf;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// The values 0 to 4 are implicit and match the attributes. Invalid takes 0, so a default value
	/// reads as Invalid, and Max at 4 equals the number of members before it.
	/// </summary>
	[ProtoContract(Name = "ChangeFormationType")]
	public enum ChangeFormationType
	{
		[ProtoEnum(Name = "ChangeFormationType_Invalid", Value = 0)]
		ChangeFormationType_Invalid,
		[ProtoEnum(Name = "ChangeFormationType_Copy", Value = 1)]
		ChangeFormationType_Copy,
		[ProtoEnum(Name = "ChangeFormationType_Arena", Value = 2)]
		ChangeFormationType_Arena,
		[ProtoEnum(Name = "ChangeFormationType_Expedition", Value = 3)]
		ChangeFormationType_Expedition,
		[ProtoEnum(Name = "ChangeFormationType_Max", Value = 4)]
		ChangeFormationType_Max
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// ChatType starts at 1, so a zero default matches no member. The values 2 to 7 follow
	/// implicitly.
	/// </summary>
	[ProtoContract(Name = "ChatType")]
	public enum ChatType
	{
		/// <summary>
		/// Both the C# initializer and the attribute pin this member to 1. Dropping the initializer
		/// would make the C# value 0 and put every chat member one below its attribute Value.
		/// </summary>
		[ProtoEnum(Name = "CHAT_TYPE_PRIVATE", Value = 1)]
		CHAT_TYPE_PRIVATE = 1,
		[ProtoEnum(Name = "CHAT_TYPE_SYSTEM", Value = 2)]
		CHAT_TYPE_SYSTEM,
		[ProtoEnum(Name = "CHAT_TYPE_PLAYERROOM", Value = 3)]
		CHAT_TYPE_PLAYERROOM,
		[ProtoEnum(Name = "CHAT_TYPE_COMMONCHAT", Value = 4)]
		CHAT_TYPE_COMMONCHAT,
		[ProtoEnum(Name = "CHAT_TYPE_FAMILY", Value = 5)]
		CHAT_TYPE_FAMILY,
		[ProtoEnum(Name = "CHAT_TYPE_MARRY", Value = 6)]
		CHAT_TYPE_MARRY,
		[ProtoEnum(Name = "CHAT_TYPE_BIGHORN", Value = 7)]
		CHAT_TYPE_BIGHORN
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Shop numbers run from 1 to 7. Only the first member is explicit, and the rest count on from
	/// it.
	/// </summary>
	[ProtoContract(Name = "ClientShopType")]
	public enum ClientShopType
	{
		[ProtoEnum(Name = "SHOP_TYPE_Lower", Value = 1)]
		SHOP_TYPE_Lower = 1,
		[ProtoEnum(Name = "SHOP_TYPE_Middle", Value = 2)]
		SHOP_TYPE_Middle,
		[ProtoEnum(Name = "SHOP_TYPE_High", Value = 3)]
		SHOP_TYPE_High,
		[ProtoEnum(Name = "SHOP_TYPE_Sports", Value = 4)]
		SHOP_TYPE_Sports,
		[ProtoEnum(Name = "SHOP_TYPE_Guild", Value = 5)]
		SHOP_TYPE_Guild,
		[ProtoEnum(Name = "SHOP_TYPE_Crusade", Value = 6)]
		SHOP_TYPE_Crusade,
		[ProtoEnum(Name = "SHOP_TYPE_Star", Value = 7)]
		SHOP_TYPE_Star
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Coin numbers start at 101 and run without a gap to Max at 145. So 145 minus 101 gives 44,
	/// the number of coin members before Max.
	/// </summary>
	[ProtoContract(Name = "CoinType")]
	public enum CoinType
	{
		/// <summary>
		/// The C# = 101 and the attribute Value 101 must change together; without the initializer,
		/// every coin would sit 101 below its attribute Value.
		/// </summary>
		[ProtoEnum(Name = "CoinType_Exp", Value = 101)]
		CoinType_Exp = 101,
		[ProtoEnum(Name = "CoinType_TiLi", Value = 102)]
		CoinType_TiLi,
		[ProtoEnum(Name = "CoinType_Copper", Value = 103)]
		CoinType_Copper,
		[ProtoEnum(Name = "CoinType_Diamonds", Value = 104)]
		CoinType_Diamonds,
		[ProtoEnum(Name = "CoinType_Conquer", Value = 105)]
		CoinType_Conquer,
		[ProtoEnum(Name = "CoinType_Sports", Value = 106)]
		CoinType_Sports,
		[ProtoEnum(Name = "CoinType_Guild", Value = 107)]
		CoinType_Guild,
		[ProtoEnum(Name = "CoinType_Level", Value = 108)]
		CoinType_Level,
		[ProtoEnum(Name = "CoinType_VipExp", Value = 109)]
		CoinType_VipExp,
		[ProtoEnum(Name = "CoinType_VipLevel", Value = 110)]
		CoinType_VipLevel,
		[ProtoEnum(Name = "CoinType_TiLiMax", Value = 111)]
		CoinType_TiLiMax,
		[ProtoEnum(Name = "CoinType_AvatarId", Value = 112)]
		CoinType_AvatarId,
		[ProtoEnum(Name = "CoinType_SkillPoint", Value = 113)]
		CoinType_SkillPoint,
		[ProtoEnum(Name = "CoinType_Item", Value = 114)]
		CoinType_Item,
		[ProtoEnum(Name = "CoinType_Energy", Value = 115)]
		CoinType_Energy,
		[ProtoEnum(Name = "CoinType_SkillPointMAX", Value = 116)]
		CoinType_SkillPointMAX,
		[ProtoEnum(Name = "CoinType_PlayerGender", Value = 117)]
		CoinType_PlayerGender,
		[ProtoEnum(Name = "CoinType_JingliMax", Value = 118)]
		CoinType_JingliMax,
		[ProtoEnum(Name = "CoinType_HeroExp", Value = 119)]
		CoinType_HeroExp,
		[ProtoEnum(Name = "CoinType_HeroSoul", Value = 120)]
		CoinType_HeroSoul,
		[ProtoEnum(Name = "CoinType_Recharge", Value = 121)]
		CoinType_Recharge,
		[ProtoEnum(Name = "CoinType_BattleValue", Value = 122)]
		CoinType_BattleValue,
		[ProtoEnum(Name = "CoinType_Exploits", Value = 123)]
		CoinType_Exploits,
		[ProtoEnum(Name = "CoinType_RebelArmyFree", Value = 124)]
		CoinType_RebelArmyFree,
		[ProtoEnum(Name = "CoinType_RebelArmyMax", Value = 125)]
		CoinType_RebelArmyMax,
		[ProtoEnum(Name = "CoinType_DailyDiamondsConsume", Value = 126)]
		CoinType_DailyDiamondsConsume,
		[ProtoEnum(Name = "CoinType_GuildDevote", Value = 127)]
		CoinType_GuildDevote,
		[ProtoEnum(Name = "CoinType_GuildDailyDevote", Value = 128)]
		CoinType_GuildDailyDevote,
		[ProtoEnum(Name = "CoinType_GuildTotalDevote", Value = 129)]
		CoinType_GuildTotalDevote,
		[ProtoEnum(Name = "CoinType_DailyRecharge", Value = 130)]
		CoinType_DailyRecharge,
		[ProtoEnum(Name = "CoinType_RaidTeamCount", Value = 131)]
		CoinType_RaidTeamCount,
		[ProtoEnum(Name = "CoinType_TaskScore", Value = 132)]
		CoinType_TaskScore,
		[ProtoEnum(Name = "CoinType_GuildExp", Value = 133)]
		CoinType_GuildExp,
		[ProtoEnum(Name = "CoinType_GuildTechnologyExp", Value = 134)]
		CoinType_GuildTechnologyExp,
		[ProtoEnum(Name = "CoinType_Crystal", Value = 135)]
		CoinType_Crystal,
		[ProtoEnum(Name = "CoinType_ServerWarHonor", Value = 136)]
		CoinType_ServerWarHonor,
		[ProtoEnum(Name = "CoinType_ServerWarScore", Value = 137)]
		CoinType_ServerWarScore,
		[ProtoEnum(Name = "CoinType_Charge", Value = 138)]
		CoinType_Charge,
		[ProtoEnum(Name = "CoinType_TeamScore", Value = 139)]
		CoinType_TeamScore,
		[ProtoEnum(Name = "CoinType_TeamHonor", Value = 140)]
		CoinType_TeamHonor,
		[ProtoEnum(Name = "CoinType_Courage", Value = 141)]
		CoinType_Courage,
		[ProtoEnum(Name = "CoinType_TombMovePoint", Value = 142)]
		CoinType_TombMovePoint,
		[ProtoEnum(Name = "CoinType_TombItemPoint", Value = 143)]
		CoinType_TombItemPoint,
		[ProtoEnum(Name = "CoinType_Souljade", Value = 144)]
		CoinType_Souljade,
		/// <summary>
		/// Max is one past Souljade (144). A new coin placed before Max pushes Max to 146 in C#, so
		/// Max's attribute Value must be raised to match.
		/// </summary>
		[ProtoEnum(Name = "CoinType_Max", Value = 145)]
		CoinType_Max
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// The values 0 to 13 run implicitly, and 14 to 30 have no member.
	/// </summary>
	[ProtoContract(Name = "EActTargetTimesType")]
	public enum EActTargetTimesType
	{
		[ProtoEnum(Name = "EActTargetTimesType_None", Value = 0)]
		EActTargetTimesType_None,
		[ProtoEnum(Name = "EActTargetTimesType_EquipDiamondsHire", Value = 1)]
		EActTargetTimesType_EquipDiamondsHire,
		[ProtoEnum(Name = "EActTargetTimesType_HeroDiamondsHire", Value = 2)]
		EActTargetTimesType_HeroDiamondsHire,
		[ProtoEnum(Name = "EActTargetTimesType_ArenaAttacked", Value = 3)]
		EActTargetTimesType_ArenaAttacked,
		[ProtoEnum(Name = "EActTargetTimesType_ArenaWin", Value = 4)]
		EActTargetTimesType_ArenaWin,
		[ProtoEnum(Name = "EActTargetTimesType_ArenaContinueWin", Value = 5)]
		EActTargetTimesType_ArenaContinueWin,
		[ProtoEnum(Name = "EActTargetTimesType_RebelArmyAttacked", Value = 6)]
		EActTargetTimesType_RebelArmyAttacked,
		[ProtoEnum(Name = "EActTargetTimesType_RobTreasureAttacked", Value = 7)]
		EActTargetTimesType_RobTreasureAttacked,
		[ProtoEnum(Name = "EActTargetTimesType_CrusadeAttacked", Value = 8)]
		EActTargetTimesType_CrusadeAttacked,
		[ProtoEnum(Name = "EActTargetTimesType_NormalMapWin", Value = 9)]
		EActTargetTimesType_NormalMapWin,
		[ProtoEnum(Name = "EActTargetTimesType_CopyReset", Value = 10)]
		EActTargetTimesType_CopyReset,
		[ProtoEnum(Name = "EActTargetTimesType_TreasureCombine", Value = 11)]
		EActTargetTimesType_TreasureCombine,
		[ProtoEnum(Name = "EActTargetTimesType_ServerWarScoreAttack", Value = 12)]
		EActTargetTimesType_ServerWarScoreAttack,
		[ProtoEnum(Name = "EActTargetTimesType_UpWings", Value = 13)]
		EActTargetTimesType_UpWings,
		/// <summary>
		/// ChargeShopBuyItem jumps to 31. So Max at 32 is one past the highest value, not the
		/// member count, which is 15.
		/// </summary>
		[ProtoEnum(Name = "EActTargetTimesType_ChargeShopBuyItem", Value = 31)]
		EActTargetTimesType_ChargeShopBuyItem = 31,
		[ProtoEnum(Name = "EActTargetTimesType_Max", Value = 32)]
		EActTargetTimesType_Max
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Announcement kinds run from 1 to 4, and 0 has no member.
	/// </summary>
	[ProtoContract(Name = "EAnnouncementType")]
	public enum EAnnouncementType
	{
		[ProtoEnum(Name = "Custom", Value = 1)]
		Custom = 1,
		[ProtoEnum(Name = "OpenBox", Value = 2)]
		OpenBox,
		[ProtoEnum(Name = "StrengthenHero", Value = 3)]
		StrengthenHero,
		[ProtoEnum(Name = "StrengthenEquip", Value = 4)]
		StrengthenEquip
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// None at 0 and Max at 5 bracket the four country values, 1 to 4.
	/// </summary>
	[ProtoContract(Name = "ECountryType")]
	public enum ECountryType
	{
		[ProtoEnum(Name = "ECountryType_None", Value = 0)]
		ECountryType_None,
		[ProtoEnum(Name = "ECountryType_Wei", Value = 1)]
		ECountryType_Wei,
		[ProtoEnum(Name = "ECountryType_Shu", Value = 2)]
		ECountryType_Shu,
		[ProtoEnum(Name = "ECountryType_Wu", Value = 3)]
		ECountryType_Wu,
		[ProtoEnum(Name = "ECountryType_Qun", Value = 4)]
		ECountryType_Qun,
		/// <summary>
		/// Max is 5, one past Qun (4), which equals the count of the members before it, None
		/// included.
		/// </summary>
		[ProtoEnum(Name = "ECountryType_Max", Value = 5)]
		ECountryType_Max
	}
}
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Same layout as ECountryType: None at 0, four languages at 1 to 4, and a lower-case
	/// ELanguage_max at 5 whose attribute Name keeps that spelling.
	/// </summary>
	[ProtoContract(Name = "ELanguage")]
	public enum ELanguage
	{
		[ProtoEnum(Name = "ELanguage_None", Value = 0)]
		ELanguage_None,
		[ProtoEnum(Name = "ELanguage_zh_cn", Value = 1)]
		ELanguage_zh_cn,
		[ProtoEnum(Name = "ELanguage_zh_tw", Value = 2)]
		ELanguage_zh_tw,
		[ProtoEnum(Name = "ELanguage_en_us", Value = 3)]
		ELanguage_en_us,
		[ProtoEnum(Name = "ELanguage_th_th", Value = 4)]
		ELanguage_th_th,
		[ProtoEnum(Name = "ELanguage_max", Value = 5)]
		ELanguage_max
	}
}
