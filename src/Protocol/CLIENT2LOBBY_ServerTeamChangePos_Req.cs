/*
 * Sends a client-to-lobby request holding a repeated list of ServerTeamPos entries plus an
 * optional charid. protobuf-net fills the existing list on decode rather than assigning a new one,
 * so the property has no setter.
 */
using UnityEngine;
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerTeamChangePos_Req")]
	public partial class CLIENT2LOBBY_ServerTeamChangePos_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerTeamChangePos_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERTEAMCHANGEPOS_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERTEAMCHANGEPOS_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		/// <summary>
		/// The list is created once and is never null. An empty list writes nothing, and each
		/// element is written as its own field 2 entry with key 0x12, a length and the nested
		/// message bytes. Deserializing into an instance that already holds entries appends to them
		/// rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ServerTeamPos> _item = new global::System.Collections.Generic.List<ServerTeamPos>();
		[global::ProtoBuf.ProtoMember(2, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ServerTeamPos> item
		{
			get { return _item; }
		}
  
		private ulong _charid;
		/// <summary>
		/// A charid of 0 matches the default and is omitted, so the receiver cannot distinguish "0"
		/// from "not set".
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		#region IExtensible
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
