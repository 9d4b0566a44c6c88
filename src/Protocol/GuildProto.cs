/*
 * Declares the guild request contracts and the larger set of LOBBY2CLIENT guild replies and
 * notifications, followed by the nested types that make up territory data. Replies usually open
 * with a uint ret at tag 2. They then carry either single nested messages, which stay null when
 * absent, or get-only lists, which are never null and are filled by appending. GuildTerritoryInfo
 * holds GuildTerritoryChapter entries, each with its own sources and @event lists, so decoding one
 * territory reply builds that whole tree in one pass.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_AttackGuildWarEnemyResult_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ;
		/// <summary>
		/// iswin false cannot be told apart from a missing field; both read back as false.
		/// </summary>
		[ProtoMember(2)] public bool iswin { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_AttackGuildWarEnemy_Req : IExtensible
	{
		/// <summary>
		/// No payload: apart from its normally omitted command constant, this request serializes to
		/// nothing.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ;
		/// <summary>
		/// guildid is a 32-bit uint written as a varint.
		/// </summary>
		[ProtoMember(2)] public uint guildid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENTGetPrizeRet : IExtensible
	{
		/// <summary>
		/// choose is an ePrizeGet enum written as its integer value, para is an untyped uint, and
		/// sources lists ClientSource entries that follow them in tag order.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GET_PRIZE_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GET_PRIZE_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public ePrizeGet choose { get; set; }
		[ProtoMember(4)] public uint para { get; set; }
		[ProtoMember(5)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ApplyGuildRespond_Ret : IExtensible
	{
		/// <summary>
		/// ApplyGuildRespond_Ret and ApplyGuild_Ret share the same single-ret layout, so identical
		/// ret values produce identical bytes.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_APPLYGUILDRESPOND_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_APPLYGUILDRESPOND_RET;
		/// <summary>
		/// If ret is 0 and cmdId holds its default, the whole message can serialize to zero bytes,
		/// and reading zero bytes yields ret 0.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ApplyGuild_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_APPLYGUILD_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_APPLYGUILD_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_AttackGuildMapResult_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// sources is a list of embedded ClientSource messages, each written as its own
		/// length-prefixed entry under tag 3.
		/// </summary>
		[ProtoMember(3)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_AttackGuildMap_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ATTACKGUILDMAP_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ATTACKGUILDMAP_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// attacked_times is a uint counter. battle_player is a single nested message that stays
		/// null when its field is absent, so code reading this class must allow for null before
		/// dereferencing it.
		/// </summary>
		[ProtoMember(3)] public uint attacked_times { get; set; }
		[ProtoMember(4)] public ClientBattlePlayer battle_player { get; set; }
		/// <summary>
		/// monster is a get-only list whose elements keep their wire order.
		/// </summary>
		[ProtoMember(5)] public List<GuildMapMonster> monster { get; } = new List<GuildMapMonster>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Opens with the same ret and attacked_times as AttackGuildMap_Ret, but ends with a
		/// sources list instead of a player and monsters.
		/// </summary>
		[ProtoMember(3)] public uint attacked_times { get; set; }
		[ProtoMember(4)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_CreateGuild_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_CREATEGUILD_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_CREATEGUILD_RET;
		/// <summary>
		/// A single uint ret is the whole payload.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildApplyList_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDAPPLYLIST_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDAPPLYLIST_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// member holds applicants as ClientGuildMember entries, the same element type
		/// GetGuildMemberList_Ret uses, so the two replies have identical layouts.
		/// </summary>
		[ProtoMember(3)] public List<ClientGuildMember> member { get; } = new List<ClientGuildMember>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildList_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDLIST_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDLIST_RET;
		/// <summary>
		/// page and totalpage are independent uints; nothing here keeps page from exceeding
		/// totalpage, and items holds only the entries sent with this reply.
		/// </summary>
		[ProtoMember(2)] public uint page { get; set; }
		[ProtoMember(3)] public uint totalpage { get; set; }
		[ProtoMember(4)] public List<ClientGuildInfo> items { get; } = new List<ClientGuildInfo>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildMapRewardList_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET;
		/// <summary>
		/// Unlike most replies here it has no ret field, so its only payload is the item list,
		/// which may be empty.
		/// </summary>
		[ProtoMember(2)] public List<GuildMapItem> item { get; } = new List<GuildMapItem>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildMemberList_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERLIST_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDMEMBERLIST_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// Decoding into a fresh instance gives a list holding only the received members. Decoding
		/// into an instance that already has entries appends to them rather than replacing them.
		/// </summary>
		[ProtoMember(3)] public List<ClientGuildMember> member { get; } = new List<ClientGuildMember>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildRitual7DayReward_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET;
		/// <summary>
		/// Carries only ret; an empty payload reads back as ret 0.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildRitualRateReward_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// ret is followed by the granted sources; an empty sources list writes nothing for tag 3.
		/// </summary>
		[ProtoMember(3)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildState_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDSTATE_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDSTATE_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// item uses ClientGuildState, the same element type as GuildState_Ntf below, which carries
		/// the list without a ret.
		/// </summary>
		[ProtoMember(3)] public List<ClientGuildState> item { get; } = new List<ClientGuildState>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetGuildTerritoryInfo_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// info is null unless its field was present in the received bytes; a present but empty
		/// GuildTerritoryInfo still yields a non-null instance with empty lists.
		/// </summary>
		[ProtoMember(3)] public GuildTerritoryInfo info { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildApply_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDAPPLY_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDAPPLY_NTF;
		/// <summary>
		/// apply is a single nested ClientGuildMember and is null when not sent.
		/// </summary>
		[ProtoMember(2)] public ClientGuildMember apply { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildInfo_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDINFO_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDINFO_NTF;
		/// <summary>
		/// info is nullable in the same way; a reader that dereferences it without a check throws
		/// on a message that omitted it.
		/// </summary>
		[ProtoMember(2)] public ClientGuildInfo info { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildMapInfo_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDMAPINFO_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDMAPINFO_NTF;
		/// <summary>
		/// Wraps one GuildMapInfo; no ret field is defined.
		/// </summary>
		[ProtoMember(2)] public GuildMapInfo info { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildMember_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDMEMBER_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDMEMBER_NTF;
		/// <summary>
		/// Wraps one ClientGuildMember in tag 2, the same shape as GuildApply_Ntf, so their bytes
		/// match for the same member.
		/// </summary>
		[ProtoMember(2)] public ClientGuildMember member { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildRitual_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDRITUAL_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDRITUAL_NTF;
		/// <summary>
		/// data is a single ClientGuildRitual and is null when absent.
		/// </summary>
		[ProtoMember(2)] public ClientGuildRitual data { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildRitual_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDRITUAL_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDRITUAL_RET;
		/// <summary>
		/// Only ret; as with the other single-ret replies, 0 and absent read back the same.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildState_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDSTATE_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDSTATE_NTF;
		/// <summary>
		/// The notification counterpart of the state list; each decoded ClientGuildState is
		/// appended in wire order.
		/// </summary>
		[ProtoMember(2)] public List<ClientGuildState> item { get; } = new List<ClientGuildState>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildTechnology_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDTECHNOLOGY_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDTECHNOLOGY_NTF;
		/// <summary>
		/// data is a single ClientGuildTechnology and is null when absent.
		/// </summary>
		[ProtoMember(2)] public ClientGuildTechnology data { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildWarEndMsg_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDWARENDMSG_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDWARENDMSG_NTF;
		/// <summary>
		/// msg is a list of ClientGuildWarEndMsg, while GuildWarEndPlayerMsg_Ntf below carries
		/// exactly one of the same type under the same tag.
		/// </summary>
		[ProtoMember(2)] public List<ClientGuildWarEndMsg> msg { get; } = new List<ClientGuildWarEndMsg>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildWarEndPlayerMsg_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF;
		/// <summary>
		/// A single message instead of a list: if several tag-2 entries arrive, protobuf merges
		/// them into one instance rather than collecting them.
		/// </summary>
		[ProtoMember(2)] public ClientGuildWarEndMsg msg { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GuildWarMsg_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GUILDWARMSG_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GUILDWARMSG_NTF;
		/// <summary>
		/// msg lists ClientGuildWarMsg entries; an empty list and an absent field read back the
		/// same.
		/// </summary>
		[ProtoMember(2)] public List<ClientGuildWarMsg> msg { get; } = new List<ClientGuildWarMsg>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ModifyGuildText_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_MODIFYGUILDTEXT_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_MODIFYGUILDTEXT_RET;
		/// <summary>
		/// The ModifyGuildText, OperateGuildMember and SelectGuildChapter replies each carry just
		/// ret and share one byte layout.
		/// </summary>
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_OperateGuildMember_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_OPERATEGUILDMEMBER_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_OPERATEGUILDMEMBER_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_QuitGuild_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_QUITGUILD_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_QUITGUILD_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		/// <summary>
		/// type follows ret as an extra uint whose values this contract does not constrain.
		/// </summary>
		[ProtoMember(3)] public uint type { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_SelectGuildChapter_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SELECTGUILDCHAPTER_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SELECTGUILDCHAPTER_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_ShowGuildMapRewardList_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET;
		/// <summary>
		/// Unlike GetGuildMapRewardList_Ret, which lists GuildMapItem, this reply lists
		/// ClientSource entries and also has no ret.
		/// </summary>
		[ProtoMember(2)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class GuildMemberTerritoryInfo : IExtensible
	{
		/// <summary>
		/// An element type without a command constant: a 64-bit charid, a UTF-8 name that is not
		/// written when null, and four uint fields.
		/// </summary>
		[ProtoMember(1)] public ulong charid { get; set; }
		[ProtoMember(2)] public string name { get; set; }
		[ProtoMember(3)] public uint level { get; set; }
		[ProtoMember(4)] public uint photo { get; set; }
		/// <summary>
		/// territoryCount and territoryRiotCount are separate counts, and nothing here relates one
		/// to the other.
		/// </summary>
		[ProtoMember(5)] public uint territoryCount { get; set; }
		[ProtoMember(6)] public uint territoryRiotCount { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class GuildTerritoryChapter : IExtensible
	{
		/// <summary>
		/// One chapter entry holds four uints followed by two lists; begin_time is 32-bit, so any
		/// value it holds must fit in a uint.
		/// </summary>
		[ProtoMember(1)] public uint chapter_id { get; set; }
		/// <summary>
		/// hero_id links the chapter to a hero only by number; no lookup happens here.
		/// </summary>
		[ProtoMember(2)] public uint hero_id { get; set; }
		[ProtoMember(3)] public uint begin_time { get; set; }
		[ProtoMember(4)] public uint source_rate { get; set; }
		[ProtoMember(5)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		/// <summary>
		/// The @ prefix only lets the C# keyword event be used as an identifier; the property is
		/// named event, and on the wire only tag 6 matters.
		/// </summary>
		[ProtoMember(6)] public List<GuildTerritoryEvent> @event { get; } = new List<GuildTerritoryEvent>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class GuildTerritoryEventUpdate : IExtensible
	{
		/// <summary>
		/// Declares no members, so it serializes to zero bytes; any fields it receives are kept
		/// only in the extension object and written back out unchanged.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class GuildTerritoryInfo : IExtensible
	{
		/// <summary>
		/// passed_chapterid is a single uint alongside the chapter list; the list keeps wire order,
		/// and no sorting or uniqueness by chapter_id is applied.
		/// </summary>
		[ProtoMember(1)] public uint passed_chapterid { get; set; }
		[ProtoMember(2)] public List<GuildTerritoryChapter> item { get; } = new List<GuildTerritoryChapter>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
