/*
 * Holds a single protobuf value, eUseItemRob at 1; default(eUseItem) is 0, which names no member.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eUseItem")]
	public enum eUseItem
	{
		[ProtoEnum(Name="eUseItemRob", Value=1)]
		eUseItemRob = 1,
	}
}
