/*
 * The client-to-lobby request to unlock a guild skill. After the command id, it names the skill by
 * a required uint id.
 */
namespace Zenlavio.Protocol {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_UnlockGuildSkill_Req")]
  public class CLIENT2LOBBY_UnlockGuildSkill_Req : global::ProtoBuf.IExtensible {
    public CLIENT2LOBBY_UnlockGuildSkill_Req() {}
    
    /// <summary>
    /// The initializer sets the unlock packet constant. protobuf-net skips writing it while it
    /// equals the DefaultValue.
    /// </summary>
    private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ)]
    public PacketDef cmdId {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _skillid;
    /// <summary>
    /// This field has the same tag and type as skillid in the UpGuildSkill request. Only cmdId
    /// tells the two requests apart on the wire.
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
