/*
 * Sign-in requests: a plain sign-in carrying a sign type, and a VIP reward claim naming the sign
 * day.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using ProtoBuf;

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_GetVipSignInReward_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_GET_VIPSIGNIN_REWARD_REQ;
		/// <summary>
		/// signDay is a uint. Day zero is not written and reads back as zero, so zero and absent
		/// look the same.
		/// </summary>
		[ProtoMember(2)] public uint signDay { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract]
	public class CLIENT2LOBBY_SignIn_Req : IExtensible
	{
		[ProtoMember(1), DefaultValue(PacketDef.CLIENT2LOBBY_SIGNIN_REQ)] public PacketDef cmdId { get; set; } = PacketDef.CLIENT2LOBBY_SIGNIN_REQ;
		/// <summary>
		/// signType is likewise omitted when zero.
		/// </summary>
		[ProtoMember(2)] public uint signType { get; set; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
