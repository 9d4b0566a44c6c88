namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENT_ChatRecord")]
  public partial class LOBBY2CLIENT_ChatRecord : IExtensible {
    public LOBBY2CLIENT_ChatRecord() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHAT_RECORD_NTF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_CHAT_RECORD_NTF)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

    private readonly List<ClientChatInfo> _chatList = new List<ClientChatInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chatList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientChatInfo> chatList {
      get { return _chatList; }
    }
  
    private uint _worldChatTimes;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"worldChatTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint worldChatTimes {
      get { return _worldChatTimes; }
      set { _worldChatTimes = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
