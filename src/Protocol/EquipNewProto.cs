/*
 * Declares six equipment request contracts. Each is a tag-1 command constant followed by the
 * equipment id as a 64-bit ulong, and some also carry a hero id or a count. Awake, Evolve and
 * Refine share one payload shape, as do Equip and UnEquip. Since cmdId is normally omitted, the
 * same field values give identical bytes within each group, and only the class used to read them
 * decides what they mean.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_AwakeEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_AWAKEEQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_AWAKEEQUIP_REQ;
		/// <summary>
		/// equipId is a ulong encoded as a varint, so ids beyond the 32-bit range fit, and larger
		/// ids take more bytes on the wire.
		/// </summary>
		[ProtoMember(2)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_Equip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_EQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_EQUIP_REQ;
		[ProtoMember(2)] public uint heroId { get; set; }
		[ProtoMember(3)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_EvolveEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_EVOLVEEQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_EVOLVEEQUIP_REQ;
		[ProtoMember(2)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_RefineEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REFINE_EQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REFINE_EQUIP_REQ;
		[ProtoMember(2)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_StrengEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_STRENG_EQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_STRENG_EQUIP_REQ;
		[ProtoMember(2)] public ulong equipId { get; set; }
		/// <summary>
		/// strengTimes is an independent uint with no upper bound set by this contract, so the
		/// receiver sees whatever count was written, and 0 reads back the same whether it was
		/// written or not.
		/// </summary>
		[ProtoMember(3)] public uint strengTimes { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_UnEquip_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_UNEQUIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_UNEQUIP_REQ;
		[ProtoMember(2)] public uint heroId { get; set; }
		/// <summary>
		/// The field order and types mirror CLIENT2LOBBY_Equip_Req exactly.
		/// </summary>
		[ProtoMember(3)] public ulong equipId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
