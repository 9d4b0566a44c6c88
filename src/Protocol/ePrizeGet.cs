/*
 * Lists the prize codes OnlineGift through FunctionReward at 1 to 5 as protobuf values, between
 * ePrizeGet_None at 0, the C# default, and the ePrizeGet_Max sentinel at 6.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="ePrizeGet")]
	public enum ePrizeGet
	{
		[ProtoEnum(Name="ePrizeGet_None", Value=0)]
		ePrizeGet_None = 0,
		[ProtoEnum(Name="ePrizeGet_OnlineGift", Value=1)]
		ePrizeGet_OnlineGift = 1,
		[ProtoEnum(Name="ePrizeGet_TaskScore", Value=2)]
		ePrizeGet_TaskScore = 2,
		[ProtoEnum(Name="ePrizeGet_GuildMapReward", Value=3)]
		ePrizeGet_GuildMapReward = 3,
		[ProtoEnum(Name="ePrizeGet_GuildTechnologyReward", Value=4)]
		ePrizeGet_GuildTechnologyReward = 4,
		[ProtoEnum(Name="ePrizeGet_FunctionReward", Value=5)]
		ePrizeGet_FunctionReward = 5,
		[ProtoEnum(Name="ePrizeGet_Max", Value=6)]
		ePrizeGet_Max = 6,
	}
}
