/*
 * Defines a client-to-lobby request that holds only its packet code. While that code is left at
 * its default it serializes to an empty message.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_SearchTombGo_Req")]
	public partial class CLIENT2LOBBY_SearchTombGo_Req : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net calls this constructor when decoding, after which cmdId already holds this
		/// request's code.
		/// </summary>
		public CLIENT2LOBBY_SearchTombGo_Req() {}
		
		/// <summary>
		/// Changing this initializer without changing the DefaultValue below would cause the new
		/// value to be written on every send.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SEARCHTOMBGO_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SEARCHTOMBGO_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
