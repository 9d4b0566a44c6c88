/*
 * Declares a request that carries a list of robotid values, and a RobotEffect type that pairs an
 * id with an effect as two uints; RobotEffect has no command constant of its own.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetRobotEffect_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GETROBOTEFFECT_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GETROBOTEFFECT_REQ;
		/// <summary>
		/// An empty robotid list writes no elements; the ids keep the order they were added in.
		/// </summary>
		[ProtoMember(2)] public List<uint> robotid { get; } = new List<uint>();
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class RobotEffect : IExtensible
	{
		[ProtoMember(1)] public uint id { get; set; }
		[ProtoMember(2)] public uint effect { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
