namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENT_CreateCharCmd")]
  public partial class LOBBY2CLIENT_CreateCharCmd : IExtensible {
    public LOBBY2CLIENT_CreateCharCmd() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CREATE_CHARACTER_CMD;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_CREATE_CHARACTER_CMD)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
