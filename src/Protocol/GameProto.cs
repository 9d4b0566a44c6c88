/*
 * Declares a mix of request contracts, LOBBY2CLIENT reply and notification contracts, and two
 * embedded element types, CharInfoReset and NearbyPlayer, that have no command constant. The
 * replies and notifications are mostly collections. These are get-only lists of other message
 * types, and protobuf-net fills them by appending decoded elements, so on a freshly built instance
 * each list holds exactly what was received. Nested element types are written as length-delimited
 * sub-messages inside their parent's field, and no type shares state with another.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYHeartRep : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_HEART_REP)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_HEART_REP;
		/// <summary>
		/// beatTime is a 32-bit uint; this contract leaves its unit to the code that fills it and
		/// only guarantees it round-trips unchanged.
		/// </summary>
		[ProtoMember(2)] public uint beatTime { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_BuyPriceTimes_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ;
		/// <summary>
		/// type is an enum written as its integer value; the matching reply below carries type as a
		/// plain uint, and for non-negative values both encode to the same varint bytes.
		/// </summary>
		[ProtoMember(2)] public eRefershType type { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_BuyPriceTimes_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET;
		/// <summary>
		/// ret, type and value are independent fields; nothing in this contract ties the other two
		/// to the outcome in ret.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public uint type { get; set; }
		[ProtoMember(4)] public uint value { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetNearbyPlayers_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETNEARBYPLAYERS_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETNEARBYPLAYERS_RET;
		/// <summary>
		/// players may arrive empty; an empty list and an absent field look the same to the reader.
		/// </summary>
		[ProtoMember(2)] public List<NearbyPlayer> players { get; } = new List<NearbyPlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_NewDayUpdate_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_NEWDAYUPDATE_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_NEWDAYUPDATE_NTF;
		/// <summary>
		/// Seven unrelated lists share one message and each is filled independently; nothing here
		/// ties entries of refreshPrice to entries of buyedPrice by index.
		/// </summary>
		[ProtoMember(2)] public List<CharInfoReset> resetItem { get; } = new List<CharInfoReset>();
		[ProtoMember(3)] public List<ClientQuest> quests { get; } = new List<ClientQuest>();
		[ProtoMember(4)] public List<ClientInstanceEvaluation> instanceEvaluation { get; } = new List<ClientInstanceEvaluation>();
		[ProtoMember(5)] public List<uint> refreshPrice { get; } = new List<uint>();
		[ProtoMember(6)] public List<uint> buyedPrice { get; } = new List<uint>();
		[ProtoMember(7)] public List<ClientChargeShop> chargeShop { get; } = new List<ClientChargeShop>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_PrizeInfoNtf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF;
		[ProtoMember(2)] public List<PrizeInfo> item { get; } = new List<PrizeInfo>();
		/// <summary>
		/// avoidTime is a signed 64-bit long, so a negative value is encoded as a ten-byte varint,
		/// while onlinetime is a 32-bit uint.
		/// </summary>
		[ProtoMember(3)] public long avoidTime { get; set; }
		[ProtoMember(4)] public uint onlinetime { get; set; }
		[ProtoMember(5)] public List<ClientChargeShop> chargeshop { get; } = new List<ClientChargeShop>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_Recharge_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_RECHARGE_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_RECHARGE_NTF;
		/// <summary>
		/// money and dollar are separate uints; iapPrize and chargeShop are lists of embedded
		/// messages that follow them in tag order.
		/// </summary>
		[ProtoMember(2)] public uint money { get; set; }
		[ProtoMember(3)] public uint dollar { get; set; }
		[ProtoMember(4)] public List<ClientSource> iapPrize { get; } = new List<ClientSource>();
		[ProtoMember(5)] public List<ClientChargeShop> chargeShop { get; } = new List<ClientChargeShop>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_RefershTimes_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF;
		/// <summary>
		/// Carries a type and value pair as plain uints, unlike the request above, which types its
		/// type field with eRefershType.
		/// </summary>
		[ProtoMember(2)] public uint type { get; set; }
		[ProtoMember(3)] public uint value { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CharInfoReset : IExtensible
	{
		/// <summary>
		/// Element type for resetItem, pairing an enum tag with a uint value; it has no cmdId.
		/// </summary>
		[ProtoMember(1)] public eCharInfoReset type { get; set; }
		[ProtoMember(2)] public uint value { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class NearbyPlayer : IExtensible
	{
		/// <summary>
		/// NearbyPlayer has thirteen tags, all within 1 to 15, so each field key takes a single
		/// byte. name and guild are UTF-8 strings that are skipped when null. The is- flags are
		/// uints rather than bools, so values other than 0 and 1 survive a round trip.
		/// </summary>
		[ProtoMember(1)] public ulong charid { get; set; }
		[ProtoMember(2)] public string name { get; set; }
		[ProtoMember(3)] public uint level { get; set; }
		[ProtoMember(4)] public uint viplevel { get; set; }
		[ProtoMember(5)] public uint gender { get; set; }
		[ProtoMember(6)] public uint photo { get; set; }
		[ProtoMember(7)] public uint star { get; set; }
		[ProtoMember(8)] public uint effect { get; set; }
		[ProtoMember(9)] public string guild { get; set; }
		[ProtoMember(10)] public uint isfriend { get; set; }
		[ProtoMember(11)] public uint isblack { get; set; }
		[ProtoMember(12)] public uint isapply { get; set; }
		[ProtoMember(13)] public uint isFashion { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
