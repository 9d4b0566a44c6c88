/*
 * Gives the three drop kinds as protobuf values, with eDropType_None at 0 as the C# default.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eDropType")]
	public enum eDropType
	{
		[ProtoEnum(Name="eDropType_None", Value=0)]
		eDropType_None = 0,
		[ProtoEnum(Name="eDropType_Drop", Value=1)]
		eDropType_Drop = 1,
		[ProtoEnum(Name="eDropType_Common", Value=2)]
		eDropType_Common = 2,
	}
}
