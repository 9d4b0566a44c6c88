namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"CLIENT2LOBBY_ChooseSecretHole_Req")]
  public partial class CLIENT2LOBBY_ChooseSecretHole_Req : IExtensible {
    public CLIENT2LOBBY_ChooseSecretHole_Req() {}

    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

		private uint _enterorquit;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enterorquit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint enterorquit {
      get { return _enterorquit; }
      set { _enterorquit = value; }
    }

    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
