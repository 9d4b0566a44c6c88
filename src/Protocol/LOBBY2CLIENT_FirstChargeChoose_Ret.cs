/*
 * Defines a protobuf-net message that carries a status code and a selection value. Its packet id
 * sits in field 1, so a receiver can tell it apart from other lobby-to-client packets.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_FirstChargeChoose_Ret")]
  public class LOBBY2CLIENT_FirstChargeChoose_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		private uint _choose;

    private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Starts at this message's own PacketDef, and DefaultValue names the same constant. So the
		/// serializer skips field 1 while it is unchanged, and a decoded object still reports this
		/// id because the initializer runs on construction.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET;

		public LOBBY2CLIENT_FirstChargeChoose_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// IsRequired makes ret and choose go on the wire even when they are zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint choose
		{
			get { return _choose; }
			set { _choose = value; }
		}
  }
}
