/*
 * Reports a guild territory attack result to the lobby as a protobuf-net message: the chapter id
 * and whether the attack was won, after the packet-type command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AttackGuildTerritoryResult_Req")]
  public class CLIENT2LOBBY_AttackGuildTerritoryResult_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_AttackGuildTerritoryResult_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _chapterid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint chapterid {
      get { return _chapterid; }
      set { _chapterid = value; }
    }
    private bool _iswin;
    /// <summary>
    /// This bool is required, so it is written as a varint of 0 or 1 on every serialization. A loss
    /// (false) still appears on the wire and is not dropped as a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool iswin {
      get { return _iswin; }
      set { _iswin = value; }
    }
    /// <summary>
    /// Unknown fields read into this message are held here and written back out again.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
