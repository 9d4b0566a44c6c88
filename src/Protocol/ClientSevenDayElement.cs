namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"ClientSevenDayElement")]
  public partial class ClientSevenDayElement : IExtensible {
    public ClientSevenDayElement() {}

    private uint _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index {
      get { return _index; }
      set { _index = value; }
    }
    private uint _status;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint status {
      get { return _status; }
      set { _status = value; }
    }
    private uint _step;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint step {
      get { return _step; }
      set { _step = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
