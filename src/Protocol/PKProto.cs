/*
 * Declares a client-to-lobby protobuf-net request that names a target by a 64-bit character id in
 * field 2, encoded as a varint, with its packet id fixed in field 1.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetPKBattlePlayer_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETPKBATTLEPLAYER_REQ;
		[ProtoMember(2)] public ulong charid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
