/*
 * Encodes a client-to-lobby request whose required type, an EServerTeamOpType, comes with four
 * optional fields: teamid, charid, a nested ClientServerTeamPlayer and memberid. Which optional
 * fields are filled is left to the caller. Any left at zero or null are absent on the wire and
 * decode back to zero or null.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerTeamOp_Req")]
	public partial class CLIENT2LOBBY_ServerTeamOp_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerTeamOp_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERTEAMOP_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERTEAMOP_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private EServerTeamOpType _type;
		/// <summary>
		/// Required, so the enum's numeric value is always written as a varint under key 0x10, even
		/// when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public EServerTeamOpType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private uint _teamid = default(uint);
		/// <summary>
		/// Optional with default 0. Setting 12 writes 0x18 0x0C, while 0 writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		private ulong _charid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		private ClientServerTeamPlayer _player;
		/// <summary>
		/// A null player is skipped entirely. When set, it is written under key 0x2A, which is
		/// (5&lt;&lt;3)|2, followed by the byte length of its own encoded fields and then those
		/// fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public ClientServerTeamPlayer player
		{
			get { return _player; }
			set { _player = value; }
		}
		private ulong _memberid;
		/// <summary>
		/// Field 6 shares the optional-zero rule of charid: 0 is not sent, and a missing field 6
		/// decodes as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"memberid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong memberid
		{
			get { return _memberid; }
			set { _memberid = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
