/*
 * Represents a client-to-lobby request identified only by its packet code in field 1, with no
 * other data.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetSecretHoleInfo_Req")]
	public partial class CLIENT2LOBBY_GetSecretHoleInfo_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_GetSecretHoleInfo_Req() {}
		
		/// <summary>
		/// The starting value equals the DefaultValue attribute, so protobuf-net skips field 1 and
		/// a fresh instance serializes to zero bytes. Assigning another PacketDef makes the field
		/// appear on the wire.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETSECRETHOLEINFO_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETSECRETHOLEINFO_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Keeps unrecognized fields from an incoming message so that a round trip through this
		/// type does not drop them.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
