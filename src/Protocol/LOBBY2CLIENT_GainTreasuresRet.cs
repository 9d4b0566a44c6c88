/*
 * Replies with a result code and a repeated list of GainTreasuresInfo messages under field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_GainTreasuresRet")]
  public class LOBBY2CLIENT_GainTreasuresRet : IExtensible {
    /// <summary>
    /// The default command id here is PacketDef.LOBBY2CLIENT_BUY_COPPER_RET, matching the
    /// DefaultValue on cmdId, so that value is not written and a reader gets it back from this
    /// initializer.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUY_COPPER_RET;
    private uint _ret;
    private readonly List<GainTreasuresInfo> _copperList = new List<GainTreasuresInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(PacketDef.LOBBY2CLIENT_BUY_COPPER_RET)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }
      
    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }
      
    /// <summary>
    /// Get-only and never null; an empty list adds no bytes to the message.
    /// </summary>
    [ProtoMember(3, Name=@"copperList", DataFormat = DataFormat.Default)]
    public System.Collections.Generic.List<GainTreasuresInfo> copperList
    {
        get { return _copperList; }
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
