/*
 * Declares a payload-free client-to-lobby request, made up of nothing but the packet code, which
 * protobuf-net omits while it holds its default.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_OpenSecretHoleBox_Req")]
	public partial class CLIENT2LOBBY_OpenSecretHoleBox_Req : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Needed by protobuf-net to create the object during deserialization; the field
		/// initializers still apply before any bytes are read.
		/// </summary>
		public CLIENT2LOBBY_OpenSecretHoleBox_Req() {}
		
		/// <summary>
		/// Matching initializer and DefaultValue mean an untouched instance writes nothing, and an
		/// empty incoming message still yields this code.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ)]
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
