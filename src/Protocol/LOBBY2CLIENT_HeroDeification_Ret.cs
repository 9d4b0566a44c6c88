/*
 * Reply to a deification request. ret is always written, while templateId, newLevel and star are
 * optional and dropped from the wire when zero. A reply can therefore carry only the result code
 * and still decode, leaving the other three at zero.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroDeification_Ret")]
  public class LOBBY2CLIENT_HeroDeification_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERO_DEIFICATION_RET;
    private uint _ret;
    private uint _templateId;
    private uint _newLevel;
    private uint _star;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_HERO_DEIFICATION_RET)]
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

    /// <summary>
    /// Unlike the required templateId in HeroEvolution_Ret and HeroForce_Ret, this one is optional.
    /// A decoded zero means it was either not sent or sent as zero.
    /// </summary>
    [ProtoMember(3, IsRequired=false, Name="templateId", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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

    [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="newLevel", DataFormat=DataFormat.TwosComplement)]
    public uint newLevel
    {
      get
      {
        return this._newLevel;
      }
      set
      {
        this._newLevel = value;
      }
    }

    /// <summary>
    /// For example, star = 3 is written as field 5 with varint 3. star = 0 writes nothing and reads
    /// back as 0 because of the default.
    /// </summary>
    [ProtoMember(5, IsRequired=false, Name="star", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint star
    {
      get
      {
        return this._star;
      }
      set
      {
        this._star = value;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
