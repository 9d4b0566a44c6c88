/*
 * Quest commit requests: one commits a single quest by id, the other commits all quests of one
 * show kind at once.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_CommitQuestAllReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ;
		// The kind of quests taken (config/task Show), which the reply names again.
		[ProtoMember(2)] public uint show { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_CommitQuestReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_COMMIT_QUEST_REQ;
		/// <summary>
		/// questid is a uint varint. A zero id is omitted and decodes as zero, so the receiver sees
		/// no difference from an absent field.
		/// </summary>
		[ProtoMember(2)] public uint questid { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
