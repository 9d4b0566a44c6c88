/*
 * Reply to a force request with the same shape as the evolution reply. It holds cmdId, then the
 * result code, templateId and newLevel, and the last three are required and always encoded.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroForce_Ret")]
  public class LOBBY2CLIENT_HeroForce_Ret : IExtensible
  {
    /// <summary>
    /// The initializer must match the DefaultValue on cmdId. protobuf-net skips the field when it
    /// matches, and the receiver falls back on this value.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERO_FORCE_RET;
    private uint _ret;
    private uint _templateId;
    private uint _newLevel;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_HERO_FORCE_RET), ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement)]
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

    /// <summary>
    /// Gives protobuf-net a place to keep unrecognised fields. The store is allocated lazily, only
    /// when createIfMissing asks for it.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
