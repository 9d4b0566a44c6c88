/*
 * Carries a prize choice and an optional numeric parameter from client to lobby as a protobuf-net
 * message, next to a command id naming the packet type. The properties are read and written by
 * tag, 1 to 3, and any unknown tags are kept in the extension object.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBYGetPrizeReq")]
  public class CLIENT2LOBBYGetPrizeReq : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBYGetPrizeReq() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ;
    /// <summary>
    /// Tag 1 is optional, and its default equals the initializer, so protobuf-net leaves it out of
    /// the output unless cmdId is changed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GET_PRIZE_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ePrizeGet _choose;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ePrizeGet choose {
      get { return _choose; }
      set { _choose = value; }
    }
    private uint _para;
    /// <summary>
    /// Para is optional with default 0, so it is left off the wire when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"para", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint para {
      get { return _para; }
      set { _para = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
