/*
 * Declares one request contract carrying a single uint weaponIndex after the tag-1 command
 * constant; an index of 0 reads back the same as an omitted one.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYHandBookStrengthReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ;
		[ProtoMember(2)] public uint weaponIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
