/*
 * Encodes a client-to-lobby request with a required isclose flag and an optional charid after the
 * packet code. isclose is written on every send, whereas charid appears only when non-zero.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerTeamClose_Req")]
	public partial class CLIENT2LOBBY_ServerTeamClose_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerTeamClose_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERTEAMCLOSE_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERTEAMCLOSE_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private bool _isclose;
		/// <summary>
		/// Required, so both true and false reach the wire: false as 0x10 0x00 and true as 0x10
		/// 0x01.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isclose", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isclose
		{
			get { return _isclose; }
			set { _isclose = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Optional with default 0. A value of 5 is written as 0x18 0x05, while 0 adds no bytes and
		/// decodes back to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Preserves unknown fields from a received message so that re-encoding keeps them.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
