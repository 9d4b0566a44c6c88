/*
 * Reply to a hero skill upgrade. It identifies the skill by templateId and skillIndex and reports
 * newLvl alongside the result code. protobuf-net writes all four as required unsigned varints
 * after the optional cmdId.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroSkillUpgrade_Ret")]
  public class LOBBY2CLIENT_HeroSkillUpgrade_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HEROSKILLUPGRADE_RET;
    private uint _ret;
    private uint _templateId;
    /// <summary>
    /// A position value sent by the server. No range check happens in this class, so callers must
    /// validate it before using it as an index.
    /// </summary>
    private uint _skillIndex;
    private uint _newLvl;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_HEROSKILLUPGRADE_RET)]
    public PacketDef cmdId
    {
      get
      {
        return this._cmdId;
      }
      set
      {
        this._cmdId = value;
      }
    }

    [ProtoMember(2, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
    public uint ret
    {
      get
      {
        return this._ret;
      }
      set
      {
        this._ret = value;
      }
    }

    [ProtoMember(3, IsRequired=true, Name="templateId", DataFormat=DataFormat.TwosComplement)]
    public uint templateId
    {
      get
      {
        return this._templateId;
      }
      set
      {
        this._templateId = value;
      }
    }

    [ProtoMember(4, IsRequired=true, Name="skillIndex", DataFormat=DataFormat.TwosComplement)]
    public uint skillIndex
    {
      get
      {
        return this._skillIndex;
      }
      set
      {
        this._skillIndex = value;
      }
    }

    /// <summary>
    /// The wire name is newLvl in field 5, not the newLevel used by other replies. Renaming the
    /// property is harmless, but the Name and tag must stay as they are.
    /// </summary>
    [ProtoMember(5, IsRequired=true, Name="newLvl", DataFormat=DataFormat.TwosComplement)]
    public uint newLvl
    {
      get
      {
        return this._newLvl;
      }
      set
      {
        this._newLvl = value;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
