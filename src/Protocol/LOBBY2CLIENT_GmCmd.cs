namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"Lobby2CLIENT_GmCmd")]
  public partial class Lobby2CLIENT_GmCmd : IExtensible {
    public Lobby2CLIENT_GmCmd() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GM_CMD;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GM_CMD)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

    private uint _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret {
      get { return _ret; }
      set { _ret = value; }
    }
    private byte[] _cmdStr;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cmdStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] cmdStr {
      get { return _cmdStr; }
      set { _cmdStr = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
