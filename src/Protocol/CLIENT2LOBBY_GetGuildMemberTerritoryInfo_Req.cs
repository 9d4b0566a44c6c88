/*
 * A client-to-lobby request for one guild member's territory information. It names the member by a
 * 64-bit character id and carries the packet-type command id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req")]
  public class CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ulong _charid;
    /// <summary>
    /// The ulong with TwosComplement is written as an unsigned varint of up to ten bytes. Because
    /// the field is required, it is sent even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
