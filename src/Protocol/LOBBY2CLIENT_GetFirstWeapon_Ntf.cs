/*
 * A protobuf-net notification whose only payload is a 64-bit id in field 2, next to the packet id
 * in field 1.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetFirstWeapon_Ntf")]
  public class LOBBY2CLIENT_GetFirstWeapon_Ntf : global::ProtoBuf.IExtensible
  {
		private ulong _id;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETFIRSTWEAPON_NTF;

		public LOBBY2CLIENT_GetFirstWeapon_Ntf() {}

		/// <summary>
		/// Keeps tags the contract does not declare in extensionObject, which is created only when
		/// createIfMissing is true. This lets unknown fields survive a decode and re-encode.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETFIRSTWEAPON_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Required, so an id of zero is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong id
		{
			get { return _id; }
			set { _id = value; }
		}
  }
}
