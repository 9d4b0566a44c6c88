/*
 * The client-to-lobby request for a guild ritual rate reward. It selects one box by index, next to
 * the packet-type command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildRitualRateReward_Req")]
  public class CLIENT2LOBBY_GetGuildRitualRateReward_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_GetGuildRitualRateReward_Req() {}
    
    /// <summary>
    /// The initializer sets this packet's constant, so a freshly built request already carries its
    /// type.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _boxindex;
    /// <summary>
    /// This index is a required uint. It is written as a varint even when it is 0, so index 0 is
    /// sent explicitly rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"boxindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boxindex {
      get { return _boxindex; }
      set { _boxindex = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
