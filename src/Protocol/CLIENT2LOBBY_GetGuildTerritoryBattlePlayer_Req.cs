/*
 * A client-to-lobby request for guild territory battle player data. It carries no parameters
 * beyond the command id at tag 1.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req")]
  public class CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ;
    /// <summary>
    /// If cmdId is set to any other PacketDef value, protobuf-net writes tag 1 as a varint of that
    /// enum's integer value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
