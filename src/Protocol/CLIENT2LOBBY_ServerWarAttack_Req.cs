/*
 * Builds a client-to-lobby request with a required enemy_charid, an optional self_charid and an
 * optional nested ClientServerWarPlayer. Only enemy_charid is always written. self_charid is
 * dropped at 0, and self is dropped while null.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarAttack_Req")]
	public partial class CLIENT2LOBBY_ServerWarAttack_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarAttack_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARATTACK_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARATTACK_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private ulong _enemy_charid;
		/// <summary>
		/// Required, so even 0 is sent as 0x10 0x00. The value is a plain unsigned varint and takes
		/// up to ten bytes for large ulongs.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enemy_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong enemy_charid
		{
			get { return _enemy_charid; }
			set { _enemy_charid = value; }
		}
		private ulong _self_charid;
		/// <summary>
		/// Optional: 0 is omitted, and a missing field 3 decodes as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"self_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong self_charid
		{
			get { return _self_charid; }
			set { _self_charid = value; }
		}
		private ClientServerWarPlayer _self;
		/// <summary>
		/// When non-null, written under key 0x22, which is (4&lt;&lt;3)|2, with a length prefix
		/// around the nested message. When null, nothing is written, and a reader that sees no
		/// field 4 leaves self null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"self", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public ClientServerWarPlayer self
		{
			get { return _self; }
			set { _self = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
