/*
 * Reports the outcome of a revive request as one required result code, with the packet kind in
 * field 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_Revive_Ret")]
  public class LOBBY2CLIENT_Revive_Ret : IExtensible
  {
    /// <summary>
    /// Equal to the DefaultValue on cmdId, so an omitted cmdId reads back as this same value.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REVIVE_RET;
    private uint _ret;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_REVIVE_RET)]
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

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
