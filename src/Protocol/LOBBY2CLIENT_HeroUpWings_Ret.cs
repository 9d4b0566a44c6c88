/*
 * Reply to a wings upgrade. The result code is required, while templateId, wingsLev and wingsRate
 * are optional and skipped at zero. sources is a repeated list of ClientSource messages, each
 * encoded as a length-delimited entry in field 6.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroUpWings_Ret")]
  public class LOBBY2CLIENT_HeroUpWings_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HEROUPWINGS_RET;
    private uint _ret;
    private uint _templateId;
    private uint _wingsLev;
    private uint _wingsRate;
    /// <summary>
    /// Never null, and it cannot be replaced because there is no setter. protobuf-net appends
    /// decoded ClientSource items here, so merging into an existing instance adds to the old items
    /// rather than replacing them.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_HEROUPWINGS_RET)]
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

    [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="templateId", DataFormat=DataFormat.TwosComplement)]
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

    [ProtoMember(4, IsRequired=false, Name="wingsLev", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint wingsLev
    {
      get
      {
        return this._wingsLev;
      }
      set
      {
        this._wingsLev = value;
      }
    }

    /// <summary>
    /// Zero is omitted on the wire, so a rate of zero and a missing rate decode the same way.
    /// </summary>
    [DefaultValue(0L), ProtoMember(5, IsRequired=false, Name="wingsRate", DataFormat=DataFormat.TwosComplement)]
    public uint wingsRate
    {
      get
      {
        return this._wingsRate;
      }
      set
      {
        this._wingsRate = value;
      }
    }

    [ProtoMember(6, Name="sources", DataFormat=DataFormat.Default)]
    public List<ClientSource> sources
    {
      get
      {
        return this._sources;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
