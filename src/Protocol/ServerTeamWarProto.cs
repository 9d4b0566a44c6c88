/*
 * Lobby-to-client notices and replies for a server team: position changes, closing, ready toggles,
 * invites, operation results, the player list and members leaving. Replies carry a uint ret, while
 * notices carry state keyed by a member or team id. Each follows the same pattern: a preset cmdId
 * at tag 1, which is omitted when it equals its default, plus an extension store.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamChangePos_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF;
		/// <summary>
		/// Position entries arrive as repeated tag 2. A notice with no entries decodes to an empty
		/// list, not null.
		/// </summary>
		[ProtoMember(2)] public List<ServerTeamPos> item { get; } = new List<ServerTeamPos>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamClose_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMCLOSE_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMCLOSE_NTF;
		/// <summary>
		/// Only true travels on the wire, because false is the default and is omitted. A close
		/// notice without tag 2 therefore reads as not closed.
		/// </summary>
		[ProtoMember(2)] public bool isclose { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamDoReady_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMDOREADY_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMDOREADY_NTF;
		/// <summary>
		/// memberid names the member whose ready flag is sent, and isready is that flag. A notice
		/// with isready false carries only memberid.
		/// </summary>
		[ProtoMember(2)] public ulong memberid { get; set; }
		[ProtoMember(3)] public bool isready { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamInviteFriend_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET;
		/// <summary>
		/// ret is the invite reply's only field. A zero is omitted and reads back as zero.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamInvited_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMINVITED_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMINVITED_NTF;
		[ProtoMember(2)] public uint teamid { get; set; }
		/// <summary>
		/// name is a protobuf string, encoded as UTF-8. A null name is not written and stays null
		/// on reading.
		/// </summary>
		[ProtoMember(3)] public string name { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamOp_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMOP_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMOP_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// type records which EServerTeamOpType this ret belongs to, so one reply class serves
		/// every operation. teamid rides alongside.
		/// </summary>
		[ProtoMember(3)] public EServerTeamOpType type { get; set; }
		[ProtoMember(4)] public uint teamid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamPlayers_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF;
		/// <summary>
		/// The team's players arrive as repeated tag 2 entries, appended in wire order.
		/// </summary>
		[ProtoMember(2)] public List<ClientServerTeamPlayer> item { get; } = new List<ClientServerTeamPlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerTeamQuit_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMQUIT_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERTEAMQUIT_NTF;
		[ProtoMember(2)] public ulong quitid { get; set; }
		[ProtoMember(3)] public bool iskick { get; set; }
		/// <summary>
		/// quitid and newleaderpos are omitted when zero, so a receiver cannot tell a zero from an
		/// absent field. iskick false is omitted the same way.
		/// </summary>
		[ProtoMember(4)] public uint newleaderpos { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
