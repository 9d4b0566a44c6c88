/*
 * Raid team messages: a friend invite request and lobby replies for creating, listing and
 * operating on raid teams, plus a broad notice. The notice uses one class for many cases, told
 * apart by its RaidTeamNtf opt, so any other field may be absent and read as zero, null or empty.
 * ClientRaidTeamArmy is the team snapshot these messages share; it holds current and applying
 * players as two lists of ClientRaidTeamInfo.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_InviteFriendTeam_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_INVITEFRIENDTEAM_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_INVITEFRIENDTEAM_REQ;
		/// <summary>
		/// friendid is a 64-bit ulong, like the ulong character ids elsewhere in these messages.
		/// </summary>
		[ProtoMember(2)] public ulong friendid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTCreateRaidTeamRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_CREATE_RAID_TEAM_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_CREATE_RAID_TEAM_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTGetRaidTeamRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GET_RAID_TEAM_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GET_RAID_TEAM_RET;
		/// <summary>
		/// This reply holds zero or more team snapshots, and an empty reply decodes to an empty
		/// list.
		/// </summary>
		[ProtoMember(2)] public List<ClientRaidTeamArmy> team { get; } = new List<ClientRaidTeamArmy>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTOptRaidTeamRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_OPT_RAID_TEAM_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_OPT_RAID_TEAM_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// opt is a plain uint here, while the notice uses the RaidTeamNtf enum for its opt.
		/// </summary>
		[ProtoMember(3)] public uint opt { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRaidTeamNtf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// The enum is written as its integer value. charId and dstCharId are ulong values beside
		/// it.
		/// </summary>
		[ProtoMember(3)] public RaidTeamNtf opt { get; set; }
		[ProtoMember(4)] public ulong charId { get; set; }
		[ProtoMember(5)] public ulong dstCharId { get; set; }
		/// <summary>
		/// This is a single nested team snapshot, null when tag 6 is absent.
		/// </summary>
		[ProtoMember(6)] public ClientRaidTeamArmy team { get; set; }
		[ProtoMember(7)] public uint timer { get; set; }
		[ProtoMember(8)] public uint attackCount { get; set; }
		/// <summary>
		/// sources and boxes are separate repeated tags 9 and 10 with the same ClientSource element
		/// type, so each keeps its own entries and order.
		/// </summary>
		[ProtoMember(9)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		[ProtoMember(10)] public List<ClientSource> boxes { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ClientRaidTeamArmy : IExtensible
	{
		[ProtoMember(1)] public uint index { get; set; }
		[ProtoMember(2)] public ulong leaderId { get; set; }
		[ProtoMember(3)] public RaidTeamStatus status { get; set; }
		[ProtoMember(4)] public uint monsterIndex { get; set; }
		/// <summary>
		/// maxhealth, needTime and endTime are uint, capping each at 4294967295. This endTime is
		/// 32-bit, unlike the signed 64-bit times in the shop configuration.
		/// </summary>
		[ProtoMember(5)] public uint maxhealth { get; set; }
		[ProtoMember(6)] public uint needTime { get; set; }
		[ProtoMember(7)] public uint endTime { get; set; }
		[ProtoMember(8)] public uint count { get; set; }
		/// <summary>
		/// player and applyPlayer are separate repeated tags filled with the same
		/// ClientRaidTeamInfo type. Nothing in this class keeps them disjoint.
		/// </summary>
		[ProtoMember(9)] public List<ClientRaidTeamInfo> player { get; } = new List<ClientRaidTeamInfo>();
		[ProtoMember(10)] public List<ClientRaidTeamInfo> applyPlayer { get; } = new List<ClientRaidTeamInfo>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
