/*
 * Replies to a commit-all-quests request with a required result code, a required show value and a
 * repeated list of ClientSource messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_CommitQuestAllRet")]
  public class LOBBY2CLIENT_CommitQuestAllRet : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET;
    private uint _ret;
    private uint _show;
    /// <summary>
    /// Created empty and never replaced; reading appends each ClientSource from field 4 to this
    /// list, so merging into an existing instance adds to its entries.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    private IExtension extensionObject;

    /// <summary>
    /// Field 1 is skipped while it equals this default constant.
    /// </summary>
    [DefaultValue(PacketDef.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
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
    /// Required like ret, so show is written even at 0.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"show", DataFormat = DataFormat.TwosComplement)]
    public uint show
    {
        get { return _show;}
        set { _show = value; }
    }

    [ProtoMember(4, Name=@"sources", DataFormat = DataFormat.Default)]
    public List<ClientSource> sources
    {
        get { return _sources; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
