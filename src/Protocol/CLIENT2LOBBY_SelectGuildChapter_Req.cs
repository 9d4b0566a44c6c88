/*
 * The client-to-lobby request that selects a guild chapter by id. The command id is tag 1 and the
 * chapter id is required tag 2.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_SelectGuildChapter_Req")]
  public class CLIENT2LOBBY_SelectGuildChapter_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_SelectGuildChapter_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _chapterId;
    /// <summary>
    /// The wire name here is chapterId, not the chapterid used by the other chapter messages. This
    /// matters only for name-based mappings, since the binary encoding uses tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chapterId {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
