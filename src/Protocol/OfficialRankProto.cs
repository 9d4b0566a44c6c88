/*
 * Declares one client-to-lobby request with no data beyond its packet id; that id equals its
 * DefaultValue and is not written, so the serialized body is empty.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_UpPosition_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_UPPOSITION_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_UPPOSITION_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
