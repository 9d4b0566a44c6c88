/*
 * Lists guild jobs as protobuf values: None at 0, Leader through Member at 1 to 4, and the
 * eGuildJob_Max sentinel at 5, numbered without gaps.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eGuildJob")]
	public enum eGuildJob
	{
		[ProtoEnum(Name="eGuildJob_None", Value=0)]
		eGuildJob_None = 0,
		[ProtoEnum(Name="eGuildJob_Leader", Value=1)]
		eGuildJob_Leader = 1,
		[ProtoEnum(Name="eGuildJob_Deputy", Value=2)]
		eGuildJob_Deputy = 2,
		[ProtoEnum(Name="eGuildJob_Elite", Value=3)]
		eGuildJob_Elite = 3,
		[ProtoEnum(Name="eGuildJob_Member", Value=4)]
		eGuildJob_Member = 4,
		[ProtoEnum(Name="eGuildJob_Max", Value=5)]
		eGuildJob_Max = 5,
	}
}
