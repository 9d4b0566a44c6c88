/*
 * Protobuf-net message carrying a client's answer to a guild application: the 64-bit charid at tag
 * 2 and the isagree value at tag 3, both required.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ApplyGuildRespond_Req")]
	public class CLIENT2LOBBY_ApplyGuildRespond_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the command value and matched by its DefaultValue, so the field is left off
		/// the wire until reassigned.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_APPLyGUILDRESPOND_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_APPLyGUILDRESPOND_REQ)]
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
		
		private uint _isagree;
		/// <summary>
		/// An unsigned integer, not a bool, so any value can be sent; being required, zero is
		/// written too.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isagree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint isagree
		{
			get { return _isagree; }
			set { _isagree = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
