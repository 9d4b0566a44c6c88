/*
 * A protobuf-net reply that carries a required status code and three required 64-bit values:
 * charid, weaponIndex and weaponLv.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTHandBookStrengthRet")]
  public class LOBBY2CLIENTHandBookStrengthRet : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		/// <summary>
		/// All three ulong fields are required and are written even when zero. A ulong varint can
		/// take up to ten bytes, so any value of 2^63 or more costs ten bytes per field.
		/// </summary>
		private ulong _charid;

		private ulong _weaponIndex;

		private ulong _weaponLv;

    private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// cmdId starts at this id and is left off the wire while it is unchanged.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET;

		public LOBBY2CLIENTHandBookStrengthRet() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET)]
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
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		/// <summary>
		/// weaponIndex and weaponLv are declared ulong. Code that copies them into an int must
		/// range-check first, because values above int.MaxValue do not fit.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"weaponIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong weaponIndex
		{
			get { return _weaponIndex; }
			set { _weaponIndex = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"weaponLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong weaponLv
		{
			get { return _weaponLv; }
			set { _weaponLv = value; }
		}
  }
}
