/*
 * A protobuf-net reply with a required status code in field 2 and an optional position value in
 * field 3.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_UpPosition_Ret")]
  public class LOBBY2CLIENT_UpPosition_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		private uint _position;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_UPPOSITION_RET;

		public LOBBY2CLIENT_UpPosition_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_UPPOSITION_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Required, so it is written even when it is zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		/// <summary>
		/// Optional with a default of zero, so a position of 0 is not written and a missing field
		/// decodes as 0. A reader therefore cannot tell an explicit 0 from an absent one. For
		/// example, position 5 is sent as key byte 24 plus one value byte, while position 0 is sent
		/// as nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint position
		{
			get { return _position; }
			set { _position = value; }
		}
	}
}
