/*
 * Replies to a flop request with a result code, a type and an item index, all required uint fields
 * written as plain varints.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_Flop_Ret")]
  public class LOBBY2CLIENT_Flop_Ret : IExtensible {
    /// <summary>
    /// Starts as LOBBY2CLIENT_FLOP_RET; the DefaultValue on cmdId names the same constant, so the
    /// id is written only if changed.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_FLOP_RET;
    private uint _ret;
    private uint _type;
    private uint _itemIndex;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_FLOP_RET)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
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

    [ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public uint type
    {
        get { return _type;}
        set { _type = value; }
    }

    /// <summary>
    /// Required even at 0, so an item index of 0 still reaches the wire as field 4.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"itemIndex", DataFormat = DataFormat.TwosComplement)]
    public uint itemIndex
    {
        get { return _itemIndex;}
        set { _itemIndex = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
