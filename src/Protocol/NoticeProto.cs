/*
 * Defines the notice messages: a client request for a notice item by id, the lobby's result
 * listing sources, and a push notification holding ClientNoticeInfo records. ClientNoticeInfo has
 * no packet id field, and the notification embeds each one as a length-delimited entry of its
 * field 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetNoticeItem_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETNOTICEITEM_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETNOTICEITEM_REQ;
		[ProtoMember(2)] public uint id { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_GetNoticeItem_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_GETNOTICEITEM_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_GETNOTICEITEM_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public List<ClientSource> sources { get; } = new List<ClientSource>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_Notice_Ntf : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_NOTICE_NTF)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_NOTICE_NTF;
		/// <summary>
		/// Each element becomes its own field-2 record, tag byte 0x12 followed by the element's
		/// length, so three notices give three such records in list order.
		/// </summary>
		[ProtoMember(2)] public List<ClientNoticeInfo> item { get; } = new List<ClientNoticeInfo>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ClientNoticeInfo : IExtensible
	{
		[ProtoMember(1)] public uint id { get; set; }
		[ProtoMember(2)] public eNoticeType type { get; set; }
		[ProtoMember(3)] public uint charid { get; set; }
		/// <summary>
		/// A null string is left out of the output, so the reader's property stays unset.
		/// </summary>
		[ProtoMember(4)] public string playername { get; set; }
		[ProtoMember(5)] public uint playerstar { get; set; }
		[ProtoMember(6)] public uint reason { get; set; }
		[ProtoMember(7)] public uint templateid { get; set; }
		[ProtoMember(8)] public uint wordsid { get; set; }
		[ProtoMember(9)] public uint value { get; set; }
		/// <summary>
		/// Repeated strings: each entry is written separately with tag 0x52, since field 10 with
		/// wire type 2 gives (10 &lt;&lt; 3) | 2 = 82.
		/// </summary>
		[ProtoMember(10)] public List<string> str { get; } = new List<string>();
		/// <summary>
		/// Field 11 still fits a one-byte tag, (11 &lt;&lt; 3) | 0 = 0x58, and a false value is
		/// omitted as the default.
		/// </summary>
		[ProtoMember(11)] public bool hasitem { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
