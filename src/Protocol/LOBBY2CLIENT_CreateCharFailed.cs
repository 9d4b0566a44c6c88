namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENT_CreateCharFailed")]
  public partial class LOBBY2CLIENT_CreateCharFailed : IExtensible {
    public LOBBY2CLIENT_CreateCharFailed() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _error;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint error {
      get { return _error; }
      set { _error = value; }
    }
    private uint _photo = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
    public uint photo {
      get { return _photo; }
      set { _photo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
