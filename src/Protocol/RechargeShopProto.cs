/*
 * Recharge shop messages: a client's choice for the first-charge offer, a request to buy a number
 * of goods from a shop id, and the per-item shop configuration. The configuration mixes uint
 * flags, ClientSource resource entries, raw byte fields and signed time values, each at a fixed
 * tag.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYFirstChargeChooseReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ;
		[ProtoMember(2)] public uint choose { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ShopBuyGoods_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SHOP_BUY_GOODS_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SHOP_BUY_GOODS_REQ;
		[ProtoMember(2)] public uint shopid { get; set; }
		/// <summary>
		/// number is a uint, so a count of zero is omitted and decodes as zero.
		/// </summary>
		[ProtoMember(3)] public uint number { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ClientChargeShopConf : IExtensible
	{
		[ProtoMember(1)] public uint goodsid { get; set; }
		[ProtoMember(2)] public uint shopType { get; set; }
		[ProtoMember(3)] public uint platformtype { get; set; }
		[ProtoMember(4)] public uint status { get; set; }
		[ProtoMember(5)] public uint isDouble { get; set; }
		/// <summary>
		/// This getter-only list is filled by protobuf-net appending each repeated tag 6 entry. It
		/// is never null and starts empty.
		/// </summary>
		[ProtoMember(6)] public List<ClientSource> buy { get; } = new List<ClientSource>();
		/// <summary>
		/// This is a single nested message, which stays null when tag 7 is absent.
		/// </summary>
		[ProtoMember(7)] public ClientSource cost { get; set; }
		/// <summary>
		/// These fields are length-prefixed raw bytes rather than strings, and no text decoding
		/// happens in this class.
		/// </summary>
		[ProtoMember(8)] public byte[] limitNumber { get; set; }
		[ProtoMember(9)] public uint prizeFloat { get; set; }
		[ProtoMember(10)] public byte[] itemIcon { get; set; }
		[ProtoMember(11)] public byte[] strDescription { get; set; }
		[ProtoMember(12)] public byte[] strName { get; set; }
		[ProtoMember(13)] public byte[] AndroidGoodId { get; set; }
		[ProtoMember(14)] public byte[] collectionIcon { get; set; }
		[ProtoMember(15)] public byte[] currency { get; set; }
		[ProtoMember(16)] public uint goodGift { get; set; }
		/// <summary>
		/// startTime and endTime are signed longs written as plain varints, so a negative value
		/// takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(17)] public long startTime { get; set; }
		[ProtoMember(18)] public long endTime { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
