/*
 * Lists the guild state codes Ritual, NewMember, JobChange and LeaderChange at 1 to 4 as protobuf
 * values, numbered without gaps between eGuildStateType_None at 0 and the eGuildStateType_Max
 * sentinel at 5.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eGuildStateType")]
	public enum eGuildStateType
	{
		[ProtoEnum(Name="eGuildStateType_None", Value=0)]
		eGuildStateType_None = 0,
		[ProtoEnum(Name="eGuildStateType_Ritual", Value=1)]
		eGuildStateType_Ritual = 1,
		[ProtoEnum(Name="eGuildStateType_NewMember", Value=2)]
		eGuildStateType_NewMember = 2,
		[ProtoEnum(Name="eGuildStateType_JobChange", Value=3)]
		eGuildStateType_JobChange = 3,
		[ProtoEnum(Name="eGuildStateType_LeaderChange", Value=4)]
		eGuildStateType_LeaderChange = 4,
		[ProtoEnum(Name="eGuildStateType_Max", Value=5)]
		eGuildStateType_Max = 5,
	}
}
