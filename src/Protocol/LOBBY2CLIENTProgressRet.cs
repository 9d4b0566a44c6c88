/*
 * Carries a lobby-to-client progress reply as a protobuf-net message: a command id plus three
 * required unsigned counters written as plain varints.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENTProgressRet")]
  public class LOBBY2CLIENTProgressRet : IExtensible {
    /// <summary>
    /// Starts as LOBBY2CLIENT_PROGRESS_RET, and the DefaultValue on cmdId names the same constant,
    /// so protobuf-net skips field 1 while it is unchanged and a reader keeps this initializer
    /// value.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_PROGRESS_RET;
    private uint _ret;
    private uint _progress;
    private uint _leavePoint;

    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_PROGRESS_RET)]
    public PacketDef cmdId
    {
        get { return _cmdId;}
        set { _cmdId = value; }
    }

    /// <summary>
    /// IsRequired makes fields 2 to 4 go on the wire even when they are zero.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
    public uint ret
    {
        get { return _ret;}
        set { _ret = value; }
    }

    [ProtoMember(3, IsRequired = true, Name=@"progress", DataFormat = DataFormat.TwosComplement)]
    public uint progress
    {
        get { return _progress;}
        set { _progress = value; }
    }

    [ProtoMember(4, IsRequired = true, Name=@"leavePoint", DataFormat = DataFormat.TwosComplement)]
    public uint leavePoint
    {
        get { return _leavePoint;}
        set { _leavePoint = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
