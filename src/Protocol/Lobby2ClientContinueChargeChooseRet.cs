/*
 * A protobuf-net reply laid out like LOBBY2CLIENT_FirstChargeChoose_Ret, differing only in its
 * PacketDef and contract name. The packet id is in field 1, and the required status and selection
 * values are in fields 2 and 3.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTContinueChargeChooseRet")]
  public class LOBBY2CLIENTContinueChargeChooseRet : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		private uint _choose;

    private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Field 1 is skipped when it equals this default. An encoded body can then be
		/// byte-identical to a first-charge reply with the same ret and choose, so the body alone
		/// does not tell the two apart.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET;

		public LOBBY2CLIENTContinueChargeChooseRet() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		/// <summary>
		/// Required, so a choose of 0 still costs two bytes: key 24, then 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint choose
		{
			get { return _choose; }
			set { _choose = value; }
		}
  }
}
