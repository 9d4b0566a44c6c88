/*
 * The client-to-lobby request to patrol a guild territory chapter with a chosen hero. After the
 * command id it carries the chapter id and the hero id as required fields.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_PatrolGuildTerritory_Req")]
  public class CLIENT2LOBBY_PatrolGuildTerritory_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_PatrolGuildTerritory_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _chapterid;
    /// <summary>
    /// Both ids are required uints, so each is written even when it is 0. For example, a request
    /// for chapter 3 with hero 12 encodes tag 2 as 0x10 0x03 and tag 3 as 0x18 0x0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chapterid {
      get { return _chapterid; }
      set { _chapterid = value; }
    }
    private uint _heroid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"heroid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint heroid {
      get { return _heroid; }
      set { _heroid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
