/*
 * Protobuf-net message a client sends to act on a guild member, naming the 64-bit charid at tag 2
 * and an unsigned operation type at tag 3, both required.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_OperateGuildMember_Req")]
	public class CLIENT2LOBBY_OperateGuildMember_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and omitted on write while it equals its
		/// DefaultValue.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private ulong _charid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		private uint _type;
		/// <summary>
		/// Plain unsigned varint; being required, a type of 0 is still encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Created lazily to hold wire fields this class does not declare, so they survive a read
		/// and re-write.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
