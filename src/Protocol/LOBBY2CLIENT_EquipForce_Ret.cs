/*
 * Reply to an equipment operation. Besides the result code, it echoes templateId, equipIndex and
 * opType, which are always written. It may also carry an updated HeroEquipInfo and an attrIndex,
 * which protobuf-net leaves out when they are null or zero.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_EquipForce_Ret")]
  public class LOBBY2CLIENT_EquipForce_Ret : IExtensible
  {
    /// <summary>
    /// The initializer must stay equal to the DefaultValue on cmdId. protobuf-net omits the field
    /// when the value matches, and the receiver then relies on this initializer to recover it.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_EQUIP_FORCE_RET;
    private uint _ret;
    private uint _templateId;
    private uint _equipIndex;
    private uint _opType;
    /// <summary>
    /// Null until set or decoded. With a null default, field 6 is written only when an object is
    /// present, so readers must handle null when the server sends none.
    /// </summary>
    private HeroEquipInfo _newEquipInfo;
    private uint _attrIndex;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_EQUIP_FORCE_RET), ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement)]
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

    [ProtoMember(3, IsRequired=true, Name="templateId", DataFormat=DataFormat.TwosComplement)]
    public uint templateId
    {
      get
      {
        return this._templateId;
      }
      set
      {
        this._templateId = value;
      }
    }

    [ProtoMember(4, IsRequired=true, Name="equipIndex", DataFormat=DataFormat.TwosComplement)]
    public uint equipIndex
    {
      get
      {
        return this._equipIndex;
      }
      set
      {
        this._equipIndex = value;
      }
    }

    [ProtoMember(5, IsRequired=true, Name="opType", DataFormat=DataFormat.TwosComplement)]
    public uint opType
    {
      get
      {
        return this._opType;
      }
      set
      {
        this._opType = value;
      }
    }

    [DefaultValue((string) null), ProtoMember(6, IsRequired=false, Name="newEquipInfo", DataFormat=DataFormat.Default)]
    public HeroEquipInfo newEquipInfo
    {
      get
      {
        return this._newEquipInfo;
      }
      set
      {
        this._newEquipInfo = value;
      }
    }

    /// <summary>
    /// Zero is not written and reads back as zero, so a zero attrIndex cannot be told apart from an
    /// absent one.
    /// </summary>
    [ProtoMember(7, IsRequired=false, Name="attrIndex", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
    public uint attrIndex
    {
      get
      {
        return this._attrIndex;
      }
      set
      {
        this._attrIndex = value;
      }
    }

    /// <summary>
    /// Keeps fields whose tags are not declared in this class, so they survive a decode and
    /// re-encode. The store is created only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
