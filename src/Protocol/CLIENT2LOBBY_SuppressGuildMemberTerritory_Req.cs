/*
 * The client-to-lobby request to suppress a guild member's territory. It names the member by a
 * 64-bit character id and the chapter by a 32-bit id, and both are required.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_SuppressGuildMemberTerritory_Req")]
  public class CLIENT2LOBBY_SuppressGuildMemberTerritory_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_SuppressGuildMemberTerritory_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ulong _charid;
    /// <summary>
    /// The character id is written as a tag 2 varint. An id at or above 2^63 still encodes as
    /// unsigned in ten bytes, because TwosComplement applies no zigzag step.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }
    private uint _chapterid;
    /// <summary>
    /// The chapter id is required at tag 3, so it is sent even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chapterid {
      get { return _chapterid; }
      set { _chapterid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
