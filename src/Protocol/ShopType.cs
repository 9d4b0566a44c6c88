/*
 * Enumerates the shop kinds as a protobuf contract, numbered 0 to 16 without gaps and closed by
 * the ShopType_Max sentinel.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// The contract name is a fixed string, so renaming the C# type leaves the protobuf name
	/// unchanged unless this attribute is edited too.
	/// </summary>
	[ProtoContract(Name="ShopType")]
	public enum ShopType
	{
		[ProtoEnum(Name="ShopType_GeneralShop", Value=0)]
		ShopType_GeneralShop = 0,
		[ProtoEnum(Name="ShopType_RebelShop", Value=1)]
		ShopType_RebelShop = 1,
		[ProtoEnum(Name="ShopType_BlackShop", Value=2)]
		ShopType_BlackShop = 2,
		[ProtoEnum(Name="ShopType_SportsShop", Value=3)]
		ShopType_SportsShop = 3,
		[ProtoEnum(Name="ShopType_GuildShop", Value=4)]
		ShopType_GuildShop = 4,
		[ProtoEnum(Name="ShopType_CrusadeShop", Value=5)]
		ShopType_CrusadeShop = 5,
		[ProtoEnum(Name="ShopType_StarShop", Value=6)]
		ShopType_StarShop = 6,
		[ProtoEnum(Name="ShopType_ArenaRank", Value=7)]
		ShopType_ArenaRank = 7,
		[ProtoEnum(Name="ShopType_GuildLevel", Value=8)]
		ShopType_GuildLevel = 8,
		[ProtoEnum(Name="ShopType_CrusadeMax", Value=9)]
		ShopType_CrusadeMax = 9,
		[ProtoEnum(Name="ShopType_Crusade2", Value=10)]
		ShopType_Crusade2 = 10,
		[ProtoEnum(Name="ShopType_Crusade3", Value=11)]
		ShopType_Crusade3 = 11,
		[ProtoEnum(Name="ShopType_ServerWar", Value=12)]
		ShopType_ServerWar = 12,
		[ProtoEnum(Name="ShopType_ServerTeam", Value=13)]
		ShopType_ServerTeam = 13,
		[ProtoEnum(Name="ShopType_ServerWarGlobal", Value=14)]
		ShopType_ServerWarGlobal = 14,
		[ProtoEnum(Name="ShopType_Tomb", Value=15)]
		ShopType_Tomb = 15,
		[ProtoEnum(Name="ShopType_SecretHole", Value=16)]
		ShopType_SecretHole = 16,
		/// <summary>
		/// The members before it run from 0 to 16 without a gap, so ShopType_Max at 17 equals their
		/// count; adding a shop kind means giving it 17 and moving this sentinel to 18 to keep that
		/// equality.
		/// </summary>
		[ProtoEnum(Name="ShopType_Max", Value=17)]
		ShopType_Max = 17,
	}
}
