/*
 * Encodes a client-to-lobby request with a required country number, an optional charid and an
 * optional nested ClientServerWarPlayer. country is always written, charid only when non-zero, and
 * self only when non-null.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarSetCountry_Req")]
	public partial class CLIENT2LOBBY_ServerWarSetCountry_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarSetCountry_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private uint _country;
		/// <summary>
		/// Required, so country 0 is still sent as 0x10 0x00, and a value of 2 goes out as 0x10
		/// 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint country
		{
			get { return _country; }
			set { _country = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Optional: 0 matches the default and is omitted, and a missing field 3 decodes as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		private ClientServerWarPlayer _self;
		/// <summary>
		/// Written as a length-prefixed nested message under key 0x22 when set. Left null, it adds
		/// no bytes and decodes back to null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"self", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public ClientServerWarPlayer self
		{
			get { return _self; }
			set { _self = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Holds unknown fields from a received message so they are not lost if it is re-encoded.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
