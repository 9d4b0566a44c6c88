/*
 * Declares the rank messages between client and lobby: requests for a target player's info and for
 * a rank list, and results that return a rank list or a single hero or weapon entry. Each class is
 * a protobuf-net contract with its packet id in field 1, omitted when it equals its DefaultValue,
 * and an extension object that retains unrecognised fields.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYGetTargetUserinfoReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_TARGET_USERINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_TARGET_USERINFO_REQ;
		[ProtoMember(2)] public ulong dstCharId { get; set; }
		/// <summary>
		/// Uses the same formation enum as the formation change request, so both messages depend on
		/// the same integer values.
		/// </summary>
		[ProtoMember(3)] public ChangeFormationType type { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetRankData_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ;
		[ProtoMember(2)] public ERankType type { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetRankData_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETRANKDATA_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETRANKDATA_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// A nested message written length-delimited; when null it is omitted, so a reader gets
		/// null for info whenever the sender left it unset.
		/// </summary>
		[ProtoMember(3)] public ClientRankList info { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetRankFiveHero_Ret : IExtensible
	{
		/// <summary>
		/// Carries only its packet id, and that id is at its default, so this result serializes to
		/// an empty body.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETRANKFIVEHERO_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETRANKFIVEHERO_RET;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetRankHero_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETRANKHERO_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETRANKHERO_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Fields 2 to 6 are uint varints; for example, a templateId of 300 becomes tag 0x18 ((3
		/// &lt;&lt; 3) | 0) followed by bytes 0xAC 0x02, the low seven bits first with the high bit
		/// set.
		/// </summary>
		[ProtoMember(3)] public uint templateId { get; set; }
		[ProtoMember(4)] public uint level { get; set; }
		[ProtoMember(5)] public uint star { get; set; }
		[ProtoMember(6)] public uint effect { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetRankWeapon_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Uses field numbers 2 and 3 as the hero result does, but it is a separate contract with
		/// its own packet id in field 1.
		/// </summary>
		[ProtoMember(3)] public uint templateId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
