/*
 * Represents a client-to-lobby request holding just an optional charid beside the packet code.
 * With both left at their defaults it serializes to nothing.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarRefreshEnemy_Req")]
	public partial class CLIENT2LOBBY_ServerWarRefreshEnemy_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarRefreshEnemy_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ;
		/// <summary>
		/// The initial code equals the DefaultValue, so it is skipped on the wire and restored from
		/// this initializer on decode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Written only when non-zero, under key 0x10. A reader that gets no field 2 keeps 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Stores unknown fields met during decode and writes them back on the next encode.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
