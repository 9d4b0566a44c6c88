namespace Zenlavio.Protocol {
  using ProtoBuf;
  using System;
  using System.ComponentModel;

  #if !(SILVERLIGHT || PocketPC || CF)
  [Serializable]
  #endif
  [ProtoContract(Name=@"CLIENT2LOBBYBUYSevenOneInFour")]
  public partial class CLIENT2LOBBYBUYSevenOneInFour : IExtensible {
    public CLIENT2LOBBYBUYSevenOneInFour() {}

    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_BUYSEVENONEINFOUR;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(PacketDef.CLIENT2LOBBY_BUYSEVENONEINFOUR)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }

		private uint _index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index {
      get { return _index; }
      set { _index = value; }
    }
		private uint _choice;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"choice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint choice {
      get { return _choice; }
      set { _choice = value; }
    }
		private uint _buyNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buyNum {
      get { return _buyNum; }
      set { _buyNum = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
