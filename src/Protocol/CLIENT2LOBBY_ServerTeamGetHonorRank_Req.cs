/*
 * Builds a client-to-lobby request with two optional fields, charid and onlymine. Each is written
 * only when it differs from its default, so a request left entirely at defaults serializes to an
 * empty message.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerTeamGetHonorRank_Req")]
	public partial class CLIENT2LOBBY_ServerTeamGetHonorRank_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerTeamGetHonorRank_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Default 0 means an unset charid sends nothing. Any non-zero value is written as a varint
		/// under key 0x10.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue agree on false, so false is never written and an absent
		/// field 3 decodes as false. Only true adds bytes, 0x18 0x01.
		/// </summary>
		private bool _onlymine = default(bool);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"onlymine", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
		public bool onlymine
		{
			get { return _onlymine; }
			set { _onlymine = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Created on demand to hold fields this type does not declare, so they survive a decode
		/// and re-encode.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
