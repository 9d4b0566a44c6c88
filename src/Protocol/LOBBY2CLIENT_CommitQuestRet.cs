/*
 * Replies to a single quest commit with a result code and the quest id, both required unsigned
 * varints.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_CommitQuestRet")]
  public class LOBBY2CLIENT_CommitQuestRet : IExtensible {
    /// <summary>
    /// Matches the DefaultValue on cmdId, so protobuf-net omits field 1 unless the id is changed to
    /// another PacketDef.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_COMMIT_QUEST_RET;
    private uint _ret;
    private uint _questid;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_COMMIT_QUEST_RET)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }

    /// <summary>
    /// Required: questid is written even when it is 0, so field 3 is present in every serialized
    /// reply.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"questid", DataFormat = DataFormat.TwosComplement)]
    public uint questid
    {
        get { return _questid;}
        set { _questid = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
