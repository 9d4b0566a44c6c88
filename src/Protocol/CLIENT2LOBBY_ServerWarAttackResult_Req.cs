/*
 * Sends a client-to-lobby request with a required iswin flag, a required isSkip number and an
 * optional self_charid. The two required fields are written on every send, whereas self_charid
 * appears only when non-zero.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarAttackResult_Req")]
	public partial class CLIENT2LOBBY_ServerWarAttackResult_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarAttackResult_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private bool _iswin;
		/// <summary>
		/// Required bool, so a loss is sent explicitly as 0x10 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool iswin
		{
			get { return _iswin; }
			set { _iswin = value; }
		}
		private uint _isSkip;
		/// <summary>
		/// isSkip is a uint varint, not a bool, so any unsigned value fits. Being required, 0 is
		/// still sent as 0x18 0x00, and 1 as 0x18 0x01.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isSkip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isSkip
		{
			get { return _isSkip; }
			set { _isSkip = value; }
		}
		private ulong _self_charid;
		/// <summary>
		/// Optional with default 0. An unset value sends no bytes and a missing field 4 decodes as
		/// 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"self_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong self_charid
		{
			get { return _self_charid; }
			set { _self_charid = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Holds fields the receiver did not recognize so that a decode and re-encode round trip
		/// does not lose them.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
