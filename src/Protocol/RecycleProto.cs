/*
 * A resolve request sends a list of items, each giving a resolve type, an id and a count.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_ResolveReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_RESOLVEREQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_RESOLVEREQ;
		/// <summary>
		/// An empty list sends no tag 2 entries at all. When read, entries are appended in wire
		/// order to this preset list, so it is never null.
		/// </summary>
		[ProtoMember(2)] public List<ResolveItem> items { get; } = new List<ResolveItem>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class ResolveItem : IExtensible
	{
		[ProtoMember(1)] public EResolveType type { get; set; }
		[ProtoMember(2)] public ulong id { get; set; }
		[ProtoMember(3)] public uint num { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
