/*
 * A client-to-lobby GetGuildRitual7DayReward request that carries no data beyond the command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildRitual7DayReward_Req")]
  public class CLIENT2LOBBY_GetGuildRitual7DayReward_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_GetGuildRitual7DayReward_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class doesn't declare, so they survive a read-then-write round
    /// trip. It stays null until something asks for it with createIfMissing set to true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
