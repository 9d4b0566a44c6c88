/*
 * Notifies the client of new quests: a command id followed by a repeated list of ClientQuest
 * messages in field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_NewQuest")]
  public class LOBBY2CLIENT_NewQuest : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_NEW_QUEST_NTF;
    /// <summary>
    /// Readonly and created here, so callers add quests to this list instead of assigning one; with
    /// an empty list and an unchanged command id the message has no fields at all.
    /// </summary>
    private readonly List<ClientQuest> _newquest = new List<ClientQuest>();
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_NEW_QUEST_NTF)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    [ProtoMember(2, Name=@"newquest", DataFormat = DataFormat.Default)]
    public List<ClientQuest> newquest
    {
        get { return _newquest; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
