/*
 * Holds one protobuf action value, RebelArmy at 1; default(eActionType) is 0, which names no
 * member.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eActionType")]
	public enum eActionType
	{
		[ProtoEnum(Name="RebelArmy", Value=1)]
		RebelArmy = 1,
	}
}
