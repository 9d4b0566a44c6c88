/*
 * Builds a client-to-lobby request that carries an id, a floor and a choose value after the packet
 * code. All three are required unsigned varints, so every send writes them, zeros included, and
 * callers must set each one before serializing.
 */
using UnityEngine;
using System;
using ProtoBuf;
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AttackSecretHole_Req")]
	public partial class CLIENT2LOBBY_AttackSecretHole_Req : global::ProtoBuf.IExtensible
	{
		public CLIENT2LOBBY_AttackSecretHole_Req() {}
		
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLE_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLE_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private uint _id;
		/// <summary>
		/// Tags 2, 3 and 4 fix the wire layout, so renumbering any of them breaks decoding on the
		/// other side even if the names stay the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		private uint _floor;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint floor
		{
			get { return _floor; }
			set { _floor = value; }
		}
		private uint _choose;
		/// <summary>
		/// Written as a plain varint under key 0x20, which is (4&lt;&lt;3)|0. A value of 300
		/// becomes 0x20 0xAC 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint choose
		{
			get { return _choose; }
			set { _choose = value; }
		}
		
		#region IExtensible
		/// <summary>
		/// Holds any fields with unknown tags that were met while deserializing, so they are
		/// written back out on re-serialize. GetExtensionObject creates the holder only when
		/// createIfMissing is true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
