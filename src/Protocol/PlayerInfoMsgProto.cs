/*
 * Declares two client-to-lobby requests for changing the player's name and photo. Each is a
 * protobuf-net message with its packet id in field 1 and the new value in field 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChangeNameReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHANGENAME_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHANGENAME_REQ;
		/// <summary>
		/// Sent as a raw protobuf bytes field, so the text encoding is left to whoever fills the
		/// array, and a null array is not written at all.
		/// </summary>
		[ProtoMember(2)] public byte[] newName { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChangePhotoReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHANGEPHOTO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHANGEPHOTO_REQ;
		[ProtoMember(2)] public uint newPhoto { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
