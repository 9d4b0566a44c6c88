/*
 * A protobuf-net notification reporting a server-team fight result. It carries a required iswin
 * flag and a required nested res record, an optional charid, an optional ismvp flag and a repeated
 * sources list. The contract Name and the class name use the same spelling, which differs from the
 * PacketDef member name; the tag numbers, not these names, decide how the fields are matched when
 * read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_ServerTeamFightReuslt_Ntf")]
  public class LOBBY2CLIENT_ServerTeamFightReuslt_Ntf : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_ServerTeamFightReuslt_Ntf() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF;
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// Because iswin is required, false is written explicitly rather than omitted as it is for the
    /// optional bools.
    /// </summary>
    private bool _iswin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool iswin
    {
      get { return _iswin; }
      set { _iswin = value; }
    }
    /// <summary>
    /// charid is a 64-bit value encoded as a varint; it defaults to 0 and is skipped at that value.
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
    /// res is marked required but has no initializer, so it is null until assigned.
    /// </summary>
    private ClientServerTeamBattleResult _res;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientServerTeamBattleResult res
    {
      get { return _res; }
      set { _res = value; }
    }
    /// <summary>
    /// ismvp is written only when true.
    /// </summary>
    private bool _ismvp = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="ismvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ismvp
    {
      get { return _ismvp; }
      set { _ismvp = value; }
    }
    /// <summary>
    /// Appended to during deserialisation; an empty list writes no tag 6 entries.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    [global::ProtoBuf.ProtoMember(6, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientSource> sources
    {
      get { return _sources; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
