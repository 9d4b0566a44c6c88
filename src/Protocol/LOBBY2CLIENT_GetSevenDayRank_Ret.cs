/*
 * A protobuf-net reply that carries a status code and a repeated list of ClientSevenDayRank
 * entries in field 3.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetSevenDayRank_Ret")]
  public class LOBBY2CLIENT_GetSevenDayRank_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET;

		public LOBBY2CLIENT_GetSevenDayRank_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Field 2, written even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		/// <summary>
		/// Readonly and created up front, so item is never null. protobuf-net fills it through the
		/// getter by appending each decoded entry, and an empty repeated field leaves an empty
		/// list. With no setter, a sender fills it through item.Add.
		/// </summary>
		private readonly List<ClientSevenDayRank> _item = new List<ClientSevenDayRank>();
		[global::ProtoBuf.ProtoMember(3, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientSevenDayRank> item
		{
			get { return _item; }
    }
  }
}
