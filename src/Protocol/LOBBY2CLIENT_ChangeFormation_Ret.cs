/*
 * Reply to a formation change. It has a required result code, an optional type, and two lists of
 * uint ids, formation and assistformation. protobuf-net encodes each list as repeated entries
 * under its own field number, one tagged varint per element.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_ChangeFormation_Ret")]
  public class LOBBY2CLIENT_ChangeFormation_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET;
    private uint _ret;
    /// <summary>
    /// Read-only and created up front, so the list is never null. protobuf-net adds decoded entries
    /// to this instance, and an empty list writes nothing to the wire.
    /// </summary>
    private readonly List<uint> _formation = new List<uint>();
    private uint _type;
    /// <summary>
    /// Filled the same way as _formation but under field 5. The two lists are independent, and
    /// nothing here keeps their lengths in step.
    /// </summary>
    private readonly List<uint> _assistformation = new List<uint>();
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET)]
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

    [ProtoMember(3, Name="formation", DataFormat=DataFormat.TwosComplement)]
    public List<uint> formation
    {
      get
      {
        return this._formation;
      }
    }

    /// <summary>
    /// DefaultValue(0L) lets protobuf-net leave type out when it is zero. An absent field keeps the
    /// zero from construction, so zero and "not sent" read the same.
    /// </summary>
    [ProtoMember(4, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint type
    {
      get
      {
        return this._type;
      }
      set
      {
        this._type = value;
      }
    }

    [ProtoMember(5, Name="assistformation", DataFormat=DataFormat.TwosComplement)]
    public List<uint> assistformation
    {
      get
      {
        return this._assistformation;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
