/*
 * Defines a client-to-lobby request with no payload beyond its packet code. The serialized message
 * is empty unless cmdId is moved off its default.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetSearchTombInfo_Req")]
	public partial class CLIENT2LOBBY_GetSearchTombInfo_Req : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net builds instances through this parameterless constructor, and C# runs the
		/// field initializer below first, so a decoded message already carries this request's code.
		/// </summary>
		public CLIENT2LOBBY_GetSearchTombInfo_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ)]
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
