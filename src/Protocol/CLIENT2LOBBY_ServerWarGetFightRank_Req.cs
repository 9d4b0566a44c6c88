/*
 * Encodes a client-to-lobby request with two optional numbers, times and charid, after the packet
 * code. A request that leaves both at 0 serializes to an empty message.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ServerWarGetFightRank_Req")]
	public partial class CLIENT2LOBBY_ServerWarGetFightRank_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_ServerWarGetFightRank_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private uint _times = default(uint);
		/// <summary>
		/// The initializer and DefaultValue both give 0, so 0 is never sent and an absent field 2
		/// reads back as 0. A value of 3 becomes 0x10 0x03.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint times
		{
			get { return _times; }
			set { _times = value; }
		}
		private ulong _charid;
		/// <summary>
		/// Also omitted at 0. A non-zero charid is written under key 0x18.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Lazily created store for unknown fields, so that re-serializing a received message keeps
		/// them.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
