/*
 * A protobuf-net reply for opening a box, carrying a required ret value, an optional boxtimes
 * count and a repeated sources list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_OpenSecretHoleBox_Ret")]
  public class LOBBY2CLIENT_OpenSecretHoleBox_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_OpenSecretHoleBox_Ret() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_OPENSECRETHOLEBOX_RET;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_OPENSECRETHOLEBOX_RET)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// boxtimes defaults to 0 and is skipped when 0, so a reply without it reads back as 0.
    /// </summary>
    private uint _boxtimes = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="boxtimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint boxtimes
    {
      get { return _boxtimes; }
      set { _boxtimes = value; }
    }
    /// <summary>
    /// sources is get-only and starts empty; an empty list writes nothing for tag 4.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    [global::ProtoBuf.ProtoMember(4, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientSource> sources
    {
      get { return _sources; }
    }
    /// <summary>
    /// Keeps fields with tags this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
