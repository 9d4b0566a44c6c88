/*
 * Protobuf-net message a client sends to change a hero's fashion, with the required unsigned
 * heroId at tag 2 and flag at tag 3.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_PutFashion_Req")]
	public class CLIENT2LOBBY_PutFashion_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; because it equals DefaultValue, tag 1 is left off
		/// the wire until reassigned.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_PUTFASHION_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_PUTFASHION_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _heroId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		
		private uint _flag;
		/// <summary>
		/// A full uint rather than a bool, so the field carries any value; required, so 0 is still
		/// written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint flag
		{
			get { return _flag; }
			set { _flag = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
