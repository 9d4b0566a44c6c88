namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"ClientChargeShop")]
  public partial class ClientChargeShop : IExtensible {
    public ClientChargeShop() {}

    private uint _shopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shopId {
      get { return _shopId; }
      set { _shopId = value; }
    }
    private uint _already;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"already", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint already {
      get { return _already; }
      set { _already = value; }
    }
    private uint _price;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint price {
      get { return _price; }
      set { _price = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
