/*
 * Declares the arena request contracts as protobuf-net messages. Each is built, filled and
 * serialized as a unit, with its command constant in tag 1 and payload fields from tag 2 upward.
 * The classes share no state. Tag numbers rather than property names define the wire shape, so
 * renaming a property keeps old data readable while renumbering a tag does not.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ArenaFastFight_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ARENAFASTFIGHT_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ARENAFASTFIGHT_REQ;
		/// <summary>
		/// opponentIndex is a plain uint; writing 0 and leaving the field unset look the same to
		/// the reader, because both read back as 0.
		/// </summary>
		[ProtoMember(2)] public uint opponentIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChallengeArenaResult : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_RESULT)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_RESULT;
		/// <summary>
		/// bWin false and isSkip 0 both read back exactly like an absent field; isSkip is a uint
		/// rather than a bool, so any value, not just 0 or 1, survives the round trip.
		/// </summary>
		[ProtoMember(2)] public bool bWin { get; set; }
		[ProtoMember(3)] public uint isSkip { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChallengeArena_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_REQ;
		[ProtoMember(2)] public uint opponentIndex { get; set; }
		/// <summary>
		/// robotName travels as raw bytes; this contract applies no text encoding, so whoever fills
		/// it and whoever reads it must agree on one, and a null array is not written at all.
		/// </summary>
		[ProtoMember(3)] public byte[] robotName { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ChangeArenaDefence_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CHANGE_ARENA_DEFENCE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CHANGE_ARENA_DEFENCE_REQ;
		/// <summary>
		/// formation has no setter, so the list exists from construction and is never null;
		/// protobuf-net adds decoded elements to it in wire order, and an empty list writes
		/// nothing.
		/// </summary>
		[ProtoMember(2)] public List<uint> formation { get; } = new List<uint>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetArenaInfo_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_ARENAINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_ARENAINFO_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ResetArena_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_RESET_ARENA_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_RESET_ARENA_REQ;
		[ProtoMember(2)] public uint type { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
