/*
 * Replies to a chapter reward claim: result code, chapter id and copyType are required, boxIndex
 * is optional with a zero default, and the items arrive as a repeated ClientSource list. Field
 * numbers follow declaration order, so copyType is field 6 and comes after the list on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
  [Serializable, ProtoContract(Name=@"LOBBY2CLIENT_GetChapterReward_Ret")]
  public class LOBBY2CLIENT_GetChapterReward_Ret : IExtensible {
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET;
    private uint _ret;
    private uint _chapterId;
    private uint _boxIndex;
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    private uint _copyType;
    private IExtension extensionObject;

    [DefaultValue(PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET)]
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

    [ProtoMember(3, IsRequired = true, Name=@"chapterId", DataFormat = DataFormat.TwosComplement)]
    public uint chapterId
    {
        get { return _chapterId;}
        set { _chapterId = value; }
    }

    /// <summary>
    /// A boxIndex of 0 is not written, and a missing field 4 reads as 0, so a value of 0 and an
    /// absent field look the same to the reader.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"boxIndex", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(uint))]
    public uint boxIndex
    {
        get { return _boxIndex;}
        set { _boxIndex = value; }
    }

    /// <summary>
    /// Filled by appending on read; each ClientSource is one length-delimited entry in field 5.
    /// </summary>
    [ProtoMember(5, Name=@"sources", DataFormat = DataFormat.Default)]
    public List<ClientSource> sources
    {
        get { return _sources; }
    }

    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name=@"copyType", DataFormat = DataFormat.TwosComplement)]
    public uint copyType
    {
        get { return _copyType;}
        set { _copyType = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
      }
  }
  
}
