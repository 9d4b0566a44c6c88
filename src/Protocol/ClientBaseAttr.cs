namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"ClientBaseAttr")]
  public partial class ClientBaseAttr : IExtensible {
    public ClientBaseAttr() {}

    private CoinType _attrType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attrType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CoinType attrType {
      get { return _attrType; }
      set { _attrType = value; }
    }
    private uint _attrVal;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"attrVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attrVal {
      get { return _attrVal; }
      set { _attrVal = value; }
    }
    private uint _reTime = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint reTime {
      get { return _reTime; }
      set { _reTime = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
