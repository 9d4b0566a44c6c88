/*
 * Carries the lobby server's reply to a skill point purchase as a protobuf-net message. Field 1
 * tags the packet kind, and field 2 holds the result code, which is always written because it is
 * marked required.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_BuySkillPoint_Ret")]
  public class LOBBY2CLIENT_BuySkillPoint_Ret : IExtensible
  {
    /// <summary>
    /// Starts at the same value named in the DefaultValue attribute. protobuf-net skips cmdId when
    /// it equals that default, so a decoded object gets it back from this initializer.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUY_SKILLPOINT_RET;
    private uint _ret;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_BUY_SKILLPOINT_RET)]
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
