/*
 * Defines two protobuf-net wire messages: a hero request sent to the lobby and a fashion result
 * sent back to the client. Each carries its packet id in field 1 and keeps unknown fields in an
 * extension object, so those fields survive a read followed by a rewrite.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_HeroEvolution_Req : IExtensible
	{
		/// <summary>
		/// The initializer matches DefaultValue, so protobuf-net does not write this field, and a
		/// reader gets the id back from the initializer.
		/// </summary>
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_HERO_EVOLUTION_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_HERO_EVOLUTION_REQ;
		[ProtoMember(2)] public uint templateId { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class LOBBY2CLIENT_PutFashion_Ret : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.LOBBY2CLIENT_PUTFASHION_RET)] public PacketDef cmdId { get; set; } = PacketDef.LOBBY2CLIENT_PUTFASHION_RET;
		[ProtoMember(2)] public uint ret { get; set; }
		[ProtoMember(3)] public uint heroId { get; set; }
		[ProtoMember(4)] public uint flag { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
