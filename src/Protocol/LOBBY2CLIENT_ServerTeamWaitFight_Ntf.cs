/*
 * A protobuf-net notification with a required seconds count, an optional iscancle flag and an
 * optional charid.
 */
using System;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_ServerTeamWaitFight_Ntf")]
  public class LOBBY2CLIENT_ServerTeamWaitFight_Ntf : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_ServerTeamWaitFight_Ntf() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// seconds is required and written even when 0.
    /// </summary>
    private uint _seconds;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint seconds
    {
      get { return _seconds; }
      set { _seconds = value; }
    }
    /// <summary>
    /// iscancle defaults to false and is sent only when true.
    /// </summary>
    private bool _iscancle = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="iscancle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool iscancle
    {
      get { return _iscancle; }
      set { _iscancle = value; }
    }
    /// <summary>
    /// charid defaults to 0 and is dropped at that value, so a reader sees 0 when it was not sent.
    /// </summary>
    private ulong _charid = default(ulong);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// Unknown incoming fields are held here and written back out on reserialisation.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
