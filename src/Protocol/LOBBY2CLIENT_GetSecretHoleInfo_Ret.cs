/*
 * A protobuf-net reply describing the secret-hole state. Unlike the other replies, it has no ret
 * member, and five scalars are required: currid, floor, boxtimes, totalstar and stars. These are
 * written even when 0. Alongside them it carries repeated buff, buff_buy, hole and robot lists, an
 * optional goods record and an optional floor_stars count. Tag 9 is assigned to no member, so a
 * field 9 in incoming data is not mapped to a property and ends up in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Zenlavio.Protocol{ 
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetSecretHoleInfo_Ret")]
  public class LOBBY2CLIENT_GetSecretHoleInfo_Ret : global::ProtoBuf.IExtensible
  {
    public LOBBY2CLIENT_GetSecretHoleInfo_Ret() {}
    
    private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETSECRETHOLEINFO_RET;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETSECRETHOLEINFO_RET)]
    public PacketDef cmdId
    {
      get { return _cmdId; }
      set { _cmdId = value; }
    }
    /// <summary>
    /// Required members have no DefaultValue attribute, so an instance sent with all of them at 0
    /// still writes tags 2, 3, 4, 7 and 8.
    /// </summary>
    private uint _currid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="currid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint currid
    {
      get { return _currid; }
      set { _currid = value; }
    }
    private uint _floor;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint floor
    {
      get { return _floor; }
      set { _floor = value; }
    }
    private uint _boxtimes;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="boxtimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boxtimes
    {
      get { return _boxtimes; }
      set { _boxtimes = value; }
    }
    /// <summary>
    /// buff and buff_buy are separate lists under tags 5 and 11; filling one never affects the
    /// other.
    /// </summary>
    private readonly List<uint> _buff = new List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> buff
    {
      get { return _buff; }
    }
    
    /// <summary>
    /// Each SecretHole is written as its own length-delimited tag 6 entry, and reading preserves
    /// that order.
    /// </summary>
    private readonly List<SecretHole> _hole = new List<SecretHole>();
    [global::ProtoBuf.ProtoMember(6, Name=@"hole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<SecretHole> hole
    {
      get { return _hole; }
    }
    private uint _totalstar;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="totalstar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalstar
    {
      get { return _totalstar; }
      set { _totalstar = value; }
    }
    private uint _stars;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    /// <summary>
    /// robot jumps from tag 8 to tag 10, leaving tag 9 unused in this contract.
    /// </summary>
    private readonly List<RobotEffect> _robot = new List<RobotEffect>();
    [global::ProtoBuf.ProtoMember(10, Name=@"robot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<RobotEffect> robot
    {
      get { return _robot; }
    }
    private readonly List<uint> _buff_buy = new List<uint>();
    [global::ProtoBuf.ProtoMember(11, Name=@"buff_buy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> buff_buy
    {
      get { return _buff_buy; }
    }
    
    /// <summary>
    /// goods is null unless the sender included it.
    /// </summary>
    private ClientGoodsInfo _goods = default(ClientGoodsInfo);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(ClientGoodsInfo))]
    public ClientGoodsInfo goods
    {
      get { return _goods; }
      set { _goods = value; }
    }
    /// <summary>
    /// floor_stars is optional here, whereas stars and totalstar above are required.
    /// </summary>
    private uint _floor_stars = default(uint);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="floor_stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint floor_stars
    {
      get { return _floor_stars; }
      set { _floor_stars = value; }
    }
    /// <summary>
    /// Unknown fields, such as a stray tag 9, are kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
