/*
 * Reply to a sacrifice request. It returns the result code with an itemId and an itemNum, and
 * protobuf-net always writes all three because they are required.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_Sacrifice_Ret")]
  public class LOBBY2CLIENT_Sacrifice_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SACRIFICE_RET;
    private uint _ret;
    private uint _itemId;
    /// <summary>
    /// An unsigned count encoded as a varint of up to five bytes. Values above int.MaxValue are
    /// valid here, so readers converting to int must guard against overflow.
    /// </summary>
    private uint _itemNum;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_SACRIFICE_RET), ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement)]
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

    [ProtoMember(3, IsRequired=true, Name="itemId", DataFormat=DataFormat.TwosComplement)]
    public uint itemId
    {
      get
      {
        return this._itemId;
      }
      set
      {
        this._itemId = value;
      }
    }

    [ProtoMember(4, IsRequired=true, Name="itemNum", DataFormat=DataFormat.TwosComplement)]
    public uint itemNum
    {
      get
      {
        return this._itemNum;
      }
      set
      {
        this._itemNum = value;
      }
    }

    /// <summary>
    /// Lets fields with undeclared tags round-trip through this class. The store in extensionObject
    /// is created only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
