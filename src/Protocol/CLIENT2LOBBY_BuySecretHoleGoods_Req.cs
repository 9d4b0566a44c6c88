namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"CLIENT2LOBBY_BuySecretHoleGoods_Req")]
  public partial class CLIENT2LOBBY_BuySecretHoleGoods_Req : IExtensible {
    public CLIENT2LOBBY_BuySecretHoleGoods_Req() {}

    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
