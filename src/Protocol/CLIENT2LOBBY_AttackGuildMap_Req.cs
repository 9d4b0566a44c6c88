/*
 * The client-to-lobby message that names a guild map to attack, carrying only the command id and
 * the required map id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_AttackGuildMap_Req")]
  public class CLIENT2LOBBY_AttackGuildMap_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_AttackGuildMap_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_ATTACKGUILDMAP_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAP_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _mapId;
    /// <summary>
    /// Because the field is required, the map id is written even when it is zero. As a uint with
    /// TwosComplement it is encoded as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint mapId {
      get { return _mapId; }
      set { _mapId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
