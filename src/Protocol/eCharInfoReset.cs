/*
 * Lists the eCharInfoReset codes as protobuf values, running 0 to 17 without gaps between
 * eCharInfoReset_None and the eCharInfoReset_Max sentinel at 18.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// Every member name carries the type name as a prefix, and each ProtoEnum Name copies its
	/// member name exactly, so protobuf names and C# names match.
	/// </summary>
	[ProtoContract(Name="eCharInfoReset")]
	public enum eCharInfoReset
	{
		/// <summary>
		/// Since every member has an explicit value, reordering these lines changes nothing on the
		/// wire, but changing a number does.
		/// </summary>
		[ProtoEnum(Name="eCharInfoReset_None", Value=0)]
		eCharInfoReset_None = 0,
		[ProtoEnum(Name="eCharInfoReset_MapBuyCount", Value=1)]
		eCharInfoReset_MapBuyCount = 1,
		[ProtoEnum(Name="eCharInfoReset_MapShareCount", Value=2)]
		eCharInfoReset_MapShareCount = 2,
		[ProtoEnum(Name="eCharInfoReset_OpenCopperBoxTimes", Value=3)]
		eCharInfoReset_OpenCopperBoxTimes = 3,
		[ProtoEnum(Name="eCharInfoReset_OpenDiamondBoxTimes", Value=4)]
		eCharInfoReset_OpenDiamondBoxTimes = 4,
		[ProtoEnum(Name="eCharInfoReset_WorldChatTimes", Value=5)]
		eCharInfoReset_WorldChatTimes = 5,
		[ProtoEnum(Name="eCharInfoReset_ArenaTimes", Value=6)]
		eCharInfoReset_ArenaTimes = 6,
		[ProtoEnum(Name="eCharInfoReset_ServerTime", Value=7)]
		eCharInfoReset_ServerTime = 7,
		[ProtoEnum(Name="eCharInfoReset_SignIn", Value=8)]
		eCharInfoReset_SignIn = 8,
		[ProtoEnum(Name="eCharInfoReset_DailyDiamondsConsume", Value=9)]
		eCharInfoReset_DailyDiamondsConsume = 9,
		[ProtoEnum(Name="eCharInfoReset_RebelArmyExploits", Value=10)]
		eCharInfoReset_RebelArmyExploits = 10,
		[ProtoEnum(Name="eCharInfoReset_RebelArmyHarm", Value=11)]
		eCharInfoReset_RebelArmyHarm = 11,
		[ProtoEnum(Name="eCharInfoReset_EliteMapCount", Value=12)]
		eCharInfoReset_EliteMapCount = 12,
		[ProtoEnum(Name="eCharInfoReset_DailyRecharge", Value=13)]
		eCharInfoReset_DailyRecharge = 13,
		[ProtoEnum(Name="eCharInfoReset_GuildDailyDevote", Value=14)]
		eCharInfoReset_GuildDailyDevote = 14,
		[ProtoEnum(Name="eCharInfoReset_TaskScore", Value=15)]
		eCharInfoReset_TaskScore = 15,
		[ProtoEnum(Name="eCharInfoReset_SourceMapTimes", Value=16)]
		eCharInfoReset_SourceMapTimes = 16,
		[ProtoEnum(Name="eCharInfoReset_WingsRate", Value=17)]
		eCharInfoReset_WingsRate = 17,
		/// <summary>
		/// eCharInfoReset_Max is one past the highest real code, 17, and equals the count of the 18
		/// members before it, None included.
		/// </summary>
		[ProtoEnum(Name="eCharInfoReset_Max", Value=18)]
		eCharInfoReset_Max = 18,
	}
}
