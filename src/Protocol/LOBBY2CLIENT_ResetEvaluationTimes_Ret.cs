/*
 * Reply to a reset of evaluation counts for an instance. Only ret is required. instanceId, times
 * and challengeTimes are each written only when non-zero, so a reply may carry little beyond the
 * ret field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_ResetEvaluationTimes_Ret")]
  public class LOBBY2CLIENT_ResetEvaluationTimes_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET;
    private uint _ret;
    private uint _instanceId;
    private uint _times;
    /// <summary>
    /// Held separately from times under field 5. This class neither relates nor checks the two
    /// counters.
    /// </summary>
    private uint _challengeTimes;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET)]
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
    /// For example, instanceId = 0 is not encoded, and the receiver sees 0 through the field's
    /// default.
    /// </summary>
    [ProtoMember(3, IsRequired=false, Name="instanceId", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint instanceId
    {
      get
      {
        return this._instanceId;
      }
      set
      {
        this._instanceId = value;
      }
    }

    [ProtoMember(4, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint times
    {
      get
      {
        return this._times;
      }
      set
      {
        this._times = value;
      }
    }

    [ProtoMember(5, IsRequired=false, Name="challengeTimes", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint challengeTimes
    {
      get
      {
        return this._challengeTimes;
      }
      set
      {
        this._challengeTimes = value;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
