namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"LOBBY2CLIENTActionRecordNtf")]
  public partial class LOBBY2CLIENTActionRecordNtf : IExtensible {
    public LOBBY2CLIENTActionRecordNtf() {}

    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ACTION_RECORD_NTF;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_ACTION_RECORD_NTF)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

    private readonly List<ActionRecord> _action = new List<ActionRecord>();
    [global::ProtoBuf.ProtoMember(2, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ActionRecord> action {
      get { return _action; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
