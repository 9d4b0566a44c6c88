/*
 * Declares the client-to-lobby protobuf-net requests for map instances, chapter rewards and
 * formations. Every class pairs a fixed packet id in field 1, which is left off the wire because
 * it equals its DefaultValue, with plain numeric or list fields. Unrecognised fields are kept in a
 * lazily created extension object.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_BuyMapTimesReq : IExtensible
	{
		/// <summary>
		/// This message has only the id field, and that field is at its default, so a serialized
		/// instance has an empty body and nothing in the body itself identifies it.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_BUYMAPTIMES_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_BUYMAPTIMES_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChallengeInstanceReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ;
		[ProtoMember(2)] public uint instanceId { get; set; }
		/// <summary>
		/// A uint is a plain varint, and protobuf-net treats zero as the implicit default and
		/// leaves it out, so a sent 0 and an unset field decode alike.
		/// </summary>
		[ProtoMember(3)] public uint sweepTimes { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChallengeResult : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHALLENGE_RESULT)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHALLENGE_RESULT;
		/// <summary>
		/// Typed uint rather than bool, so the wire carries whatever integer the sender sets; for
		/// example, 1 becomes tag byte 0x10 ((2 &lt;&lt; 3) | 0) followed by byte 0x01.
		/// </summary>
		[ProtoMember(2)] public uint isWin { get; set; }
		[ProtoMember(3)] public uint evaluation { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChangeFormation_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ;
		/// <summary>
		/// The enum travels as its integer value, so renumbering its members changes what the other
		/// side reads.
		/// </summary>
		[ProtoMember(2)] public ChangeFormationType type { get; set; }
		/// <summary>
		/// Both lists are get-only repeated fields: entry order is kept on the wire, and decoding
		/// appends to the existing list rather than replacing it.
		/// </summary>
		[ProtoMember(3)] public List<uint> formation { get; } = new List<uint>();
		[ProtoMember(4)] public List<uint> assistFormation { get; } = new List<uint>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetChapterReward_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_CHAPTERREWARD_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_CHAPTERREWARD_REQ;
		[ProtoMember(2)] public uint copyType { get; set; }
		[ProtoMember(3)] public uint chapterId { get; set; }
		[ProtoMember(4)] public uint boxIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ResetEvaluationTimes_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ;
		[ProtoMember(2)] public uint instanceId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
