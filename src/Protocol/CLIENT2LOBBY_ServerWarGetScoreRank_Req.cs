/*
 * Defines a client-to-lobby request whose only payload is an optional charid. When charid is 0 the
 * message carries no bytes, because the packet code is at its default too.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarGetScoreRank_Req")]
	public partial class CLIENT2LOBBY_ServerWarGetScoreRank_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarGetScoreRank_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Optional with default 0. Setting 1 writes 0x10 0x01, while leaving it at 0 writes
		/// nothing, and the reader sees 0 either way.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Keeps fields from newer senders that this type does not declare, so they pass through a
		/// re-encode.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
