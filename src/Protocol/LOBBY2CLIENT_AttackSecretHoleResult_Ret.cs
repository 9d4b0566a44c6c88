/*
 * A protobuf-net contract for a lobby-to-client reply about an attack result. It carries a
 * required ret value, optional counters for id, floor, floor_star, stars, totalstar, source_crit
 * and floor_stars, and two flags, iswin and add_times. It also has repeated sources and buff lists
 * and an optional nested goods record. The serializer matches each property by the numeric tag in
 * its ProtoMember attribute, so the tags, not the property names or declaration order, fix the
 * wire layout. Optional members equal to their DefaultValue are left off the wire, and a reader
 * that finds them absent keeps the field initializer value, which is that same default.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_AttackSecretHoleResult_Ret")]
  public class LOBBY2CLIENT_AttackSecretHoleResult_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_AttackSecretHoleResult_Ret() {}
    
    /// <summary>
    /// cmdId starts at this message's own PacketDef value, and the DefaultValue is the same, so an
    /// untouched instance never writes tag 1 and a freshly read one still reports the right command
    /// id.
    /// </summary>
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    private uint _ret;
    /// <summary>
    /// IsRequired makes ret go onto the wire even when it is 0, while the optional uints below are
    /// dropped when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ret
    {
      get { return _ret; }
      set { _ret = value; }
    }
    /// <summary>
    /// Like the other optional uints here, id defaults to 0, so a reader cannot tell a sent 0 from
    /// an omitted field.
    /// </summary>
    private uint _id = default(uint);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _floor = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint floor
    {
      get { return _floor; }
      set { _floor = value; }
    }
    private uint _floor_star = default(uint);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="floor_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint floor_star
    {
      get { return _floor_star; }
      set { _floor_star = value; }
    }
    private uint _stars = default(uint);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    private uint _totalstar = default(uint);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="totalstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint totalstar
    {
      get { return _totalstar; }
      set { _totalstar = value; }
    }
    /// <summary>
    /// iswin is written only when true; DataFormat.Default encodes a bool as a varint of 0 or 1.
    /// </summary>
    private bool _iswin = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool iswin
    {
      get { return _iswin; }
      set { _iswin = value; }
    }
    /// <summary>
    /// Repeated members are get-only lists created once; the deserializer appends decoded items
    /// into this same list, and an empty list writes nothing. Without IsPacked, each element goes
    /// out under its own tag 9.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
    [global::ProtoBuf.ProtoMember(9, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientSource> sources
    {
      get { return _sources; }
    }
    /// <summary>
    /// goods is a nested message written length-delimited; its default is null, so it is omitted
    /// unless set and reads null when the sender left it out.
    /// </summary>
    private ClientGoodsInfo _goods = default(ClientGoodsInfo);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientGoodsInfo))]
    public ClientGoodsInfo goods
    {
      get { return _goods; }
      set { _goods = value; }
    }
    /// <summary>
    /// Each uint in buff is written as a separate tag 11 varint, in list order.
    /// </summary>
    private readonly List<uint> _buff = new List<uint>();
    [global::ProtoBuf.ProtoMember(11, Name=@"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> buff
    {
      get { return _buff; }
    }
    
    private uint _source_crit = default(uint);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="source_crit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint source_crit
    {
      get { return _source_crit; }
      set { _source_crit = value; }
    }
    private uint _floor_stars = default(uint);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="floor_stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint floor_stars
    {
      get { return _floor_stars; }
      set { _floor_stars = value; }
    }
    private bool _add_times = default(bool);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="add_times", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool add_times
    {
      get { return _add_times; }
      set { _add_times = value; }
    }
    /// <summary>
    /// Keeps fields whose tags this class does not declare, so they survive a read followed by a
    /// write of the same instance; the holder is created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
