/*
 * The client-to-lobby UpGuildSkill request, which names a skill by id. Its layout matches the
 * unlock request, and it differs only in the command id constant.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_UpGuildSkill_Req")]
  public class CLIENT2LOBBY_UpGuildSkill_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_UpGuildSkill_Req() {}
    
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_UPGUILDSKILL_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_UPGUILDSKILL_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _skillid;
    /// <summary>
    /// Because the field is required, a skill id of 0 is still written as tag 2 (bytes 0x10 0x00)
    /// rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skillid {
      get { return _skillid; }
      set { _skillid = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
