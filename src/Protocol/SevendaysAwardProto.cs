/*
 * Seven-day event messages: claiming a reward by index with a choice, a half-price buy by index,
 * and a request for the seven-day ranking. The ranking data is a ClientSevenDayRank block with a
 * day, a seconds count and ClientSevenDayRankEle rows. Each row holds a rank, character id, name,
 * level, photo and value.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYGetSevenRewardReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_SEVEN_REWARD_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_SEVEN_REWARD_REQ;
		/// <summary>
		/// index and choose are both uint. Index zero is not written, so it reads back as zero
		/// rather than as missing.
		/// </summary>
		[ProtoMember(2)] public uint index { get; set; }
		[ProtoMember(3)] public uint choose { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYSevenHalfBuyReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SEVEN_HALF_BUY_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SEVEN_HALF_BUY_REQ;
		/// <summary>
		/// This request has a single index. As in the reward claim, zero is omitted on the wire.
		/// </summary>
		[ProtoMember(2)] public uint index { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetSevenDayRank_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETSEVENDAYRANK_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETSEVENDAYRANK_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ClientSevenDayRank : IExtensible
	{
		[ProtoMember(1)] public uint day { get; set; }
		/// <summary>
		/// seconds is a uint, so its largest value is 4294967295. A zero is omitted and decodes as
		/// zero.
		/// </summary>
		[ProtoMember(2)] public uint seconds { get; set; }
		/// <summary>
		/// Rows are appended in wire order. The list is not sorted by rank or by value.
		/// </summary>
		[ProtoMember(3)] public List<ClientSevenDayRankEle> item { get; } = new List<ClientSevenDayRankEle>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ClientSevenDayRankEle : IExtensible
	{
		[ProtoMember(1)] public uint rank { get; set; }
		[ProtoMember(2)] public ulong charid { get; set; }
		/// <summary>
		/// name is a UTF-8 protobuf string and stays null when absent.
		/// </summary>
		[ProtoMember(3)] public string name { get; set; }
		[ProtoMember(4)] public uint level { get; set; }
		[ProtoMember(5)] public uint photo { get; set; }
		[ProtoMember(6)] public uint value { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
