/*
 * Lists the eGuildMemberType codes New, Update, Quit and Apply at 1 to 4 as protobuf values, with
 * eGuildMemberType_None at 0 as the C# default and eGuildMemberType_Max at 5 one past the last.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eGuildMemberType")]
	public enum eGuildMemberType
	{
		[ProtoEnum(Name="eGuildMemberType_None", Value=0)]
		eGuildMemberType_None = 0,
		[ProtoEnum(Name="eGuildMemberType_New", Value=1)]
		eGuildMemberType_New = 1,
		[ProtoEnum(Name="eGuildMemberType_Update", Value=2)]
		eGuildMemberType_Update = 2,
		[ProtoEnum(Name="eGuildMemberType_Quit", Value=3)]
		eGuildMemberType_Quit = 3,
		[ProtoEnum(Name="eGuildMemberType_Apply", Value=4)]
		eGuildMemberType_Apply = 4,
		[ProtoEnum(Name="eGuildMemberType_Max", Value=5)]
		eGuildMemberType_Max = 5,
	}
}
