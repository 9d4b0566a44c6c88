/*
 * Replies to a resolve request with a required result code and the resulting items as a repeated
 * ClientSource list in field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_ResolveRet")]
  public class LOBBY2CLIENT_ResolveRet : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_RESOLVERET;
    private uint _ret;
    /// <summary>
    /// Never null and get-only; protobuf-net appends every field-3 entry it reads, and writes
    /// nothing for an empty list.
    /// </summary>
    private readonly List<ClientSource> _items = new List<ClientSource>();
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_RESOLVERET)]
    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    /// <summary>
    /// Required, so a result code of 0 is still written.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }

    [ProtoMember(3, Name=@"items", DataFormat = DataFormat.Default)]
    public List<ClientSource> items
    {
        get { return _items; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
