namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENT_LoginFailed")]
  public partial class LOBBY2CLIENT_LoginFailed : IExtensible {
    public LOBBY2CLIENT_LoginFailed() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_LOGIN_FAILED;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_LOGIN_FAILED)]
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
    private bool _bReLogin;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bReLogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool bReLogin {
      get { return _bReLogin; }
      set { _bReLogin = value; }
    }
    private bool _bCreateChar = false;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bCreateChar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(false)]
    public bool bCreateChar {
      get { return _bCreateChar; }
      set { _bCreateChar = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
