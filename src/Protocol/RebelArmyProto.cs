/*
 * Wire messages that the client and lobby exchange about a rebel army boss. They cover starting
 * and ending a battle against it, fetching it, sharing it and asking for a tip; only the share
 * reply carries a result code. protobuf-net serializes each class by its ProtoMember tags, so the
 * tag numbers, not the property names, fix the wire layout. Every message starts with a cmdId
 * preset to its own PacketDef value, and each keeps an extension store for fields it does not
 * declare.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRebelArmyBattleEndReq : IExtensible
	{
		/// <summary>
		/// This value matches DefaultValue, so protobuf-net leaves tag 1 off the wire. On reading,
		/// the initializer has already set it, so a message parsed without tag 1 still reports its
		/// own packet type.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ;
		[ProtoMember(2)] public bool isWin { get; set; }
		/// <summary>
		/// lastHurt and harm are ulong varints, so small amounts stay short (300 takes two bytes).
		/// A zero is omitted and reads back as zero.
		/// </summary>
		[ProtoMember(3)] public ulong lastHurt { get; set; }
		[ProtoMember(4)] public ulong harm { get; set; }
		/// <summary>
		/// ownerUserId is tag 5 here but tag 3 in the start request, because each message numbers
		/// its fields on its own.
		/// </summary>
		[ProtoMember(5)] public ulong ownerUserId { get; set; }
		private IExtension extensionObject;
		/// <summary>
		/// The store is created only when createIfMissing is true. It holds fields read under
		/// undeclared tags, so they are written back out when the message is serialized again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRebelArmyBattleStartReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ;
		[ProtoMember(2)] public uint attackType { get; set; }
		[ProtoMember(3)] public ulong ownerUserId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRebelArmyBossReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRebelArmyBossShareReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRebelArmyBossTipReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRebelArmyBossShareRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET;
		/// <summary>
		/// ret is the share reply's only payload. A zero is not written and reads back as zero.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
