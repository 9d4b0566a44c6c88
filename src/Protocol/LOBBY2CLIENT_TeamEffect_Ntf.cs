/*
 * A protobuf-net notification with one required unsigned value, effect, in field 2, after the
 * packet id in field 1.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_TeamEffect_Ntf")]
  public class LOBBY2CLIENT_TeamEffect_Ntf : global::ProtoBuf.IExtensible
  {
		private uint _effect;

    private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// While left at its initial value, this id is omitted when encoding because it matches the
		/// DefaultValue attribute. That saves bytes on every such notification.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_TEAMEFFECT_NTF;

		public LOBBY2CLIENT_TeamEffect_Ntf() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_TEAMEFFECT_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// TwosComplement on a uint is a plain varint, so an effect of 300 takes two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint effect
		{
			get { return _effect; }
			set { _effect = value; }
		}
  }
}
