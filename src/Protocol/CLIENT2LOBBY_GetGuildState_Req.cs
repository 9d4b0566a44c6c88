/*
 * A client-to-lobby request for guild state with no other fields, identified only by its command
 * id. protobuf-net omits that id on the wire while it equals the declared default.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildState_Req")]
  public class CLIENT2LOBBY_GetGuildState_Req : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The public parameterless constructor lets protobuf-net create instances while deserializing,
    /// and that runs the cmdId initializer.
    /// </summary>
    public CLIENT2LOBBY_GetGuildState_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
