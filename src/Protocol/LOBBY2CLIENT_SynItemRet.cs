/*
 * Replies to a SynItem request: required result code, type and used item id, a repeated
 * ClientSource list, and an optional error string. Field 5, useditemid, follows the list on the
 * wire because of its tag number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_SynItemRet")]
  public class LOBBY2CLIENT_SynItemRet : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SYN_ITEM_RET;
    private uint _ret;
    private uint _type;
    private readonly List<ClientSource> _items = new List<ClientSource>();
    private uint _useditemid;
    /// <summary>
    /// Starts as string.Empty so err_str is not null on a fresh object; because that equals the
    /// DefaultValue on the property, it is not written unless changed.
    /// </summary>
    private string _err_str = string.Empty;

    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SYN_ITEM_RET)]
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
    /// Get-only; entries are added to this list rather than a new list being assigned.
    /// </summary>
    [ProtoMember(4, Name=@"items", DataFormat = DataFormat.Default)]
    public List<ClientSource> items
    {
        get { return _items; }
    }

    /// <summary>
    /// Required although it comes after the repeated field, so it is written even at 0.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"useditemid", DataFormat = DataFormat.TwosComplement)]
    public uint useditemid
    {
        get { return _useditemid;}
        set { _useditemid = value; }
    }

    [ProtoMember(6, IsRequired = false, Name=@"err_str", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string err_str
    {
        get { return _err_str;}
        set { _err_str = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
