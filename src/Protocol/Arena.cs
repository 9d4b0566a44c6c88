/*
 * Declares protobuf-net message contracts for the lobby-to-client replies and notices about mail,
 * expedition battles, robot effects and the arena, plus two nested record types. Each class keeps
 * one private field per wire member, and its public property carries the ProtoMember tag that
 * fixes where that value sits in the encoded stream. The top-level messages start with tag 1, a
 * cmdId that is preset to the class's own PacketDef value. ClientArenaOpponent and FastFightResult
 * have no cmdId and only travel inside the lists of other messages. Every class keeps unknown tags
 * in an extension object, so fields it does not declare survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ReadMail_Ret")]
	public partial class LOBBY2CLIENT_ReadMail_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Backing fields for the read-mail reply. Tags 2 and 3 are marked required, so
		/// protobuf-net writes them even when ret or instanceId is zero.
		/// </summary>
		private uint _ret;
		private ulong _instanceId;
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true, typically when it
		/// meets a tag this class does not declare. Those bytes are kept here and written back out
		/// on serialization.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The initializer matches the DefaultValue on the property below, so a new message reports
		/// its own packet kind without the sender setting it. While cmdId holds that value,
		/// protobuf-net leaves tag 1 out of the output. When tag 1 is absent on read, the
		/// initializer value stays in place, so cmdId still reads back as the same packet kind.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_READMAIL_RET;
		/// <summary>
		/// TwosComplement encodes the enum as a plain varint, not zigzag. A value of 300, for
		/// example, takes two bytes on the wire after the tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_READMAIL_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong instanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
		}
		/// <summary>
		/// The list is readonly and exposed without a setter, so protobuf-net adds decoded
		/// ClientSource entries to this same instance. Deserializing into an object that already
		/// holds items appends to it rather than replacing it. An empty list writes nothing for tag
		/// 4.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSource> _items = new global::System.Collections.Generic.List<ClientSource>();
		[global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSource> items
		{
			get { return _items; }
		}
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through an
		/// IExtensible reference, not through the message type itself.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_DelMail_Ntf")]
	public partial class LOBBY2CLIENT_DelMail_Ntf : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The delete-mail notice carries one required 64-bit instanceId at tag 2, next to the
		/// usual cmdId.
		/// </summary>
		private ulong _instanceId;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_DELMAIL_NTF;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_DELMAIL_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		/// <summary>
		/// A ulong written as a varint can take up to ten bytes when its top bits are set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong instanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_DelMail_Ret")]
	public partial class LOBBY2CLIENT_DelMail_Ret : global::ProtoBuf.IExtensible
	{
		private uint _ret;
		/// <summary>
		/// Unlike the single instanceId in the notice above, this reply holds a list of ids. It is
		/// not marked required, so an empty list adds no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ulong> _instanceId = new global::System.Collections.Generic.List<ulong>();
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_DELMAIL_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_DELMAIL_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Each ulong in the list is a separate varint. A decoder that meets tag 3 several times
		/// appends each value in arrival order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<ulong> instanceId
		{
			get { return _instanceId; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret")]
	public partial class LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Fields for the expedition battle-player reply: a required ret, an optional chapter, two
		/// optional player snapshots, and a required isSkip integer.
		/// </summary>
		private uint _ret;
		private uint _chapterId;
		/// <summary>
		/// Both player references default to null and carry DefaultValue(null), so a missing player
		/// is left off the wire. After decoding, readers must allow for null in either slot.
		/// </summary>
		private ClientBattlePlayer _battle_player;
		private ClientBattlePlayer _enemy_player;
		private uint _isSkip;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// DefaultValue(default(uint)) means a chapterId of 0 is never written. A receiver
		/// therefore cannot tell an explicit 0 from an absent tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
		public uint chapterId
		{
			get { return _chapterId; }
			set { _chapterId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
		public ClientBattlePlayer battle_player
		{
			get { return _battle_player; }
			set { _battle_player = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"enemy_player", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
		public ClientBattlePlayer enemy_player
		{
			get { return _enemy_player; }
			set { _enemy_player = value; }
		}
		/// <summary>
		/// isSkip is a required uint, not a bool. It is always written, even though it comes after
		/// the optional fields by tag number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"isSkip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isSkip
		{
			get { return _isSkip; }
			set { _isSkip = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ExpeditionResult_Ret")]
	public partial class LOBBY2CLIENT_ExpeditionResult_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Expedition result fields. bSweep and iswin are optional bools, so false is omitted,
		/// while ret and isSkip are required and always written.
		/// </summary>
		private uint _ret;
		private uint _chapterId;
		private bool _bSweep;
		private bool _iswin;
		private uint _isSkip;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
		public uint chapterId
		{
			get { return _chapterId; }
			set { _chapterId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bSweep", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool bSweep
		{
			get { return _bSweep; }
			set { _bSweep = value; }
		}
		/// <summary>
		/// The sources list is declared between tags 4 and 6 and takes tag 5. The wire layout
		/// follows the tag numbers, not where members appear in the class, so renumbering a tag
		/// breaks compatibility with existing peers.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
		[global::ProtoBuf.ProtoMember(5, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSource> sources
		{
			get { return _sources; }
		}

		/// <summary>
		/// iswin uses the Default data format, so a true value is written as a single varint byte
		/// of 1 after its tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"iswin", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool iswin
		{
			get { return _iswin; }
			set { _iswin = value; }
		}
		/// <summary>
		/// Tag 7 is required. An isSkip of 0 is still encoded, unlike the optional fields above it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"isSkip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isSkip
		{
			get { return _isSkip; }
			set { _isSkip = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ResetExpedition_Ret")]
	public partial class LOBBY2CLIENT_ResetExpedition_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The reset-expedition reply carries only a required ret and an optional refreshTimes
		/// counter.
		/// </summary>
		private uint _ret;
		private uint _refreshTimes;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// A refreshTimes of 0 is skipped on write and reads back as 0, the field's default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"refreshTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
		public uint refreshTimes
		{
			get { return _refreshTimes; }
			set { _refreshTimes = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetRobotEffect_Ret")]
	public partial class LOBBY2CLIENT_GetRobotEffect_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This message has no ret field. Besides cmdId it carries only the item list of
		/// RobotEffect entries.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GetRobotEffect_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_GetRobotEffect_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		/// <summary>
		/// A fresh instance with an empty item list and the default cmdId encodes to zero bytes,
		/// because tag 1 is omitted at its default and an empty repeated field writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<RobotEffect> _item = new global::System.Collections.Generic.List<RobotEffect>();
		[global::ProtoBuf.ProtoMember(2, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<RobotEffect> item
		{
			get { return _item; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientArenaOpponent")]
	public partial class ClientArenaOpponent : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Arena opponent record, used only as an element of opponentList. All three members are
		/// required, so rank and totalWin are written even when they are 0.
		/// </summary>
		private uint _rank;
		private uint _totalWin;
		private ClientBattlePlayer _battle_player;
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"totalWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint totalWin
		{
			get { return _totalWin; }
			set { _totalWin = value; }
		}
		/// <summary>
		/// Here battle_player is marked required, unlike the optional, null-defaulted player fields
		/// in the battle replies.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ClientBattlePlayer battle_player
		{
			get { return _battle_player; }
			set { _battle_player = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetArenaInfo_Ret")]
	public partial class LOBBY2CLIENT_GetArenaInfo_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Arena info fields. rank and bestRank are optional and omitted when 0, while ret is
		/// required.
		/// </summary>
		private uint _ret;
		private uint _rank;
		private uint _bestRank;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_ARENAINFO_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_GET_ARENAINFO_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
		public uint rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bestRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(uint))]
		public uint bestRank
		{
			get { return _bestRank; }
			set { _bestRank = value; }
		}
		/// <summary>
		/// The formation ids are a repeated uint at tag 5. IsPacked is not set, so each element is
		/// written with its own tag and varint.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _formation = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(5, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> formation
		{
			get { return _formation; }
		}

		/// <summary>
		/// Assist formation ids use tag 6 and the same unpacked uint encoding as formation. The two
		/// lists are independent and may differ in length.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _assit_formation = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(6, Name = @"assit_formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> assit_formation
		{
			get { return _assit_formation; }
		}

		/// <summary>
		/// Opponents are embedded ClientArenaOpponent messages. Each element is written as a
		/// length-prefixed nested message at tag 7 and decoded in arrival order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientArenaOpponent> _opponentList = new global::System.Collections.Generic.List<ClientArenaOpponent>();
		[global::ProtoBuf.ProtoMember(7, Name = @"opponentList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientArenaOpponent> opponentList
		{
			get { return _opponentList; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ChallengeArena_Ret")]
	public partial class LOBBY2CLIENT_ChallengeArena_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The challenge reply pairs a required ret with an items list and two optional player
		/// snapshots.
		/// </summary>
		private uint _ret;
		private ClientBattlePlayer _battle_player;
		private ClientBattlePlayer _enemy_player;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// items takes tag 3, ahead of the player fields at tags 4 and 5. Like the other readonly
		/// lists, decoding appends to the existing instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSource> _items = new global::System.Collections.Generic.List<ClientSource>();
		[global::ProtoBuf.ProtoMember(3, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSource> items
		{
			get { return _items; }
		}

		/// <summary>
		/// Declaring DefaultValue(null) lets protobuf-net skip a null player rather than writing an
		/// empty nested message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
		public ClientBattlePlayer battle_player
		{
			get { return _battle_player; }
			set { _battle_player = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"enemy_player", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
		public ClientBattlePlayer enemy_player
		{
			get { return _enemy_player; }
			set { _enemy_player = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ChallengeArenaReward")]
	public partial class LOBBY2CLIENT_ChallengeArenaReward : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Challenge reward fields. Unlike most messages here, every scalar, including isWin, is
		/// required.
		/// </summary>
		private uint _ret;
		private uint _newRank;
		private uint _lastBestRank;
		private uint _coinDiamond;
		private bool _isWin;
		private uint _isSkip;
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The message name has no _Ret suffix, but it still presets cmdId to its own PacketDef
		/// value and omits tag 1 while cmdId holds it.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_REWARD;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_REWARD)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"newRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint newRank
		{
			get { return _newRank; }
			set { _newRank = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"lastBestRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint lastBestRank
		{
			get { return _lastBestRank; }
			set { _lastBestRank = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"coinDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint coinDiamond
		{
			get { return _coinDiamond; }
			set { _coinDiamond = value; }
		}
		/// <summary>
		/// Reward items sit at tag 6, between the required coinDiamond at tag 5 and isWin at tag 7.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSource> _items = new global::System.Collections.Generic.List<ClientSource>();
		[global::ProtoBuf.ProtoMember(6, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSource> items
		{
			get { return _items; }
		}
		/// <summary>
		/// Because isWin is required here, a false result is written explicitly as 0. The optional
		/// iswin of the expedition result leaves false off the wire instead.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"isWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isWin
		{
			get { return _isWin; }
			set { _isWin = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"isSkip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isSkip
		{
			get { return _isSkip; }
			set { _isSkip = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ResetArena_Ret")]
	public partial class LOBBY2CLIENT_ResetArena_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The reset-arena reply has a required ret and type plus an opponent list.
		/// </summary>
		private uint _ret;
		private uint _type;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_RESET_ARENA_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_RESET_ARENA_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// type is required, so a value of 0 is still sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// The refreshed opponents reuse the ClientArenaOpponent record at tag 4. An empty list
		/// produces no tag 4 entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientArenaOpponent> _opponentList = new global::System.Collections.Generic.List<ClientArenaOpponent>();
		[global::ProtoBuf.ProtoMember(4, Name = @"opponentList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientArenaOpponent> opponentList
		{
			get { return _opponentList; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ChangeArenaDefence_Ret")]
	public partial class LOBBY2CLIENT_ChangeArenaDefence_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The defence-change reply carries a required ret and the formation ids at tag 3.
		/// </summary>
		private uint _ret;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHANGE_ARENA_DEFENCE_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_CHANGE_ARENA_DEFENCE_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// The formation is an unpacked repeated uint. A decoded message holds the ids in the order
		/// their tags arrived.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _formation = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(3, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> formation
		{
			get { return _formation; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FastFightResult")]
	public partial class FastFightResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Result of one fast fight, carried only inside the items list of the fast-fight reply,
		/// which is why it has no cmdId.
		/// </summary>
		private uint _ret;
		private bool _iswin;
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// iswin is optional, so a lost fight, where the value is false, adds nothing to the nested
		/// message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"iswin", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool iswin
		{
			get { return _iswin; }
			set { _iswin = value; }
		}
		/// <summary>
		/// Each fight result has its own sources list, so rewards are grouped per fight and not
		/// merged across the whole reply.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
		[global::ProtoBuf.ProtoMember(3, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSource> sources
		{
			get { return _sources; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ArenaFastFight_Ret")]
	public partial class LOBBY2CLIENT_ArenaFastFight_Ret : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The fast-fight reply holds a required ret, the per-fight results, and an optional isboss
		/// flag.
		/// </summary>
		private uint _ret;
		private bool _isboss;
		private global::ProtoBuf.IExtension extensionObject;
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ARENAFASTFIGHT_RET;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_ARENAFASTFIGHT_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		/// <summary>
		/// Each element is a full FastFightResult written as a length-prefixed nested message at
		/// tag 3. Two fights, for example, produce two tag 3 entries in order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FastFightResult> _items = new global::System.Collections.Generic.List<FastFightResult>();
		[global::ProtoBuf.ProtoMember(3, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FastFightResult> items
		{
			get { return _items; }
		}

		/// <summary>
		/// isboss is omitted when false, so receivers read a missing tag 4 as false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"isboss", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool isboss
		{
			get { return _isboss; }
			set { _isboss = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
