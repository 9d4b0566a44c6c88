/*
 * Reply to an evolution request carrying the result code, the templateId and newLevel. All three
 * are required, so protobuf-net writes each of them even when the value is zero.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroEvolution_Ret")]
  public class LOBBY2CLIENT_HeroEvolution_Ret : IExtensible
  {
    /// <summary>
    /// Kept equal to the DefaultValue on cmdId. An omitted tag then decodes to the same PacketDef
    /// the sender meant.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERO_EVOLUTION_RET;
    private uint _ret;
    private uint _templateId;
    private uint _newLevel;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_HERO_EVOLUTION_RET), ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement)]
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

    /// <summary>
    /// Because it is required, it is sent even when zero. A zero newLevel on the wire is therefore
    /// an explicit value, not an omission.
    /// </summary>
    [ProtoMember(4, IsRequired=true, Name="newLevel", DataFormat=DataFormat.TwosComplement)]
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

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
