/*
 * A client-to-lobby message reporting a guild map attack outcome: the map id, a repeated list of
 * monster entries and a win flag, after the packet-type command id at tag 1. protobuf-net reads
 * and writes the four tags through the properties, and tags this class doesn't declare go into the
 * extension object.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AttackGuildMapResult_Req")]
  public class CLIENT2LOBBY_AttackGuildMapResult_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_AttackGuildMapResult_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _mapId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mapId {
      get { return _mapId; }
      set { _mapId = value; }
    }
    /// <summary>
    /// The list is created once and has no setter, so protobuf-net appends decoded GuildMapMonster
    /// entries to this same instance. An empty list writes nothing for tag 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GuildMapMonster> _monster = new global::System.Collections.Generic.List<GuildMapMonster>();
    [global::ProtoBuf.ProtoMember(3, Name=@"monster", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GuildMapMonster> monster {
      get { return _monster; }
    }
  
    private bool _iswin;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool iswin {
      get { return _iswin; }
      set { _iswin = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
