/*
 * Replies to an item sale with only a command id and a required result code.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_SaleItemRet")]
  public class LOBBY2CLIENT_SaleItemRet : IExtensible {
    /// <summary>
    /// Equal to the DefaultValue on cmdId, so a freshly built reply serializes just field 2.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SALE_ITEM_RET;
    private uint _ret;

    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SALE_ITEM_RET)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    /// <summary>
    /// The result code is required and goes out even when 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
