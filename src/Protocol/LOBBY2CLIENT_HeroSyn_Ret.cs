/*
 * Carries a single required result code back to the client, tagged with a packet id in field 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_HeroSyn_Ret")]
  public class LOBBY2CLIENT_HeroSyn_Ret : IExtensible
  {
    /// <summary>
    /// Initialized to PacketDef.LOBBY2CLIENT_HERO_SYN_REQ, the same value named in the DefaultValue
    /// attribute, so an omitted cmdId decodes to it.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERO_SYN_REQ;
    private uint _ret;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_HERO_SYN_REQ)]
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
