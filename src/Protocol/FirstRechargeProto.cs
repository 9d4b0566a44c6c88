/*
 * Declares one request contract whose only payload is the uint choose, written after the tag-1
 * command constant; a choose of 0 reads back the same as an omitted one.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBYContinueChargeChooseReq : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ;
		[ProtoMember(2)] public uint choose { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
