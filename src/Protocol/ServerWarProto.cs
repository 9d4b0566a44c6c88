/*
 * Server war messages: two client requests for fight and score info, and lobby replies for an
 * attack, its result, two rankings and an enemy refresh. Every reply leads with a uint ret at tag
 * 2, and the player data reuses ClientServerWarPlayer, either as a self/enemy pair or as lists.
 * The two requests carry only cmdId, and that field matches its DefaultValue.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ServerWarGetFightInfo_Req : IExtensible
	{
		/// <summary>
		/// With cmdId omitted as a default and no extension data, the serialized body is empty. The
		/// packet type therefore cannot be recovered from these bytes alone.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ServerWarGetScoreInfo_Req : IExtensible
	{
		/// <summary>
		/// This request has the same empty-body shape as the fight info request.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerWarAttackResult_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// iswin is a bool, while isSkip is a uint. Both are omitted on the wire when false or
		/// zero.
		/// </summary>
		[ProtoMember(3)] public bool iswin { get; set; }
		[ProtoMember(4)] public uint isSkip { get; set; }
		/// <summary>
		/// Reward entries are appended in wire order to this preset list, so it is empty, never
		/// null, when none are sent.
		/// </summary>
		[ProtoMember(5)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerWarAttack_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// self and enemy are separate nested messages, and each stays null if its tag is left out.
		/// </summary>
		[ProtoMember(3)] public ClientServerWarPlayer self { get; set; }
		[ProtoMember(4)] public ClientServerWarPlayer enemy { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerWarGetFightRank_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// The fight rank and score rank replies share one shape: a ret plus a repeated
		/// ClientServerWarPlayer list at tag 3, kept in wire order.
		/// </summary>
		[ProtoMember(3)] public List<ClientServerWarPlayer> item { get; } = new List<ClientServerWarPlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerWarGetScoreRank_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public List<ClientServerWarPlayer> item { get; } = new List<ClientServerWarPlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ServerWarRefreshEnemy_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Unlike the attack reply, enemy here is a list, so a refresh may return several entries
		/// or none.
		/// </summary>
		[ProtoMember(3)] public List<ClientServerWarPlayer> enemy { get; } = new List<ClientServerWarPlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
