/*
 * Reply to a hero awakening request. It carries a required result code and the templateId it
 * applies to, and protobuf-net writes both on every encode.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroAwake_Ret")]
  public class LOBBY2CLIENT_HeroAwake_Ret : IExtensible
  {
    /// <summary>
    /// Matches the DefaultValue attribute, so an omitted cmdId decodes to this same PacketDef
    /// value.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET;
    private uint _ret;
    private uint _templateId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET)]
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
    /// Unknown fields read from the wire are parked in extensionObject. This lets a re-encode
    /// reproduce them instead of dropping them.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
