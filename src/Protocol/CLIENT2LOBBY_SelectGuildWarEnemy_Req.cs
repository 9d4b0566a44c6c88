/*
 * The client-to-lobby request that picks a guild war opponent by guild id, alongside the
 * packet-type command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_SelectGuildWarEnemy_Req")]
  public class CLIENT2LOBBY_SelectGuildWarEnemy_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_SelectGuildWarEnemy_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _guildid;
    /// <summary>
    /// The guild id is a required 32-bit uint, unlike the 64-bit character ids in the territory
    /// requests. It is written as a varint even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"guildid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guildid {
      get { return _guildid; }
      set { _guildid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags read from the wire are kept here and written out again on serialization.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
