/*
 * Holds three client-to-lobby protobuf-net requests about equipment and items. Each puts its
 * packet id in field 1 and its data from field 2 on. The field numbers are wire tags that both
 * sides must agree on.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SaleEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SALE_EQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SALE_EQUIP_REQ;
		/// <summary>
		/// A ulong is written as a varint, so a large id can take up to ten bytes after its
		/// one-byte tag.
		/// </summary>
		[ProtoMember(2)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SaleItemReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SALE_ITEM_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SALE_ITEM_REQ;
		/// <summary>
		/// Get-only list: protobuf-net appends decoded entries to this instance, and an empty list
		/// writes nothing, so zero items and an absent field read the same.
		/// </summary>
		[ProtoMember(2)] public List<ItemInfo> items { get; } = new List<ItemInfo>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SynItemReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SYN_ITEM_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SYN_ITEM_REQ;
		[ProtoMember(2)] public uint itemId { get; set; }
		[ProtoMember(3)] public uint itemNum { get; set; }
		[ProtoMember(4)] public uint composeType { get; set; }
		[ProtoMember(5)] public uint useGotIdx { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
