/*
 * Treasure rob messages: opening a box and combining pieces by treasure index, listing players to
 * rob for a treasure item, starting and ending a rob battle, and using a special item. Start and
 * end each come as a request/reply pair. The start reply repeats opt, treasureId and itemId from
 * its request, and the end reply repeats opt, itemId, iswin and isSkip. The end reply also carries
 * prizes as RobPrize groups, each split into a base list and a show list.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRobOpenBoxReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ROB_OPEN_BOX_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ROB_OPEN_BOX_REQ;
		/// <summary>
		/// treasureIndex is tag 2 here, as in the combine request, while the rob messages name the
		/// treasure with treasureId instead.
		/// </summary>
		[ProtoMember(2)] public uint treasureIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRobPlayerReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ROBPLAYER_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ROBPLAYER_REQ;
		/// <summary>
		/// treasureId and itemId together form the request. The reply returns a list of
		/// ClientBattlePlayer.
		/// </summary>
		[ProtoMember(2)] public uint treasureId { get; set; }
		[ProtoMember(3)] public uint itemId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRobTreasureBattleEndReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ;
		/// <summary>
		/// opt, treasureId and itemId come first, at tags 2 to 4. The outcome flags follow at tags
		/// 5 and 6.
		/// </summary>
		[ProtoMember(2)] public uint opt { get; set; }
		[ProtoMember(3)] public uint treasureId { get; set; }
		[ProtoMember(4)] public uint itemId { get; set; }
		/// <summary>
		/// iswin and isSkip are uint values here, not bool as in the server war result, so any
		/// nonzero value survives the trip unchanged.
		/// </summary>
		[ProtoMember(5)] public uint iswin { get; set; }
		[ProtoMember(6)] public uint isSkip { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYRobTreasureBattleStartReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ;
		[ProtoMember(2)] public uint opt { get; set; }
		/// <summary>
		/// charId is the only ulong in the start request, and the reply does not repeat it. The
		/// reply returns the two battle sides instead.
		/// </summary>
		[ProtoMember(3)] public ulong charId { get; set; }
		[ProtoMember(4)] public uint treasureId { get; set; }
		[ProtoMember(5)] public uint itemId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYTreasureCombineReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_TREASURE_COMBINE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_TREASURE_COMBINE_REQ;
		/// <summary>
		/// This is the same index field as the open box request. Zero is omitted and reads back as
		/// zero.
		/// </summary>
		[ProtoMember(2)] public uint treasureIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYUseItemSpecialReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ;
		/// <summary>
		/// choose is an eUseItem enum written as its integer value, next to a uint value. The reply
		/// carries only a ret.
		/// </summary>
		[ProtoMember(2)] public eUseItem choose { get; set; }
		[ProtoMember(3)] public uint value { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRobOpenBoxRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Items from the opened box are appended in wire order, so the list is empty, never null,
		/// when none are sent.
		/// </summary>
		[ProtoMember(3)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRobPlayerRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ROBPLAYER_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ROBPLAYER_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// The players arrive as repeated tag 3 entries. An empty list decodes as empty, not null.
		/// </summary>
		[ProtoMember(3)] public List<ClientBattlePlayer> player { get; } = new List<ClientBattlePlayer>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRobTreasureBattleEndRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public uint opt { get; set; }
		[ProtoMember(4)] public uint itemId { get; set; }
		/// <summary>
		/// The end reply drops treasureId but repeats opt, itemId and both uint flags from the
		/// request.
		/// </summary>
		[ProtoMember(5)] public uint iswin { get; set; }
		[ProtoMember(6)] public uint isSkip { get; set; }
		/// <summary>
		/// Each RobPrize holds its own base and show lists, so a reply can carry several prize
		/// groups.
		/// </summary>
		[ProtoMember(7)] public List<RobPrize> prize { get; } = new List<RobPrize>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTRobTreasureBattleStartRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public uint opt { get; set; }
		[ProtoMember(4)] public uint treasureId { get; set; }
		[ProtoMember(5)] public uint itemId { get; set; }
		/// <summary>
		/// battle_player and enemy_player are two nested snapshots, and each is null if its tag is
		/// missing.
		/// </summary>
		[ProtoMember(6)] public ClientBattlePlayer battle_player { get; set; }
		[ProtoMember(7)] public ClientBattlePlayer enemy_player { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTTreasureCombineRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// The combine reply repeats the treasureIndex sent in the request.
		/// </summary>
		[ProtoMember(3)] public uint treasureIndex { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTUseItemSpecialRet : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET;
		/// <summary>
		/// ret is the reply's only field, omitted when zero.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class RobPrize : IExtensible
	{
		/// <summary>
		/// The property is named base. The @ only lets C# accept a keyword as an identifier, and
		/// the wire uses tag 1, not the name.
		/// </summary>
		[ProtoMember(1)] public List<ClientSource> @base { get; } = new List<ClientSource>();
		/// <summary>
		/// show is a second, independent list at tag 2 with the same element type. Both lists start
		/// empty and are appended to on reading.
		/// </summary>
		[ProtoMember(2)] public List<ClientSource> show { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
