/*
 * Lists the item use restriction codes as protobuf values, running 0 to 8 without gaps between
 * eItemUseRestrict_None and the eItemUseRestrict_Max sentinel at 9.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Every ProtoEnum Value equals its member's C# value, so the number sent on the wire is the
	/// same number C# code sees; keep them equal when adding a restriction.
	/// </summary>
	[ProtoContract(Name="eItemUseRestrict")]
	public enum eItemUseRestrict
	{
		[ProtoEnum(Name="eItemUseRestrict_None", Value=0)]
		eItemUseRestrict_None = 0,
		[ProtoEnum(Name="eItemUseRestrict_Level", Value=1)]
		eItemUseRestrict_Level = 1,
		[ProtoEnum(Name="eItemUseRestrict_Effect", Value=2)]
		eItemUseRestrict_Effect = 2,
		[ProtoEnum(Name="eItemUseRestrict_Vip", Value=3)]
		eItemUseRestrict_Vip = 3,
		[ProtoEnum(Name="eItemUseRestrict_Gender", Value=4)]
		eItemUseRestrict_Gender = 4,
		[ProtoEnum(Name="eItemUseRestrict_GuildLevel", Value=5)]
		eItemUseRestrict_GuildLevel = 5,
		[ProtoEnum(Name="eItemUseRestrict_ArenaRank", Value=6)]
		eItemUseRestrict_ArenaRank = 6,
		[ProtoEnum(Name="eItemUseRestrict_CrusadeMax", Value=7)]
		eItemUseRestrict_CrusadeMax = 7,
		[ProtoEnum(Name="eItemUseRestrict_SecretHole", Value=8)]
		eItemUseRestrict_SecretHole = 8,
		[ProtoEnum(Name="eItemUseRestrict_Max", Value=9)]
		eItemUseRestrict_Max = 9,
	}
}
