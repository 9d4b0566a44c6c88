/*
 * Notifies the client about one quest, carried as a required ClientQuest sub-message in field 2.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_QuestObj")]
  public class LOBBY2CLIENT_QuestObj : IExtensible {
    /// <summary>
    /// Written only when changed from this constant.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF;
    private ClientQuest _quest;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    /// <summary>
    /// Marked required, yet _quest starts null, so assign it before the message is written.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"quest", DataFormat = DataFormat.Default)]
    public ClientQuest quest
    {
      get { return _quest; }
      set { _quest = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
