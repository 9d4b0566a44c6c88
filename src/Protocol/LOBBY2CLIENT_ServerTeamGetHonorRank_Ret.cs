/*
 * A protobuf-net reply for an honour-rank query. It carries a required ret value, optional charid,
 * myrank and myhonor values, a repeated list of ClientServerTeamPlayer entries and an onlymine
 * flag. Every optional scalar defaults to 0 or false and is dropped at that value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_ServerTeamGetHonorRank_Ret")]
  public class LOBBY2CLIENT_ServerTeamGetHonorRank_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_ServerTeamGetHonorRank_Ret() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// ret is written even when 0.
    /// </summary>
    private uint _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// charid defaults to 0 and is omitted when 0, so a reader sees 0 for an absent id.
    /// </summary>
    private ulong _charid = default(ulong);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// myrank and myhonor share the 0 default, so a rank or honour of 0 cannot be told apart from a
    /// missing field.
    /// </summary>
    private uint _myrank = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="myrank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint myrank
    {
      get { return _myrank; }
      set { _myrank = value; }
    }
    private uint _myhonor = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="myhonor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint myhonor
    {
      get { return _myhonor; }
      set { _myhonor = value; }
    }
    /// <summary>
    /// Each ClientServerTeamPlayer is written as its own tag 6 sub-message; the list is appended
    /// to, never replaced, when read.
    /// </summary>
    private readonly List<ClientServerTeamPlayer> _item = new List<ClientServerTeamPlayer>();
    [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientServerTeamPlayer> item
    {
      get { return _item; }
    }
    /// <summary>
    /// onlymine is written only when true.
    /// </summary>
    private bool _onlymine = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="onlymine", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool onlymine
    {
      get { return _onlymine; }
      set { _onlymine = value; }
    }
    /// <summary>
    /// Unknown fields arriving on this message are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
