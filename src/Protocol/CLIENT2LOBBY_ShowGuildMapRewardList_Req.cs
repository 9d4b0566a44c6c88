/*
 * A client-to-lobby request to show the guild map reward list, with no fields of its own. An
 * unchanged instance serializes to an empty body.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ShowGuildMapRewardList_Req")]
  public class CLIENT2LOBBY_ShowGuildMapRewardList_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_ShowGuildMapRewardList_Req() {}
    
    /// <summary>
    /// This constant is all that tells the message apart from
    /// CLIENT2LOBBY_GetGuildMapRewardList_Req, whose layout is identical.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
