/*
 * Declares protobuf-net message contracts: each class maps tagged properties to protobuf fields,
 * so instances can be serialized to and parsed from the protobuf wire format. Several classes nest
 * others: DbHandBook holds a list of DbHandBookEle, ServerTeamConf holds TodayTime values and a
 * list of STeamWinProperty, ClientServerWarPlayer wraps a ClientBattlePlayer, and
 * ClientContinueCharge holds lists of SourceList. Only the tag numbers and data formats fix the
 * byte layout; property names, declaration order and field placement do not. Each class implements
 * IExtensible, so fields it does not declare are kept and written back out.
 */
namespace Zenlavio.Protocol {

  /// <summary>
  /// The Name in ProtoContract is the message name used for schema purposes. Tags 1, 2, 3 and 6 are
  /// required scalars that are always written. Tags 4, 5 and 7 to 11 are repeated fields that are
  /// written only when their lists hold elements.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"ClientContinueCharge")]
  public class ClientContinueCharge : ProtoBuf.IExtensible {
    private uint _index;
    private uint _cd;
    private string _name;
    private uint _chargeType;
    /// <summary>
    /// Every list field is readonly and created with the object, so its getter never returns null.
    /// With no setter, protobuf-net adds parsed elements into this same list instance. Parsing into
    /// an object that already holds data therefore appends to it rather than replacing it.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _line = new System.Collections.Generic.List<uint>();
    private readonly System.Collections.Generic.List<uint> _skillIndex = new System.Collections.Generic.List<uint>();
    private readonly System.Collections.Generic.List<uint> _chargeValue = new System.Collections.Generic.List<uint>();
    private readonly System.Collections.Generic.List<SourceList> _chargePrize = new System.Collections.Generic.List<SourceList>();
    private readonly System.Collections.Generic.List<SourceList> _chargePrize2 = new System.Collections.Generic.List<SourceList>();
    private readonly System.Collections.Generic.List<SourceList> _chargePrize3 = new System.Collections.Generic.List<SourceList>();
    private readonly System.Collections.Generic.List<SourceList> _chargePrize4 = new System.Collections.Generic.List<SourceList>();
    /// <summary>
    /// This is the store for fields that this contract does not declare. It stays null until
    /// protobuf-net asks for it with createIfMissing set to true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// IsRequired = true makes protobuf-net write the field even when it is 0. With TwosComplement,
    /// a uint is written as a plain varint: 5 takes one byte and 300 takes two. Changing the tag
    /// number 1 breaks compatibility with any peer that still uses the old number.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint index {
      get { return _index; }
      set { _index = value; }
    }
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cd", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint cd {
      get { return _cd; }
      set { _cd = value; }
    }
    /// <summary>
    /// Written as a length-prefixed string. The backing field starts as null and has no default, so
    /// a new instance has no name until one is assigned.
    /// </summary>
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Not packed, so each element is written with its own key. For example, [5, 7] under tag 4
    /// becomes the four bytes 0x20 0x05 0x20 0x07, where 0x20 is (4 &lt;&lt; 3) | 0. An empty list
    /// writes nothing.
    /// </summary>
    [ProtoBuf.ProtoMember(4, Name=@"line", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> line {
      get { return _line; }
    }

    [ProtoBuf.ProtoMember(5, Name=@"skillIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> skillIndex {
      get { return _skillIndex; }
    }

    /// <summary>
    /// This property is declared after tags 4 and 5, but that order has no effect on the wire. Only
    /// the number 6 identifies it.
    /// </summary>
    [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"chargeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint chargeType {
      get { return _chargeType; }
      set { _chargeType = value; }
    }
    [ProtoBuf.ProtoMember(7, Name=@"chargeValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> chargeValue {
      get { return _chargeValue; }
    }

    /// <summary>
    /// Each SourceList element is written as its own length-prefixed nested message under tag 8.
    /// Elements keep their list order. chargePrize2 to chargePrize4 follow the same pattern under
    /// tags 9, 10 and 11.
    /// </summary>
    [ProtoBuf.ProtoMember(8, Name=@"chargePrize", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<SourceList> chargePrize {
      get { return _chargePrize; }
    }

    [ProtoBuf.ProtoMember(9, Name=@"chargePrize2", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<SourceList> chargePrize2 {
      get { return _chargePrize2; }
    }

    [ProtoBuf.ProtoMember(10, Name=@"chargePrize3", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<SourceList> chargePrize3 {
      get { return _chargePrize3; }
    }

    [ProtoBuf.ProtoMember(11, Name=@"chargePrize4", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<SourceList> chargePrize4 {
      get { return _chargePrize4; }
    }

    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IExtensible.
    /// It hands the ref field to Extensible.GetExtensionObject, which creates the store on demand
    /// when createIfMissing is true.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// A two-field message: key under tag 1 and val under tag 2. Both are required, so even key = 0,
  /// val = 0 encodes to four bytes: 0x08 0x00 0x10 0x00.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"DbHandBookEle")]
  public class DbHandBookEle : ProtoBuf.IExtensible {
    private uint _key;
    private uint _val;
    private ProtoBuf.IExtension extensionObject;

    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint key {
      get { return _key; }
      set { _key = value; }
    }
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"val", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint val {
      get { return _val; }
      set { _val = value; }
    }
    /// <summary>
    /// Same extension hookup as in ClientContinueCharge: unknown fields read into this object are
    /// kept in extensionObject.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Wraps a repeated DbHandBookEle list. The list is plain, so nothing enforces unique keys or
  /// ordering. Duplicate keys survive a round trip unchanged, and any lookup by key must be built
  /// by the caller.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"DbHandBook")]
  public class DbHandBook : ProtoBuf.IExtensible {
    private readonly System.Collections.Generic.List<DbHandBookEle> _one = new System.Collections.Generic.List<DbHandBookEle>();
    private ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Each element is framed as tag 1, wire type 2, followed by a length. For an element with key
    /// = 1 and val = 2, the body is 0x08 0x01 0x10 0x02. The entry is then 0x0A 0x04 plus that
    /// body, six bytes in all.
    /// </summary>
    [ProtoBuf.ProtoMember(1, Name=@"one", DataFormat = ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<DbHandBookEle> one {
      get { return _one; }
    }

    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Has the same tags, types and data formats as DbHandBookEle. The two contracts therefore
  /// produce identical bytes, and data written with one can be parsed with the other.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"ClientHandBook")]
  public class ClientHandBook : ProtoBuf.IExtensible {
    private uint _key;
    private uint _val;
    private ProtoBuf.IExtension extensionObject;

    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint key {
      get { return _key; }
      set { _key = value; }
    }
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"val", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public uint val {
      get { return _val; }
      set { _val = value; }
    }
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Mixes optional and required fields. server_id, server_name and mailtime are skipped when they
  /// hold their default values. charid, photo, name, actid and turnnum are always written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerTurntableData")]
  public class PlayerTurntableData : global::ProtoBuf.IExtensible {

    /// <summary>
    /// DefaultValue(0) on an optional field makes protobuf-net skip writing it when the value is 0.
    /// On reading, the missing field leaves the backing field at 0, so the value still round-trips.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint server_id {
      get { return _server_id; }
      set { _server_id = value; }
    }
    private uint _server_id;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string server_name {
      get { return _server_name; }
      set { _server_name = value; }
    }
    /// <summary>
    /// Starts as string.Empty to match DefaultValue(""). This way a new instance emits no tag 2,
    /// and a parse that lacks tag 2 leaves an empty string rather than null.
    /// </summary>
    private string _server_name = string.Empty;

    /// <summary>
    /// A ulong varint takes up to ten bytes. Values below 128 still take just one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }
    private ulong _charid;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo {
      get { return _photo; }
      set { _photo = value; }
    }
    private uint _photo;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Unlike server_name, this required string starts as null.
    /// </summary>
    private string _name;

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"actid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint actid {
      get { return _actid; }
      set { _actid = value; }
    }
    private uint _actid;

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"turnnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint turnnum {
      get { return _turnnum; }
      set { _turnnum = value; }
    }
    private uint _turnnum;

    /// <summary>
    /// Optional and omitted when it is 0, so a reader cannot tell an explicit 0 from an absent
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mailtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint mailtime {
      get { return _mailtime; }
      set { _mailtime = value; }
    }
    private uint _mailtime;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation. The extension store is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A two-field message whose goodsid (tag 1) and num (tag 2) are both required, so both are
  /// written even when they are 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GlobalGoodsConf")]
  public class GlobalGoodsConf : global::ProtoBuf.IExtensible {

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goodsid {
      get { return _goodsid; }
      set { _goodsid = value; }
    }
    private uint _goodsid;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint num {
      get { return _num; }
      set { _num = value; }
    }
    private uint _num;

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Nearly all of these fields are optional uints with default 0. Only nonzero values reach the
  /// wire, which keeps a mostly empty configuration small. Tag 22 is a float, and tag 26 is a
  /// repeated list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerWarConf")]
  public class ServerWarConf : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This list backs tag 26. It is declared here at the top, away from its property, which has no
    /// effect on encoding.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _score_enemy_effect = new global::System.Collections.Generic.List<uint>();

    /// <summary>
    /// Example: an instance whose only nonzero field is score_open_day = 3 encodes to the two bytes
    /// 0x08 0x03. Every other field is 0 and is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score_open_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_open_day {
      get { return _score_open_day; }
      set { _score_open_day = value; }
    }
    private uint _score_open_day;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score_open_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_open_hour {
      get { return _score_open_hour; }
      set { _score_open_hour = value; }
    }
    private uint _score_open_hour;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score_close_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_close_day {
      get { return _score_close_day; }
      set { _score_close_day = value; }
    }
    private uint _score_close_day;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"score_close_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_close_hour {
      get { return _score_close_hour; }
      set { _score_close_hour = value; }
    }
    private uint _score_close_hour;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fight_open_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_open_day {
      get { return _fight_open_day; }
      set { _fight_open_day = value; }
    }
    private uint _fight_open_day;

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fight_open_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_open_hour {
      get { return _fight_open_hour; }
      set { _fight_open_hour = value; }
    }
    private uint _fight_open_hour;

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fight_close_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_close_day {
      get { return _fight_close_day; }
      set { _fight_close_day = value; }
    }
    private uint _fight_close_day;

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"fight_close_hour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_close_hour {
      get { return _fight_close_hour; }
      set { _fight_close_hour = value; }
    }
    private uint _fight_close_hour;

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"country_fight_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint country_fight_num {
      get { return _country_fight_num; }
      set { _country_fight_num = value; }
    }
    private uint _country_fight_num;

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"fight_show_topnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_show_topnum {
      get { return _fight_show_topnum; }
      set { _fight_show_topnum = value; }
    }
    private uint _fight_show_topnum;

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"fight_enemy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_enemy_num {
      get { return _fight_enemy_num; }
      set { _fight_enemy_num = value; }
    }
    private uint _fight_enemy_num;

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"score_rank_country_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_rank_country_num {
      get { return _score_rank_country_num; }
      set { _score_rank_country_num = value; }
    }
    private uint _score_rank_country_num;

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"fight_rank_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_rank_num {
      get { return _fight_rank_num; }
      set { _fight_rank_num = value; }
    }
    private uint _fight_rank_num;

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"score_win_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_score {
      get { return _score_win_score; }
      set { _score_win_score = value; }
    }
    private uint _score_win_score;

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"score_win_scoremin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_scoremin {
      get { return _score_win_scoremin; }
      set { _score_win_scoremin = value; }
    }
    private uint _score_win_scoremin;

    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"score_win_scoremax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_scoremax {
      get { return _score_win_scoremax; }
      set { _score_win_scoremax = value; }
    }
    private uint _score_win_scoremax;

    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"score_win_honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_honor {
      get { return _score_win_honor; }
      set { _score_win_honor = value; }
    }
    private uint _score_win_honor;

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"score_win_honormin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_honormin {
      get { return _score_win_honormin; }
      set { _score_win_honormin = value; }
    }
    private uint _score_win_honormin;

    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"score_win_honormax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_win_honormax {
      get { return _score_win_honormax; }
      set { _score_win_honormax = value; }
    }
    private uint _score_win_honormax;

    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"score_lose_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_lose_score {
      get { return _score_lose_score; }
      set { _score_lose_score = value; }
    }
    private uint _score_lose_score;

    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"score_lose_honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_lose_honor {
      get { return _score_lose_honor; }
      set { _score_lose_honor = value; }
    }
    private uint _score_lose_honor;

    /// <summary>
    /// FixedSize makes this float a 4-byte fixed32 value (wire type 5). Its key is (22 &lt;&lt; 3)
    /// | 5 = 181, which as a varint is 0xB5 0x01, so a nonzero value costs six bytes. A value of 0
    /// is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"effect_check_per", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float effect_check_per {
      get { return _effect_check_per; }
      set { _effect_check_per = value; }
    }
    private float _effect_check_per;

    /// <summary>
    /// Although it sits next to effect_check_per, this field is a uint varint, not a float.
    /// Changing either its type or its data format changes the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"effect_skip_per", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint effect_skip_per {
      get { return _effect_skip_per; }
      set { _effect_skip_per = value; }
    }
    private uint _effect_skip_per;

    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"fight_win_honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_win_honor {
      get { return _fight_win_honor; }
      set { _fight_win_honor = value; }
    }
    private uint _fight_win_honor;

    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"fight_lose_honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint fight_lose_honor {
      get { return _fight_lose_honor; }
      set { _fight_lose_honor = value; }
    }
    private uint _fight_lose_honor;

    /// <summary>
    /// Repeated and not packed: each uint is written with its own key under tag 26, whose key is
    /// (26 &lt;&lt; 3) = 208 and takes two varint bytes. There is no setter, so parsing appends to
    /// the existing list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, Name=@"score_enemy_effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> score_enemy_effect {
      get { return _score_enemy_effect; }
    }

    /// <summary>
    /// Tag 27 is declared last. Its key, 216, needs two bytes, as do all keys from tag 16 upward.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"score_open_players", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score_open_players {
      get { return _score_open_players; }
      set { _score_open_players = value; }
    }
    private uint _score_open_players;
    /// <summary>
    /// Holds any fields a newer peer sends that this contract does not declare, so they are written
    /// back on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// times is required and always written. atkHurt and defHurt are optional and skipped when they
  /// are 0. An instance with times = 0 still encodes as 0x08 0x00.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STeamWinProperty")]
  public class STeamWinProperty : global::ProtoBuf.IExtensible {

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint times {
      get { return _times; }
      set { _times = value; }
    }
    private uint _times;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"atkHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint atkHurt {
      get { return _atkHurt; }
      set { _atkHurt = value; }
    }
    private uint _atkHurt;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"defHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint defHurt {
      get { return _defHurt; }
      set { _defHurt = value; }
    }
    private uint _defHurt;

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Combines an optional nested TodayTime, a repeated TodayTime list, seven repeated uint lists
  /// and a repeated STeamWinProperty list. Nothing in this class ties the lengths of these lists to
  /// each other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerTeamConf")]
  public class ServerTeamConf : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<TodayTime> _TeamHonorDoubleTime = new global::System.Collections.Generic.List<TodayTime>();

    /// <summary>
    /// This nested message starts as null, and DefaultValue(null) means it is skipped while null. A
    /// parse without tag 1 leaves it null, so readers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TeamOpenTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TodayTime TeamOpenTime {
      get { return _TeamOpenTime; }
      set { _TeamOpenTime = value; }
    }
    private TodayTime _TeamOpenTime = null;

    /// <summary>
    /// Each TodayTime is written as a separate length-prefixed entry under tag 2. There is no
    /// setter, so parsing adds into this list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"TeamHonorDoubleTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TodayTime> TeamHonorDoubleTime {
      get { return _TeamHonorDoubleTime; }
    }

    /// <summary>
    /// List fields here are declared next to their properties, unlike in ServerWarConf. Field
    /// placement does not affect the wire format.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _TeamScoreAddPer = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(3, Name=@"TeamScoreAddPer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamScoreAddPer {
      get { return _TeamScoreAddPer; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamScore = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(4, Name=@"TeamScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamScore {
      get { return _TeamScore; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamHonor = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(5, Name=@"TeamHonor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamHonor {
      get { return _TeamHonor; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamFightEffectPer = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(6, Name=@"TeamFightEffectPer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamFightEffectPer {
      get { return _TeamFightEffectPer; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamFightAttr = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(7, Name=@"TeamFightAttr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamFightAttr {
      get { return _TeamFightAttr; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamFightFactor = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(8, Name=@"TeamFightFactor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamFightFactor {
      get { return _TeamFightFactor; }
    }

    private readonly global::System.Collections.Generic.List<uint> _TeamRobotEffectPer = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(9, Name=@"TeamRobotEffectPer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> TeamRobotEffectPer {
      get { return _TeamRobotEffectPer; }
    }

    /// <summary>
    /// Each STeamWinProperty element is written as a nested message under tag 10, and its own
    /// required times field is always present inside.
    /// </summary>
    private readonly global::System.Collections.Generic.List<STeamWinProperty> _property = new global::System.Collections.Generic.List<STeamWinProperty>();

    [global::ProtoBuf.ProtoMember(10, Name=@"property", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<STeamWinProperty> property {
      get { return _property; }
    }

    /// <summary>
    /// Unknown-field store, handed to protobuf-net through the explicit GetExtensionObject below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a required ClientBattlePlayer and adds optional country, rank, score and win values,
  /// which are omitted when 0 or false.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientServerWarPlayer")]
  public class ClientServerWarPlayer : global::ProtoBuf.IExtensible {

    /// <summary>
    /// Required, yet it starts as null, so a new instance has no battle_player until one is
    /// assigned. The nested message is written length-prefixed under tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientBattlePlayer battle_player {
      get { return _battle_player; }
      set { _battle_player = value; }
    }
    private ClientBattlePlayer _battle_player = null;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"country", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint country {
      get { return _country; }
      set { _country = value; }
    }
    private uint _country;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rank {
      get { return _rank; }
      set { _rank = value; }
    }
    private uint _rank;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint score {
      get { return _score; }
      set { _score = value; }
    }
    private uint _score;

    /// <summary>
    /// A bool is written as a varint: true encodes as 0x28 0x01 under tag 5. Because of
    /// DefaultValue(false), false is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool win {
      get { return _win; }
      set { _win = value; }
    }
    private bool _win;

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// All six fields are required uints, so every one is always written. Even an all-zero instance
  /// encodes to twelve bytes: six one-byte keys for tags 1 to 6, each followed by a one-byte 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerTeamBattle")]
  public class ServerTeamBattle : global::ProtoBuf.IExtensible {

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hp {
      get { return _hp; }
      set { _hp = value; }
    }
    private uint _hp;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"atk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint atk {
      get { return _atk; }
      set { _atk = value; }
    }
    private uint _atk;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"forceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint forceLevel {
      get { return _forceLevel; }
      set { _forceLevel = value; }
    }
    private uint _forceLevel;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"refineLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint refineLevel {
      get { return _refineLevel; }
      set { _refineLevel = value; }
    }
    private uint _refineLevel;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nature", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint nature {
      get { return _nature; }
      set { _nature = value; }
    }
    private uint _nature;

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"equipStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint equipStar {
      get { return _equipStar; }
      set { _equipStar = value; }
    }
    private uint _equipStar;

    /// <summary>
    /// Holds fields outside tags 1 to 6 read from the wire, so they are written back out on
    /// re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
