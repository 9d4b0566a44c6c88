/*
 * Declares protobuf-net message contracts that the rest of the program fills in and passes to the
 * serializer; none of the classes has any logic beyond holding field values. On the wire, a field
 * is identified by the tag number in its ProtoMember attribute, not by its property name or its
 * position, so tags must stay fixed once data has been exchanged. Classes nest by reference:
 * HalfBuy holds HalfBuyElement entries, Achieve holds AchieveElement entries, and ClientRankList
 * holds ClientRank rows. Every class also keeps an extension object, so fields whose tags it does
 * not declare are kept rather than dropped. The warning suppression opened here is ended by the
 * matching restore after the namespace.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;

namespace Zenlavio.Protocol {
  #region Messages

  /// <summary>
  /// Only id (tag 1) is required here, and every other scalar is optional with a zero, empty or
  /// null default, so a sender can leave almost everything out. Tags 1 to 15 fit in a one-byte
  /// field key, but tags 16 to 33 need two bytes. For example, tag 16 as a varint has key
  /// 16&lt;&lt;3|0 = 128, which encodes as 0x80 0x01.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientActivity")]
  public class ClientActivity : pb::IExtensible {
    /// <summary>
    /// protobuf-net needs a parameterless constructor to create the instance before it reads fields
    /// into it. The field initializers below therefore set the starting state of every decoded
    /// message.
    /// </summary>
    public ClientActivity() {}

    private uint _id;
    /// <summary>
    /// Because the field is required, it is written even when it is zero. Its key is 1&lt;&lt;3|0 =
    /// 0x08, so an id of 300 goes out as 0x08 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }

    private uint _closed;
    /// <summary>
    /// The serializer skips a non-required field whose value equals its DefaultValue, so a zero
    /// closed is not written at all. A reader that finds no tag 2 leaves the field at its initial
    /// 0, so a zero still round-trips as zero.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"closed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint closed {
      get { return _closed; }
      set { _closed = value; }
    }

    private uint _opentype;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"opentype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint opentype {
      get { return _opentype; }
      set { _opentype = value; }
    }

    private uint _actype;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"actype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint actype {
      get { return _actype; }
      set { _actype = value; }
    }

    private uint _showBeginTime;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"showBeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint showBeginTime {
      get { return _showBeginTime; }
      set { _showBeginTime = value; }
    }

    private uint _showEndTime;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"showEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint showEndTime {
      get { return _showEndTime; }
      set { _showEndTime = value; }
    }

    private uint _beginTime;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint beginTime {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private uint _endTime;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint endTime {
      get { return _endTime; }
      set { _endTime = value; }
    }

    private uint _playerLev;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"playerLev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLev {
      get { return _playerLev; }
      set { _playerLev = value; }
    }

    /// <summary>
    /// The empty-string initializer matches DefaultValue(""). An omitted name therefore decodes as
    /// empty rather than null. If the two ever differ, a value equal to the attribute is skipped on
    /// write but decodes to the initializer on read.
    /// </summary>
    private string _name = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private string _desc = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }

    /// <summary>
    /// This list is readonly and has only a getter, so it is never null, and the serializer appends
    /// each decoded element to the existing list. Deserializing into an instance that already holds
    /// items adds to them instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.TodayTime> _todayTimes = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.TodayTime>();
    /// <summary>
    /// Each TodayTime is a nested message, written as a length-delimited entry with key
    /// 12&lt;&lt;3|2 = 98.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name = @"todayTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.TodayTime> todayTimes {
      get { return _todayTimes; }
    }

    private readonly global::System.Collections.Generic.List<uint> _values = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// No IsPacked is set, so each element is written with its own key. For example, values [5, 7]
    /// under key 13&lt;&lt;3|0 = 0x68 encode as 0x68 0x05 0x68 0x07, and the reader rebuilds the
    /// list in that same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, Name = @"values", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> values {
      get { return _values; }
    }

    /// <summary>
    /// Each SourceList entry is a separate nested message under tag 14. An empty list writes
    /// nothing, and the reader then sees an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList> _rewards = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList>();
    [global::ProtoBuf.ProtoMember(14, Name = @"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList> rewards {
      get { return _rewards; }
    }

    /// <summary>
    /// Like values, this is an unpacked repeated varint. Duplicate numbers are kept as separate
    /// elements, in the order they arrived.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _rewardGot = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(15, Name = @"rewardGot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> rewardGot {
      get { return _rewardGot; }
    }

    /// <summary>
    /// This is the first field in the class whose key needs two bytes. For 16&lt;&lt;3|0 = 128,
    /// those bytes are 0x80 0x01, before the varint value itself.
    /// </summary>
    private uint _value;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint value {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// Each string is written as its own length-prefixed UTF-8 entry under tag 17. Empty strings
    /// are kept as elements, so the element count survives the round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _childDesc = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(17, Name = @"childDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> childDesc {
      get { return _childDesc; }
    }

    /// <summary>
    /// Unpacked repeated uint values sit under tag 18. The order within the list is kept, but the
    /// code shows no link between this list and any other list's length.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _shareValues = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(18, Name = @"shareValues", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> shareValues {
      get { return _shareValues; }
    }

    /// <summary>
    /// This field shares the SourceList element type with rewards at tag 14. Only the tag number
    /// (19 versus 14) tells the two lists apart on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList> _values2 = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList>();
    [global::ProtoBuf.ProtoMember(19, Name = @"values2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.SourceList> values2 {
      get { return _values2; }
    }

    private readonly global::System.Collections.Generic.List<string> _shareTex = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(20, Name = @"shareTex", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> shareTex {
      get { return _shareTex; }
    }

    /// <summary>
    /// The empty-string initializer matches DefaultValue(""), so an icon that was never sent reads
    /// as empty, not null.
    /// </summary>
    private string _icon = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string icon {
      get { return _icon; }
      set { _icon = value; }
    }

    /// <summary>
    /// This field is optional with a zero default, so a zero activetime is left off the wire and
    /// read back as 0.
    /// </summary>
    private uint _activetime;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"activetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint activetime {
      get { return _activetime; }
      set { _activetime = value; }
    }

    private uint _countdown;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint countdown {
      get { return _countdown; }
      set { _countdown = value; }
    }

    /// <summary>
    /// Each ClientMonthCard is a nested message under tag 24. Its own fields are governed by its
    /// own contract.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientMonthCard> _card = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientMonthCard>();
    [global::ProtoBuf.ProtoMember(24, Name = @"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientMonthCard> card {
      get { return _card; }
    }

    private uint _sequence;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sequence {
      get { return _sequence; }
      set { _sequence = value; }
    }

    /// <summary>
    /// This field shares the ClientItemLimit element type with playerItemLimit. Only tag 26 versus
    /// tag 27 separates the two lists, so swapping the tags would silently exchange their contents
    /// for older readers.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit> _globalItemLimit = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit>();
    [global::ProtoBuf.ProtoMember(26, Name = @"globalItemLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit> globalItemLimit {
      get { return _globalItemLimit; }
    }

    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit> _playerItemLimit = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit>();
    [global::ProtoBuf.ProtoMember(27, Name = @"playerItemLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientItemLimit> playerItemLimit {
      get { return _playerItemLimit; }
    }

    /// <summary>
    /// Unpacked repeated varints sit under tag 28. Each element costs two key bytes plus its value,
    /// because the tag is above 15.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _getTimes = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(28, Name = @"getTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> getTimes {
      get { return _getTimes; }
    }

    /// <summary>
    /// everyValues (tag 29) and everyDoneValues (tag 30) are separate unpacked uint lists. The code
    /// does not enforce that they have equal lengths.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _everyValues = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(29, Name = @"everyValues", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> everyValues {
      get { return _everyValues; }
    }

    private readonly global::System.Collections.Generic.List<uint> _everyDoneValues = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(30, Name = @"everyDoneValues", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> everyDoneValues {
      get { return _everyDoneValues; }
    }

    /// <summary>
    /// A nested LString starts as null. Because of DefaultValue(null), it is not written while it
    /// is null. A reader that gets no tag 31 leaves it null, so callers must check before using it.
    /// It exists alongside the plain name at tag 10.
    /// </summary>
    private global::Zenlavio.Protocol.LString _name_l = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"name_l", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::Zenlavio.Protocol.LString name_l {
      get { return _name_l; }
      set { _name_l = value; }
    }

    /// <summary>
    /// This follows the same null rule as name_l: it is omitted while null and stays null when tag
    /// 32 is absent.
    /// </summary>
    private global::Zenlavio.Protocol.LString _desc_l = null;
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"desc_l", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::Zenlavio.Protocol.LString desc_l {
      get { return _desc_l; }
      set { _desc_l = value; }
    }

    /// <summary>
    /// Each LString is a separate length-delimited entry under tag 33. This list is independent of
    /// childDesc at tag 17, and nothing here keeps their counts aligned.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.LString> _childDesc_l = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.LString>();
    [global::ProtoBuf.ProtoMember(33, Name = @"childDesc_l", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.LString> childDesc_l {
      get { return _childDesc_l; }
    }

    /// <summary>
    /// This holds fields read from the wire whose tags this class does not declare, so they can be
    /// written back out instead of being lost. It stays null until the serializer first needs it.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// This delegates to the library helper. With createIfMissing false, the helper can return null
    /// when nothing has been stored yet. With it true, it allocates the store on first use.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are required, so every element carries index and number even when they are zero.
  /// For example, index 2 and number 3 encode as 0x08 0x02 0x10 0x03.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HalfBuyElement")]
  public class HalfBuyElement : pb::IExtensible {
    public HalfBuyElement() {}

    private uint _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index {
      get { return _index; }
      set { _index = value; }
    }

    private uint _number;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint number {
      get { return _number; }
      set { _number = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This wraps a repeated HalfBuyElement list at tag 1. Each element is written as a nested
  /// message with key 1&lt;&lt;3|2 = 0x0A, followed by its byte length.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HalfBuy")]
  public class HalfBuy : pb::IExtensible {
    public HalfBuy() {}

    /// <summary>
    /// This list is readonly and never null. Decoded elements are appended in wire order, so an
    /// entry's position in the list reflects the order the sender wrote it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.HalfBuyElement> _halfBuyEle = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.HalfBuyElement>();
    [global::ProtoBuf.ProtoMember(1, Name = @"halfBuyEle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.HalfBuyElement> halfBuyEle {
      get { return _halfBuyEle; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Only id is required. charid and got fall back to zero when they are absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchieveElement")]
  public class AchieveElement : pb::IExtensible {
    public AchieveElement() {}

    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// default(ulong) is 0, so a zero charid is skipped on write. A ulong varint can take up to ten
    /// bytes for values near ulong.MaxValue.
    /// </summary>
    private ulong _charid;
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }

    private uint _got;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint got {
      get { return _got; }
      set { _got = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This wraps a repeated AchieveElement list at tag 1. An Achieve with no entries serializes to
  /// an empty body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Achieve")]
  public class Achieve : pb::IExtensible {
    public Achieve() {}

    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.AchieveElement> _achieves = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.AchieveElement>();
    [global::ProtoBuf.ProtoMember(1, Name = @"achieves", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.AchieveElement> achieves {
      get { return _achieves; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Tags 1 through 6, 8, 12 and 13 are required and written on every row. Tags 7, 9, 10 and 11 are
  /// optional, with zero or empty defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientRank")]
  public class ClientRank : pb::IExtensible {
    public ClientRank() {}

    /// <summary>
    /// The ERankType enum is carried as its integer value in a varint. Renumbering enum members
    /// changes what older data decodes to.
    /// </summary>
    private global::Zenlavio.Protocol.ERankType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::Zenlavio.Protocol.ERankType type {
      get { return _type; }
      set { _type = value; }
    }

    private uint _rank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rank {
      get { return _rank; }
      set { _rank = value; }
    }

    private ulong _charid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }

    private uint _playerLev;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"playerLev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLev {
      get { return _playerLev; }
      set { _playerLev = value; }
    }

    private uint _vipLev;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"vipLev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipLev {
      get { return _vipLev; }
      set { _vipLev = value; }
    }

    /// <summary>
    /// This required string has no initializer, so it starts as null. The optional playerGuild, by
    /// contrast, starts empty, so code that builds a row should set playerName explicitly.
    /// </summary>
    private string _playerName;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerName {
      get { return _playerName; }
      set { _playerName = value; }
    }

    private string _playerGuild = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"playerGuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerGuild {
      get { return _playerGuild; }
      set { _playerGuild = value; }
    }

    /// <summary>
    /// This is a required 64-bit value, written as a varint on every row even when it is zero.
    /// </summary>
    private ulong _value;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong value {
      get { return _value; }
      set { _value = value; }
    }

    private uint _templateId;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint templateId {
      get { return _templateId; }
      set { _templateId = value; }
    }

    /// <summary>
    /// instanceId is a 64-bit optional field whose default is 0. A zero instanceId is therefore
    /// omitted, just as a zero templateId is.
    /// </summary>
    private ulong _instanceId;
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong instanceId {
      get { return _instanceId; }
      set { _instanceId = value; }
    }

    private uint _instanceValue;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"instanceValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint instanceValue {
      get { return _instanceValue; }
      set { _instanceValue = value; }
    }

    private uint _effect;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint effect {
      get { return _effect; }
      set { _effect = value; }
    }

    /// <summary>
    /// photo is required on ClientRank, while ClientAchieve declares its photo at tag 3 as
    /// optional.
    /// </summary>
    private uint _photo;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo {
      get { return _photo; }
      set { _photo = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Three fields are required: type (tag 1), the item list holds ClientRank rows, and myrank (tag
  /// 3). templateId and myvalue are optional and default to zero.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientRankList")]
  public class ClientRankList : pb::IExtensible {
    public ClientRankList() {}

    private global::Zenlavio.Protocol.ERankType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::Zenlavio.Protocol.ERankType type {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Rows are appended in wire order, and each row carries its own type field. The class itself
    /// does not check that a row's type matches the list's type.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientRank> _items = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientRank>();
    [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientRank> items {
      get { return _items; }
    }

    /// <summary>
    /// myrank is required, so it is always written, including a zero value.
    /// </summary>
    private uint _myrank;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"myrank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint myrank {
      get { return _myrank; }
      set { _myrank = value; }
    }

    private uint _templateId;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint templateId {
      get { return _templateId; }
      set { _templateId = value; }
    }

    /// <summary>
    /// myvalue is a 32-bit uint, while ClientRank.value is a 64-bit ulong. A row can hold numbers
    /// above 4294967295 that this field cannot.
    /// </summary>
    private uint _myvalue;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"myvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint myvalue {
      get { return _myvalue; }
      set { _myvalue = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Only id is required. The player details and got are optional and default to zero or empty. got
  /// is at tag 7 here but at tag 3 in AchieveElement, so the two classes do not share a wire layout
  /// for that field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientAchieve")]
  public class ClientAchieve : pb::IExtensible {
    public ClientAchieve() {}

    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }

    private ulong _charid;
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charid {
      get { return _charid; }
      set { _charid = value; }
    }

    private uint _photo;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo {
      get { return _photo; }
      set { _photo = value; }
    }

    private uint _playerLev;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"playerLev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLev {
      get { return _playerLev; }
      set { _playerLev = value; }
    }

    private uint _vipLev;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"vipLev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipLev {
      get { return _vipLev; }
      set { _vipLev = value; }
    }

    /// <summary>
    /// playerName is optional here with an empty default, unlike the required, null-initialized
    /// playerName in ClientRank.
    /// </summary>
    private string _playerName = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerName {
      get { return _playerName; }
      set { _playerName = value; }
    }

    private uint _got;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint got {
      get { return _got; }
      set { _got = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are required, so every record carries a type and a value even when the value is
  /// zero. The eActionType enum is written as its integer value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ActionRecord")]
  public class ActionRecord : pb::IExtensible {
    public ActionRecord() {}

    private global::Zenlavio.Protocol.eActionType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::Zenlavio.Protocol.eActionType type {
      get { return _type; }
      set { _type = value; }
    }

    private uint _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint value {
      get { return _value; }
      set { _value = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Tags 1 through 13 are all required. unlocked_skill (tag 14) is repeated, and the two guildwar
  /// fields (tags 15 and 16) are optional, with empty or zero defaults.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GuildInfo")]
  public class GuildInfo : pb::IExtensible {
    public GuildInfo() {}

    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id {
      get { return _id; }
      set { _id = value; }
    }

    private uint _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level {
      get { return _level; }
      set { _level = value; }
    }

    private uint _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint exp {
      get { return _exp; }
      set { _exp = value; }
    }

    /// <summary>
    /// creater and leader are separate required 64-bit fields. Both are written on every message,
    /// even when they hold the same value.
    /// </summary>
    private ulong _creater;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"creater", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong creater {
      get { return _creater; }
      set { _creater = value; }
    }

    private ulong _leader;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"leader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong leader {
      get { return _leader; }
      set { _leader = value; }
    }

    private uint _createtime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint createtime {
      get { return _createtime; }
      set { _createtime = value; }
    }

    private uint _photo;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo {
      get { return _photo; }
      set { _photo = value; }
    }

    /// <summary>
    /// name, notice and manifesto are required strings with no initializer, so they start as null
    /// on a new instance and should be set before the message is written.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private string _notice;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string notice {
      get { return _notice; }
      set { _notice = value; }
    }

    private string _manifesto;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"manifesto", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string manifesto {
      get { return _manifesto; }
      set { _manifesto = value; }
    }

    private uint _ritual;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"ritual", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ritual {
      get { return _ritual; }
      set { _ritual = value; }
    }

    private uint _technology_level;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"technology_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint technology_level {
      get { return _technology_level; }
      set { _technology_level = value; }
    }

    private uint _technology_exp;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"technology_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint technology_exp {
      get { return _technology_exp; }
      set { _technology_exp = value; }
    }

    /// <summary>
    /// This is an unpacked repeated uint list under tag 14. Each element is written as key 0x70
    /// followed by its varint, and duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _unlocked_skill = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(14, Name = @"unlocked_skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> unlocked_skill {
      get { return _unlocked_skill; }
    }

    /// <summary>
    /// The enemy name defaults to empty and is omitted while empty, so a reader that gets no tag 15
    /// sees an empty string.
    /// </summary>
    private string _guildwar_enemy = "";
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"guildwar_enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string guildwar_enemy {
      get { return _guildwar_enemy; }
      set { _guildwar_enemy = value; }
    }

    private uint _guildwar_enemy_exp;
    [global::System.ComponentModel.DefaultValue(0L)]
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"guildwar_enemy_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint guildwar_enemy_exp {
      get { return _guildwar_enemy_exp; }
      set { _guildwar_enemy_exp = value; }
    }

    /// <summary>
    /// This extension store works the same way as in the other classes: unknown tags read from the
    /// wire are kept here and written back out on the next serialization.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion
