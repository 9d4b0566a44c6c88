/*
 * Replies to using an experience item with the result code, the hero's new level and experience,
 * and the hero id, all required uint fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_UseExpItemRet")]
  public class LOBBY2CLIENT_UseExpItemRet : IExtensible {
    /// <summary>
    /// Matches the DefaultValue on cmdId, so field 1 is omitted unless the command id changes.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_USE_EXPITEM_RET;
    private uint _ret;
    private uint _newLevel;
    private uint _newExp;
    private uint _heroId;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_USE_EXPITEM_RET)]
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
    /// Required like the other uint fields, so level and experience are written even when 0.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"newLevel", DataFormat = DataFormat.TwosComplement)]
    public uint newLevel
    {
        get { return _newLevel;}
        set { _newLevel = value; }
    }

    [ProtoMember(4, IsRequired = true, Name=@"newExp", DataFormat = DataFormat.TwosComplement)]
    public uint newExp
    {
        get { return _newExp;}
        set { _newExp = value; }
    }

    /// <summary>
    /// heroId is field 5 and required, so the receiver gets it in every reply, including an id of
    /// 0.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
    public uint heroId
    {
        get { return _heroId;}
        set { _heroId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
