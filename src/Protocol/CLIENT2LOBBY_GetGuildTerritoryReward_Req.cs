/*
 * The client-to-lobby request for a guild territory reward. It names the chapter by id, together
 * with the packet-type command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildTerritoryReward_Req")]
  public class CLIENT2LOBBY_GetGuildTerritoryReward_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_GetGuildTerritoryReward_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _chapterid;
    /// <summary>
    /// Because the field is required, the chapter id goes out as a varint on every send. For
    /// example, chapter 5 encodes as tag byte 0x10 followed by 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chapterid {
      get { return _chapterid; }
      set { _chapterid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
