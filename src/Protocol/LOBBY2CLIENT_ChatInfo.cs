namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENT_ChatInfo")]
  public partial class LOBBY2CLIENT_ChatInfo : IExtensible {
    public LOBBY2CLIENT_ChatInfo() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHAT_INFO_NTF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_CHAT_INFO_NTF)]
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
    private ClientChatInfo _chatInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chatInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(ClientChatInfo))]
    public ClientChatInfo chatInfo {
      get { return _chatInfo; }
      set { _chatInfo = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
