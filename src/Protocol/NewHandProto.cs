/*
 * Carries one client-to-lobby progress report as a protobuf-net message, with the packet id in
 * field 1, two uint values in fields 2 and 3, and unknown fields kept in the extension object.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYProgressReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_PROGRESS_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_PROGRESS_REQ;
		[ProtoMember(2)] public uint progress { get; set; }
		[ProtoMember(3)] public uint leavePoint { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
