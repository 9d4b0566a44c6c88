/*
 * Defines a client-to-lobby request carrying a required charid and a required teamid after the
 * packet code. Because both are required, protobuf-net writes them even when they are zero.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerTeamInviteFriend_Req")]
	public partial class CLIENT2LOBBY_ServerTeamInviteFriend_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerTeamInviteFriend_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERTEAMINVITEFRIEND_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERTEAMINVITEFRIEND_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Unlike the optional charid in the neighbouring requests, this one is required, so 0 is
		/// sent explicitly as 0x10 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		private uint _teamid;
		/// <summary>
		/// Also required. A teamid of 7 is written as 0x18 0x07, and 0 is sent as 0x18 0x00 rather
		/// than dropped.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
