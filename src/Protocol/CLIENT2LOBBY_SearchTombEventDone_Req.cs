/*
 * Encodes a client-to-lobby request carrying a required choose number and an optional iswin flag
 * after the packet code. The two fields differ in how zero or false is handled: choose is always
 * written, while iswin is written only when true.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_SearchTombEventDone_Req")]
	public partial class CLIENT2LOBBY_SearchTombEventDone_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_SearchTombEventDone_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private uint _choose;
		/// <summary>
		/// Required, so 0 is still sent as 0x10 0x00, and the receiver always sees an explicit
		/// value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint choose
		{
			get { return _choose; }
			set { _choose = value; }
		}
		/// <summary>
		/// Optional with default false, so false is omitted and a reader that sees no field 3 falls
		/// back to false. On the wire, "not sent" and "false" cannot be told apart; true is written
		/// as 0x18 0x01.
		/// </summary>
		private bool _iswin = default(bool);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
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
