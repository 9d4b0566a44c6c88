/*
 * Declares nine friend-related request contracts as protobuf-net messages. Some carry a target
 * character id, some an operation code or a flag, and two carry nothing but their command
 * constant. Each class stands alone: it is built and serialized whole and shares no state with the
 * others. Its compatibility rests only on its tag numbers staying fixed.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRecommandFriendListReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_RECOMMAND_FRIENDLIST_REQ;
		/// <summary>
		/// opt is an untyped uint; this contract puts no limit on its values.
		/// </summary>
		[ProtoMember(2)] public uint opt { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_AddBlackList_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ADD_BLACKLIST_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ADD_BLACKLIST_REQ;
		/// <summary>
		/// charId and opType are separate tags, so either can be left at its default and it still
		/// reads back as 0.
		/// </summary>
		[ProtoMember(2)] public ulong charId { get; set; }
		[ProtoMember(3)] public uint opType { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_AddFriend_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ADD_FRIEND_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ADD_FRIEND_REQ;
		/// <summary>
		/// AddFriend and DelFriend have the same payload layout, so for the same charId their
		/// serialized bytes match; the class chosen to read them is what gives them meaning.
		/// </summary>
		[ProtoMember(2)] public ulong charId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_DelFriend_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_DEL_FRIEND_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_DEL_FRIEND_REQ;
		[ProtoMember(2)] public ulong charId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetFriendInfo_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_FRIENDINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_FRIENDINFO_REQ;
		/// <summary>
		/// With only cmdId, which is skipped while it holds its default, an instance normally
		/// serializes to zero bytes.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetTargetFriendInfo_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_TARGET_FRIENDINFO_REQ;
		/// <summary>
		/// targetcharId is a 64-bit id, written as a varint.
		/// </summary>
		[ProtoMember(2)] public ulong targetcharId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_OPApplyList_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_OP_APPLYLIST_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_OP_APPLYLIST_REQ;
		/// <summary>
		/// charId here is declared as a 32-bit uint, and a bAgree of false cannot be told apart
		/// from a flag that was never sent.
		/// </summary>
		[ProtoMember(2)] public uint charId { get; set; }
		[ProtoMember(3)] public bool bAgree { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SendRcvEnergyAll_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ENERGYALL_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ENERGYALL_REQ;
		/// <summary>
		/// Like GetFriendInfo, this request has no payload of its own.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SendRcvEnergyOnce_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ENERGYONCE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ENERGYONCE_REQ;
		/// <summary>
		/// Shares the charId-plus-opType layout of CLIENT2LOBBY_AddBlackList_Req, so identical
		/// values give identical bytes.
		/// </summary>
		[ProtoMember(2)] public ulong charId { get; set; }
		[ProtoMember(3)] public uint opType { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
