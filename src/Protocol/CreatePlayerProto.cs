/*
 * Declares the single character-creation request contract, carrying gender as a uint and charName
 * as raw bytes after the tag-1 command constant.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_CreateCharReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ;
		[ProtoMember(2)] public uint gender { get; set; }
		/// <summary>
		/// No text encoding is imposed on charName here.
		/// </summary>
		[ProtoMember(3)] public byte[] charName { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
