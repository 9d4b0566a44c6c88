/*
 * Carries one client-to-lobby request whose only payload is the iswin flag, serialized by
 * protobuf-net. Field 1 holds the packet code and field 2 holds the flag.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AttackSecretHoleResult_Req")]
	public partial class CLIENT2LOBBY_AttackSecretHoleResult_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_AttackSecretHoleResult_Req() {}
		
		/// <summary>
		/// Starts as this request's own code, which equals its DefaultValue, so protobuf-net leaves
		/// field 1 off the wire unless it is changed; a reader that gets no field 1 keeps this same
		/// starting value.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private bool _iswin;
		/// <summary>
		/// IsRequired makes protobuf-net write field 2 even when false. True goes out as bytes 0x10
		/// 0x01, because the key is (2&lt;&lt;3)|0 = 16, and false goes out as 0x10 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool iswin
		{
			get { return _iswin; }
			set { _iswin = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
