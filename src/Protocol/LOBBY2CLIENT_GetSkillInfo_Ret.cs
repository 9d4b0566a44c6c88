/*
 * Reports the skill point count and a recovery time to the client. Both are required uint fields
 * that protobuf-net writes even when they are zero, after the cmdId tag in field 1.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
  [Serializable, ProtoContract(Name="LOBBY2CLIENT_GetSkillInfo_Ret")]
  public class LOBBY2CLIENT_GetSkillInfo_Ret : IExtensible
  {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SKILLINFO_RET;
    private uint _skillpoint;
    /// <summary>
    /// TwosComplement on a uint encodes a plain unsigned varint with no zigzag step. For example,
    /// 300 takes two bytes on the wire and 0 takes one.
    /// </summary>
    private uint _recoveryTime;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired=false, Name="cmdId", DataFormat=DataFormat.TwosComplement), DefaultValue(PacketDef.LOBBY2CLIENT_SKILLINFO_RET)]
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

    [ProtoMember(2, IsRequired=true, Name="skillpoint", DataFormat=DataFormat.TwosComplement)]
    public uint skillpoint
    {
      get
      {
        return this._skillpoint;
      }
      set
      {
        this._skillpoint = value;
      }
    }

    [ProtoMember(3, IsRequired=true, Name="recoveryTime", DataFormat=DataFormat.TwosComplement)]
    public uint recoveryTime
    {
      get
      {
        return this._recoveryTime;
      }
      set
      {
        this._recoveryTime = value;
      }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
