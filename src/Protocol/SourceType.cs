/*
 * Names the source kinds as protobuf values, with SourceType_Invalid at 0 as the C# default and
 * SourceType_Max at 5 one past the last real kind.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="SourceType")]
	public enum SourceType
	{
		[ProtoEnum(Name="SourceType_Invalid", Value=0)]
		SourceType_Invalid = 0,
		[ProtoEnum(Name="SourceType_Coin", Value=1)]
		SourceType_Coin = 1,
		[ProtoEnum(Name="SourceType_Item", Value=2)]
		SourceType_Item = 2,
		[ProtoEnum(Name="SourceType_Hero", Value=3)]
		SourceType_Hero = 3,
		[ProtoEnum(Name="SourceType_Equip", Value=4)]
		SourceType_Equip = 4,
		[ProtoEnum(Name="SourceType_Max", Value=5)]
		SourceType_Max = 5,
	}
}
