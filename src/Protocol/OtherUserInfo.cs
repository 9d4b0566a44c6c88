/*
 * Defines protobuf-net message contracts for a player's profile, activity progress, chapter reward
 * boxes and friend entries in the Zenlavio.Protocol wire format. Each class is a plain property
 * bag. protobuf-net reads and writes the properties by the numbers in their ProtoMember
 * attributes, so those numbers define the bytes on the wire, not the property names or their order
 * in the class. OtherUserInfo holds nested list messages such as DBHeroList, while
 * OtherUserInfoClient puts similar data directly into repeated fields of item types. Every class
 * implements IExtensible, so fields a contract does not declare are kept aside instead of being
 * lost.
 */
namespace Zenlavio.Protocol
{
  /// <summary>
  /// A player's stored record. Almost every member is optional with a DefaultValue of zero or null,
  /// and protobuf-net leaves a member out of the output when it equals that default. A fresh
  /// instance therefore serializes to little more than charId. Field numbers start at 3 and skip 17
  /// and 21; incoming data with those numbers goes to the extension object instead of a property.
  /// </summary>
  [global::System.Serializable,global::ProtoBuf.ProtoContract(Name=@"OtherUserInfo")]
  public class OtherUserInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// charId is the only required member here, so it is written even when it is 0. Its tag is (3
    /// &lt;&lt; 3) | 0 = 24, one byte, and the varint value takes from one byte up to ten for the
    /// largest ulong.
    /// </summary>
    private ulong _charId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charId
    {
      get { return _charId; }
      set { _charId = value; }
    }
    /// <summary>
    /// The name is kept as raw bytes, and this class does no text conversion. Its default is null,
    /// so a null name is not written. After reading data without field 4 the property stays null,
    /// so callers must check for null before decoding it.
    /// </summary>
    private byte[] _charName;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(byte[]))]
    public byte[] charName
    {
      get { return _charName; }
      set { _charName = value; }
    }
    /// <summary>
    /// TwosComplement on an unsigned member is a plain varint: 100 takes one byte and 300 takes two
    /// (0xAC 0x02). A value of 0 matches the declared default and is not written at all, so a
    /// reader cannot tell an explicit 0 from an absent field. The same holds for every optional
    /// uint below.
    /// </summary>
    private uint _cash;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
    private uint _gold;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private uint _level;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint level
    {
      get { return _level; }
      set { _level = value; }
    }
    private uint _exp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// curStamina and maxStamina are independent values; nothing in this class checks that one
    /// stays at or below the other.
    /// </summary>
    private uint _curStamina;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"curStamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint curStamina
    {
      get { return _curStamina; }
      set { _curStamina = value; }
    }
    private uint _maxStamina;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"maxStamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint maxStamina
    {
      get { return _maxStamina; }
      set { _maxStamina = value; }
    }
    private uint _createTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }
    private uint _offlineTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"offlineTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint offlineTime
    {
      get { return _offlineTime; }
      set { _offlineTime = value; }
    }
    private uint _updateStaminaTime;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"updateStaminaTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint updateStaminaTime
    {
      get { return _updateStaminaTime; }
      set { _updateStaminaTime = value; }
    }
    /// <summary>
    /// bitFlag is stored as a plain uint; this class defines no meaning for its bits.
    /// </summary>
    private uint _bitFlag;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"bitFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint bitFlag
    {
      get { return _bitFlag; }
      set { _bitFlag = value; }
    }
    /// <summary>
    /// Nested messages default to null, and a null one is not written. protobuf-net creates a
    /// DbQuest on read only when field 15 is present, so quest stays null after reading data that
    /// lacks it. The same applies to evaluation, heroList, essenceItem, festivity and equipNew.
    /// </summary>
    private DbQuest _quest;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DbQuest))]
    public DbQuest quest
    {
      get { return _quest; }
      set { _quest = value; }
    }
    /// <summary>
    /// From field 16 upward the tag needs two bytes. For this length-delimited member the tag is
    /// (16 &lt;&lt; 3) | 2 = 130, which does not fit in a single seven-bit varint byte.
    /// </summary>
    private DBEvaluationList _evaluation;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"evaluation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DBEvaluationList))]
    public DBEvaluationList evaluation
    {
      get { return _evaluation; }
      set { _evaluation = value; }
    }
    private uint _vipExp;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"vipExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint vipExp
    {
      get { return _vipExp; }
      set { _vipExp = value; }
    }
    private uint _vipLevel;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    /// <summary>
    /// Repeated members are readonly and get-only, so protobuf-net adds decoded items to this
    /// existing list. Deserializing into an instance that already has entries appends to them
    /// rather than replacing them. Without IsPacked, each element carries its own tag: five entries
    /// write field 20 five times, in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _formation = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(20, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> formation
    {
      get { return _formation; }
    }
  
    private DBHeroList _heroList;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"heroList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DBHeroList))]
    public DBHeroList heroList
    {
      get { return _heroList; }
      set { _heroList = value; }
    }
    private uint _gender;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint gender
    {
      get { return _gender; }
      set { _gender = value; }
    }
    private uint _photo;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint photo
    {
      get { return _photo; }
      set { _photo = value; }
    }
    private DBEssenceList _essenceItem;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"essenceItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DBEssenceList))]
    public DBEssenceList essenceItem
    {
      get { return _essenceItem; }
      set { _essenceItem = value; }
    }
    /// <summary>
    /// An empty list writes nothing. After a read, the list is empty rather than null, so callers
    /// can enumerate it without a null check.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _RefreshPrice = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(26, Name=@"RefreshPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> RefreshPrice
    {
      get { return _RefreshPrice; }
    }
  
    private DBFestivityList _festivity;
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"festivity", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DBFestivityList))]
    public DBFestivityList festivity
    {
      get { return _festivity; }
      set { _festivity = value; }
    }
    private uint _lockChatEndTime;
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"lockChatEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint lockChatEndTime
    {
      get { return _lockChatEndTime; }
      set { _lockChatEndTime = value; }
    }
    private uint _dayChatTimes;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"dayChatTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint dayChatTimes
    {
      get { return _dayChatTimes; }
      set { _dayChatTimes = value; }
    }
    private uint _skillPoint;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"skillPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint skillPoint
    {
      get { return _skillPoint; }
      set { _skillPoint = value; }
    }
    private uint _updateSkillPointTime;
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"updateSkillPointTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint updateSkillPointTime
    {
      get { return _updateSkillPointTime; }
      set { _updateSkillPointTime = value; }
    }
    private uint _energy;
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    private uint _updateEnergyTime;
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"updateEnergyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint updateEnergyTime
    {
      get { return _updateEnergyTime; }
      set { _updateEnergyTime = value; }
    }
    private DBEquipNewList _equipNew;
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"equipNew", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(DBEquipNewList))]
    public DBEquipNewList equipNew
    {
      get { return _equipNew; }
      set { _equipNew = value; }
    }
    /// <summary>
    /// arenaFormation is a separate list from formation under its own field number; changing one
    /// never touches the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _arenaFormation = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(35, Name=@"arenaFormation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> arenaFormation
    {
      get { return _arenaFormation; }
    }
  
    /// <summary>
    /// The extension holder starts null. With createIfMissing false, GetExtensionObject returns
    /// null until something has been stored. With true, it creates the holder once and keeps it in
    /// this field through the ref argument. protobuf-net stores undeclared fields here while
    /// reading and writes them back out when serializing, so they survive a read-then-write round
    /// trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A client-facing view of a player. Every scalar member is required, so each is written even
  /// when it is 0: a zero cash still costs its tag byte (7 &lt;&lt; 3 = 56) plus one value byte.
  /// Field numbers differ from OtherUserInfo (charId is 1 here and 3 there), so bytes written by
  /// one class do not map onto the other's properties.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OtherUserInfoClient")]
  public class OtherUserInfoClient : global::ProtoBuf.IExtensible
  {
    
    private ulong _charId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charId
    {
      get { return _charId; }
      set { _charId = value; }
    }
    /// <summary>
    /// Unlike OtherUserInfo, the name is required here and has no DefaultValue. It is still raw
    /// bytes, with no text conversion in this class.
    /// </summary>
    private byte[] _charName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] charName
    {
      get { return _charName; }
      set { _charName = value; }
    }
    private uint _charExp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charExp
    {
      get { return _charExp; }
      set { _charExp = value; }
    }
    private uint _charlevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charlevel
    {
      get { return _charlevel; }
      set { _charlevel = value; }
    }
    private uint _vipExp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"vipExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipExp
    {
      get { return _vipExp; }
      set { _vipExp = value; }
    }
    private uint _vipLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private uint _cash;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
    private uint _gold;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    /// <summary>
    /// curStamina and recoveryTime sit side by side as independent uints; this class computes
    /// nothing from them.
    /// </summary>
    private uint _curStamina;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"curStamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curStamina
    {
      get { return _curStamina; }
      set { _curStamina = value; }
    }
    private uint _recoveryTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"recoveryTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint recoveryTime
    {
      get { return _recoveryTime; }
      set { _recoveryTime = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _formation = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(11, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> formation
    {
      get { return _formation; }
    }
  
    /// <summary>
    /// Each hero is written as its own length-delimited ClientHeroInfo message under field 14. They
    /// are read back in wire order and appended to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientHeroInfo> _heroBag = new global::System.Collections.Generic.List<ClientHeroInfo>();
    [global::ProtoBuf.ProtoMember(14, Name=@"heroBag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientHeroInfo> heroBag
    {
      get { return _heroBag; }
    }
  
    private uint _gender;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"gender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gender
    {
      get { return _gender; }
      set { _gender = value; }
    }
    private uint _photo;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo
    {
      get { return _photo; }
      set { _photo = value; }
    }
    private uint _bitFlag;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"bitFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint bitFlag
    {
      get { return _bitFlag; }
      set { _bitFlag = value; }
    }
    /// <summary>
    /// Same repeated-message pattern as heroBag: one field 18 entry per element, appended on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientInstanceEvaluation> _instanceEvaluation = new global::System.Collections.Generic.List<ClientInstanceEvaluation>();
    [global::ProtoBuf.ProtoMember(18, Name=@"instanceEvaluation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientInstanceEvaluation> instanceEvaluation
    {
      get { return _instanceEvaluation; }
    }
  
    private readonly global::System.Collections.Generic.List<uint> _RefreshPrice = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(19, Name=@"RefreshPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> RefreshPrice
    {
      get { return _RefreshPrice; }
    }
  
    /// <summary>
    /// Festivity entries are stored directly as ClientFestivityInfo items, whereas OtherUserInfo
    /// wraps them in a single DBFestivityList message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientFestivityInfo> _festivityInfo = new global::System.Collections.Generic.List<ClientFestivityInfo>();
    [global::ProtoBuf.ProtoMember(20, Name=@"festivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientFestivityInfo> festivityInfo
    {
      get { return _festivityInfo; }
    }
  
    /// <summary>
    /// serverTime uses field 24, which needs a two-byte tag, (24 &lt;&lt; 3) | 0 = 192. Like the
    /// other required scalars, it is written even when 0.
    /// </summary>
    private uint _serverTime;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"serverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint serverTime
    {
      get { return _serverTime; }
      set { _serverTime = value; }
    }
    private uint _skillPoint;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"skillPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skillPoint
    {
      get { return _skillPoint; }
      set { _skillPoint = value; }
    }
    /// <summary>
    /// energy and energyReTime are separate required values; this class does not derive one from
    /// the other.
    /// </summary>
    private uint _energy;
    [global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    private uint _energyReTime;
    [global::ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"energyReTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint energyReTime
    {
      get { return _energyReTime; }
      set { _energyReTime = value; }
    }
    /// <summary>
    /// Equipment arrives as individual HeroEquipNew messages under field 29 rather than one
    /// wrapping list message, so an empty bag costs no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HeroEquipNew> _equipNewBag = new global::System.Collections.Generic.List<HeroEquipNew>();
    [global::ProtoBuf.ProtoMember(29, Name=@"equipNewBag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HeroEquipNew> equipNewBag
    {
      get { return _equipNewBag; }
    }
  
    /// <summary>
    /// Unpacked repeated uints: each entry is written with its own field 30 tag, and on read the
    /// entries are appended in order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _heroRaise = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(30, Name=@"heroRaise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> heroRaise
    {
      get { return _heroRaise; }
    }
  
    /// <summary>
    /// Same extension pattern as in OtherUserInfo: the holder is created lazily and keeps field
    /// numbers 12, 13, 21 to 23 and 26 if they appear in incoming data.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One activity's progress record: id and value are required, got is a repeated list, and
  /// update_time is optional with a default of 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBPlayerActivity")]
  public class DBPlayerActivity : global::ProtoBuf.IExtensible
  {
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Inside this setter, value is the implicit setter parameter, not the property of the same
    /// name, so the line stores the incoming value in the backing field.
    /// </summary>
    private uint _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint value
    {
      get { return _value; }
      set { _value = value; }
    }
    /// <summary>
    /// got keeps entries in wire order and does not remove duplicates, so merging two reads into
    /// one instance can list the same number twice.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _got = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> got
    {
      get { return _got; }
    }
  
    /// <summary>
    /// An update_time of 0 equals the default and is not written. After a read without field 4, the
    /// property is 0.
    /// </summary>
    private uint _update_time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint update_time
    {
      get { return _update_time; }
      set { _update_time = value; }
    }
    /// <summary>
    /// Undeclared fields in an activity record are kept here, so a record read and written back
    /// keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated DBPlayerActivity under field 1. An empty list serializes to zero bytes, and
  /// reading zero bytes yields an instance with an empty act list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBPlayerActivityList")]
  public class DBPlayerActivityList : global::ProtoBuf.IExtensible
  {
    
    private readonly global::System.Collections.Generic.List<DBPlayerActivity> _act = new global::System.Collections.Generic.List<DBPlayerActivity>();
    [global::ProtoBuf.ProtoMember(1, Name=@"act", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DBPlayerActivity> act
    {
      get { return _act; }
    }
  
    /// <summary>
    /// The extension holder stays null unless unknown fields arrive or a caller asks for one with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One chapter's reward state: a required id plus three independent uint lists. Nothing ties the
  /// entries in got, elite_got and epic_got together or keeps them in sync.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBChapterBox")]
  public class DBChapterBox : global::ProtoBuf.IExtensible
  {
    
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// As with every get-only list here, reading into an existing instance appends to got rather
    /// than clearing it first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _got = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name=@"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> got
    {
      get { return _got; }
    }
  
    private readonly global::System.Collections.Generic.List<uint> _elite_got = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"elite_got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> elite_got
    {
      get { return _elite_got; }
    }
  
    private readonly global::System.Collections.Generic.List<uint> _epic_got = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"epic_got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> epic_got
    {
      get { return _epic_got; }
    }
  
    /// <summary>
    /// Same lazily created extension holder as the other contracts.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated DBChapterBox under field 1. Each box is written as its own length-prefixed
  /// message, so boxes can be read back one by one in their original order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBChapterBoxList")]
  public class DBChapterBoxList : global::ProtoBuf.IExtensible
  {
    
    private readonly global::System.Collections.Generic.List<DBChapterBox> _items = new global::System.Collections.Generic.List<DBChapterBox>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DBChapterBox> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One friend-list entry. All ten members are required, so each is written even when it is 0,
  /// false or empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientFriendInfo")]
  public class ClientFriendInfo : global::ProtoBuf.IExtensible
  {
    
    private ulong _charId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charId
    {
      get { return _charId; }
      set { _charId = value; }
    }
    /// <summary>
    /// charName and guildName are raw bytes; this class does no text conversion on either.
    /// </summary>
    private byte[] _charName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] charName
    {
      get { return _charName; }
      set { _charName = value; }
    }
    private uint _photo;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint photo
    {
      get { return _photo; }
      set { _photo = value; }
    }
    private uint _charLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint charLevel
    {
      get { return _charLevel; }
      set { _charLevel = value; }
    }
    private uint _effect;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint effect
    {
      get { return _effect; }
      set { _effect = value; }
    }
    private uint _vipLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private byte[] _guildName;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"guildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] guildName
    {
      get { return _guildName; }
      set { _guildName = value; }
    }
    /// <summary>
    /// A bool is written as a varint 0 or 1. Because it is required, false is still written as two
    /// bytes, tag (8 &lt;&lt; 3) | 0 = 64 followed by 0.
    /// </summary>
    private bool _bSend;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bSend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool bSend
    {
      get { return _bSend; }
      set { _bSend = value; }
    }
    /// <summary>
    /// receive is a plain uint; this class attaches no meaning to its values.
    /// </summary>
    private uint _receive;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint receive
    {
      get { return _receive; }
      set { _receive = value; }
    }
    private uint _loginTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"loginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint loginTime
    {
      get { return _loginTime; }
      set { _loginTime = value; }
    }
    /// <summary>
    /// Unknown fields in a friend entry are held here and written back when the entry is serialized
    /// again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
}
