/*
 * Declares four protobuf-net message contracts, each stamped with its own PacketDef constant in
 * tag 1. The property initializer and the DefaultValue attribute hold the same constant. Because
 * of that, protobuf-net leaves cmdId out while it still has that value, and a freshly built
 * instance gets it back from the initializer when it is deserialized. The classes share no state
 * and need no call order. Only their tag numbers define the wire shape.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_BuyRebate_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_BUYREBATE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_BUYREBATE_REQ;
		private IExtension extensionObject;
		/// <summary>
		/// Hands protobuf-net the private slot where it parks fields with unrecognised tags while
		/// reading, and from which it writes them back out on reserialization; the slot is only
		/// allocated when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetActivityData_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETACTIVITYDATA_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETACTIVITYDATA_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetActivityReward_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETACTIVITYREWARD_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETACTIVITYREWARD_REQ;
		/// <summary>
		/// A zero id or value cannot be told apart from an unset one, since both read back as 0.
		/// </summary>
		[ProtoMember(2)] public uint id { get; set; }
		[ProtoMember(3)] public uint value { get; set; }
		[ProtoMember(4)] public string valueStr { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetTurnTableRank_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETTURNTABLERANK_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETTURNTABLERANK_REQ;
		[ProtoMember(2)] public uint actid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
