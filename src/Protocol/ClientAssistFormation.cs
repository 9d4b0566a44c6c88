namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"ClientAssistFormation")]
  public partial class ClientAssistFormation : IExtensible {
    public ClientAssistFormation() {}

    private uint _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint type {
      get { return _type; }
      set { _type = value; }
    }

    private readonly List<uint> _heroid = new List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"heroid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> heroid {
      get { return _heroid; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
