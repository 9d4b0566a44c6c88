/*
 * Lists shop, count and time codes as protobuf values, from the general shop at 0 up to 51, then
 * the ePriceType_Max sentinel at 128. Members carry an ePriceType_ prefix rather than the type's
 * own name, and each ProtoEnum Name copies that prefix, so serialized names use it too.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// The first six members, 0 to 5, repeat the ShopType list for general through crusade shops
	/// with the same numbers, but the two enums are distinct types and converting between them
	/// needs a cast; at 6 they part, with InterplanetaryShop here against StarShop there.
	/// </summary>
	[ProtoContract(Name="eRefershType")]
	public enum eRefershType
	{
		[ProtoEnum(Name="ePriceType_GeneralShop", Value=0)]
		ePriceType_GeneralShop = 0,
		[ProtoEnum(Name="ePriceType_RebelShop", Value=1)]
		ePriceType_RebelShop = 1,
		[ProtoEnum(Name="ePriceType_BlackShop", Value=2)]
		ePriceType_BlackShop = 2,
		[ProtoEnum(Name="ePriceType_SportsShop", Value=3)]
		ePriceType_SportsShop = 3,
		[ProtoEnum(Name="ePriceType_GuildShop", Value=4)]
		ePriceType_GuildShop = 4,
		[ProtoEnum(Name="ePriceType_CrusadeShop", Value=5)]
		ePriceType_CrusadeShop = 5,
		[ProtoEnum(Name="ePriceType_InterplanetaryShop", Value=6)]
		ePriceType_InterplanetaryShop = 6,
		[ProtoEnum(Name="ePriceType_Treasure", Value=7)]
		ePriceType_Treasure = 7,
		[ProtoEnum(Name="ePriceType_Conquer", Value=8)]
		ePriceType_Conquer = 8,
		[ProtoEnum(Name="ePriceType_Elite", Value=9)]
		ePriceType_Elite = 9,
		[ProtoEnum(Name="ePriceType_ChangeName", Value=10)]
		ePriceType_ChangeName = 10,
		[ProtoEnum(Name="ePriceType_ChangePhoto", Value=11)]
		ePriceType_ChangePhoto = 11,
		[ProtoEnum(Name="ePriceType_GainTreasures", Value=12)]
		ePriceType_GainTreasures = 12,
		[ProtoEnum(Name="ePriceType_BuyToken", Value=13)]
		ePriceType_BuyToken = 13,
		[ProtoEnum(Name="ePriceType_BuySkill", Value=14)]
		ePriceType_BuySkill = 14,
		[ProtoEnum(Name="ePriceType_ArenaTimes", Value=15)]
		ePriceType_ArenaTimes = 15,
		[ProtoEnum(Name="ePriceType_ResetArena", Value=16)]
		ePriceType_ResetArena = 16,
		[ProtoEnum(Name="ePriceType_Signin", Value=17)]
		ePriceType_Signin = 17,
		[ProtoEnum(Name="ePriceType_FriendEnergy", Value=18)]
		ePriceType_FriendEnergy = 18,
		[ProtoEnum(Name="ePriceType_SourceMapTimes", Value=19)]
		ePriceType_SourceMapTimes = 19,
		[ProtoEnum(Name="ePriceType_AttackGuildMapTimes", Value=20)]
		ePriceType_AttackGuildMapTimes = 20,
		[ProtoEnum(Name="ePriceType_NoticeTimes", Value=21)]
		ePriceType_NoticeTimes = 21,
		[ProtoEnum(Name="ePriceType_SuppressTerritoryTimes", Value=22)]
		ePriceType_SuppressTerritoryTimes = 22,
		[ProtoEnum(Name="ePriceType_DailyDiamonBoxTimes", Value=23)]
		ePriceType_DailyDiamonBoxTimes = 23,
		[ProtoEnum(Name="ePriceType_FirstCharge", Value=24)]
		ePriceType_FirstCharge = 24,
		[ProtoEnum(Name="ePriceType_FailTimes", Value=25)]
		ePriceType_FailTimes = 25,
		[ProtoEnum(Name="ePriceType_DailyCopperBoxTimes", Value=26)]
		ePriceType_DailyCopperBoxTimes = 26,
		[ProtoEnum(Name="ePriceType_GuildWarTimes", Value=27)]
		ePriceType_GuildWarTimes = 27,
		[ProtoEnum(Name="ePriceType_ResetCrusadeTimes", Value=28)]
		ePriceType_ResetCrusadeTimes = 28,
		[ProtoEnum(Name="ePriceType_ArenaContinueWin", Value=29)]
		ePriceType_ArenaContinueWin = 29,
		[ProtoEnum(Name="ePriceType_EpicMapTimes", Value=30)]
		ePriceType_EpicMapTimes = 30,
		[ProtoEnum(Name="ePriceType_GodMapTimes", Value=31)]
		ePriceType_GodMapTimes = 31,
		[ProtoEnum(Name="ePriceType_TurnTableTimes", Value=32)]
		ePriceType_TurnTableTimes = 32,
		[ProtoEnum(Name="ePriceType_ServerWarTimes", Value=33)]
		ePriceType_ServerWarTimes = 33,
		[ProtoEnum(Name="ePriceType_ServerWarWinTimes", Value=34)]
		ePriceType_ServerWarWinTimes = 34,
		[ProtoEnum(Name="ePriceType_ServerWarFreeRefreshTimes", Value=35)]
		ePriceType_ServerWarFreeRefreshTimes = 35,
		[ProtoEnum(Name="ePriceType_ServerWarShop", Value=36)]
		ePriceType_ServerWarShop = 36,
		[ProtoEnum(Name="ePriceType_GlobalMailTime", Value=37)]
		ePriceType_GlobalMailTime = 37,
		/// <summary>
		/// The numbering skips 38 and 39 after ePriceType_GlobalMailTime, so those values name no
		/// member and a cast from them yields an unnamed value.
		/// </summary>
		[ProtoEnum(Name="ePriceType_Charge", Value=40)]
		ePriceType_Charge = 40,
		[ProtoEnum(Name="ePriceType_TombMoveRefreshTime", Value=41)]
		ePriceType_TombMoveRefreshTime = 41,
		[ProtoEnum(Name="ePriceType_TombItemRefreshTime", Value=42)]
		ePriceType_TombItemRefreshTime = 42,
		/// <summary>
		/// Values 43 and 44 are skipped in the same way before ePriceType_STeamSourceTimes.
		/// </summary>
		[ProtoEnum(Name="ePriceType_STeamSourceTimes", Value=45)]
		ePriceType_STeamSourceTimes = 45,
		[ProtoEnum(Name="ePriceType_STeamWinTimes", Value=46)]
		ePriceType_STeamWinTimes = 46,
		[ProtoEnum(Name="ePriceType_ServerGlobalShop", Value=47)]
		ePriceType_ServerGlobalShop = 47,
		[ProtoEnum(Name="ePriceType_TombShop", Value=48)]
		ePriceType_TombShop = 48,
		[ProtoEnum(Name="ePriceType_SecretHoleTimes", Value=49)]
		ePriceType_SecretHoleTimes = 49,
		[ProtoEnum(Name="ePriceType_SecretHoleBox", Value=50)]
		ePriceType_SecretHoleBox = 50,
		[ProtoEnum(Name="ePriceType_SecretHoleShop", Value=51)]
		ePriceType_SecretHoleShop = 51,
		/// <summary>
		/// ePriceType_Max at 128 is neither one past the highest code, 51, nor the member count, of
		/// which 48 precede it. Every real code here is below 128, so each encodes as a single
		/// protobuf varint byte, while 128 itself takes two.
		/// </summary>
		[ProtoEnum(Name="ePriceType_Max", Value=128)]
		ePriceType_Max = 128,
	}
}
