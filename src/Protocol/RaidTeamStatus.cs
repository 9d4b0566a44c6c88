/*
 * Gives the three raid-team states as protobuf values; RTS_NONE at 0 is also what
 * default(RaidTeamStatus) yields.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="RaidTeamStatus")]
	public enum RaidTeamStatus
	{
		[ProtoEnum(Name="RTS_NONE", Value=0)]
		RTS_NONE = 0,
		[ProtoEnum(Name="RTS_READY", Value=1)]
		RTS_READY = 1,
		[ProtoEnum(Name="RTS_BATTLEING", Value=2)]
		RTS_BATTLEING = 2,
	}
}
