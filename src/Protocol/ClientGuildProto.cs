/*
 * Defines the protobuf-net message contracts for guild data: the guild summary and its members,
 * ritual, technology and state entries, war reports, month cards, prizes, and the guild map and
 * territory events. Each class is a plain mutable holder whose ProtoMember tag numbers fix its
 * wire layout, and the serializer reads and writes every value through the public properties.
 * Nested types (GuildInfo, GuildMapInfo, ClientSource and lists of MonthCardEle, PrizeInfo,
 * GuildMapMonster and GuildMapItem) link the messages into trees. Every class keeps a private
 * extension store so that fields with tags it does not declare survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildInfo")]
    public partial class ClientGuildInfo : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// Holds the nested GuildInfo message sent under tag 1; it has no initializer, so a newly
        /// constructed instance carries null here until a caller or the serializer sets it.
        /// </summary>
        private GuildInfo _info;
        /// <summary>
        /// membernum and membermax are set independently; nothing in this class keeps membernum at
        /// or below membermax.
        /// </summary>
        private uint _membernum;
        private uint _membermax;
        private uint _isapply;
        /// <summary>
        /// The "" initializer matches the DefaultValue("") on leadername: an empty name is left off
        /// the wire, and a reader that finds no tag 5 keeps this initializer, so "" round-trips. If
        /// only one of the two is changed, an empty name would come back as a different value.
        /// </summary>
        private string _leadername = "";
        private uint _myjob;
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject, it keeps the raw bytes of any field
        /// whose tag no ProtoMember here claims, so those fields are written back out when the
        /// object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
    
        /// <summary>
        /// The serializer builds instances through this parameterless constructor before filling
        /// them from the stream, so every starting value comes from the field initializers.
        /// </summary>
        public ClientGuildInfo() {}
        /// <summary>
        /// IsRequired = true makes protobuf-net write this member even when it holds its default;
        /// the tag number, not the property name, identifies it on the wire, so renumbering breaks
        /// compatibility with existing data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public GuildInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
    
        /// <summary>
        /// With IsRequired = false and DefaultValue 0, a membernum of 0 is omitted, and its absence
        /// on read leaves the field at its zero starting value, so 0 costs no bytes. TwosComplement
        /// on a uint is a plain varint of seven bits per byte: 100 takes one byte and 300 takes
        /// two.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"membernum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint membernum
        {
            get { return _membernum; }
            set { _membernum = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"membermax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint membermax
        {
            get { return _membermax; }
            set { _membermax = value; }
        }
        /// <summary>
        /// isapply travels as a uint rather than a bool, so values other than 0 and 1 pass through
        /// unchanged.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isapply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint isapply
        {
            get { return _isapply; }
            set { _isapply = value; }
        }
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leadername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string leadername
        {
            get { return _leadername; }
            set { _leadername = value; }
        }
        /// <summary>
        /// myjob follows the same omit-when-zero rule as the other optional counters above it.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"myjob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint myjob
        {
            get { return _myjob; }
            set { _myjob = value; }
        }
        #region Implementation of IExtensible
        /// <summary>
        /// Implemented explicitly, so this method is reachable only through an IExtensible
        /// reference. With createIfMissing false it returns the current store, which may be null;
        /// with true it first creates one and saves it into extensionObject through the ref
        /// argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildMember")]
    public partial class ClientGuildMember : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In ClientGuildMember, tags 1 to 6 are required and always written, even when 0; tags 7
        /// to 12 are optional and omitted at their defaults.
        /// </summary>
        private ulong _charid;
        /// <summary>
        /// Unlike the optional strings in this document, _name has no initializer, so it is null on
        /// a new instance until set.
        /// </summary>
        private string _name;
        private uint _photo;
        private uint _level;
        private uint _vip;
        private uint _effect;
        private uint _online;
        private uint _arenarank;
        private uint _job;
        private uint _devote;
        private uint _dailyDevote;
        /// <summary>
        /// _type has no initializer, so it starts as the enum's zero value; the member is skipped
        /// on write only when it equals eGuildMemberType_None, the value named in its DefaultValue
        /// attribute.
        /// </summary>
        private eGuildMemberType _type;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildMember() {}
        /// <summary>
        /// charid is a ulong varint: small ids take one or two bytes, while values at or above 2^63
        /// need the full ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        /// <summary>
        /// Strings with DataFormat.Default are written as a length prefix followed by UTF-8 bytes,
        /// so a name of four ASCII letters costs one key byte, one length byte and four data bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint vip
        {
            get { return _vip; }
            set { _vip = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint effect
        {
            get { return _effect; }
            set { _effect = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint online
        {
            get { return _online; }
            set { _online = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"arenarank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint arenarank
        {
            get { return _arenarank; }
            set { _arenarank = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint job
        {
            get { return _job; }
            set { _job = value; }
        }
        /// <summary>
        /// devote and dailyDevote are separate fields; nothing here derives one from the other, and
        /// each is omitted when 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"devote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint devote
        {
            get { return _devote; }
            set { _devote = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"dailyDevote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dailyDevote
        {
            get { return _dailyDevote; }
            set { _dailyDevote = value; }
        }
        /// <summary>
        /// An enum is written as the varint of its numeric value, so renumbering eGuildMemberType
        /// members changes what already stored or sent data decodes to.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(eGuildMemberType.eGuildMemberType_None)]
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public eGuildMemberType type
        {
            get { return _type; }
            set { _type = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildRitual")]
    public partial class ClientGuildRitual : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In ClientGuildRitual only rate is required. A message with rate 0 and every other member
        /// 0 still takes two bytes: the key byte for tag 1 and the varint 0.
        /// </summary>
        private uint _rate;
        private uint _ritual;
        private uint _days;
        private uint _rewardgot;
        private uint _ratereward;
        private uint _guildlevel;
        private uint _guildexp;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildRitual() {}
        /// <summary>
        /// Unlike the other six members of this class, rate carries no DefaultValue because a
        /// required member is always written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint rate
        {
            get { return _rate; }
            set { _rate = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ritual", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ritual
        {
            get { return _ritual; }
            set { _ritual = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint days
        {
            get { return _days; }
            set { _days = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rewardgot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint rewardgot
        {
            get { return _rewardgot; }
            set { _rewardgot = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ratereward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ratereward
        {
            get { return _ratereward; }
            set { _ratereward = value; }
        }
        /// <summary>
        /// guildlevel and guildexp travel as independent uints; no level is computed from the exp
        /// here.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"guildlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guildlevel
        {
            get { return _guildlevel; }
            set { _guildlevel = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"guildexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guildexp
        {
            get { return _guildexp; }
            set { _guildexp = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildTechnology")]
    public partial class ClientGuildTechnology : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// The list is readonly and exposed only through a getter, so the serializer fills it by
        /// adding items. Because the instance is never replaced, deserializing into an object that
        /// already holds items appends to them instead of overwriting them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _unlocked_skill = new global::System.Collections.Generic.List<uint>();
        private uint _technology_level;
        private uint _technology_exp;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildTechnology() {}
        /// <summary>
        /// technology_level and technology_exp are both required, so they are written even at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"technology_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint technology_level
        {
            get { return _technology_level; }
            set { _technology_level = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"technology_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint technology_exp
        {
            get { return _technology_exp; }
            set { _technology_exp = value; }
        }
        /// <summary>
        /// The list is not marked packed, so each element is written with its own key: three skill
        /// ids below 128 take six bytes. An empty list writes nothing, and duplicate ids are kept
        /// as they are.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"unlocked_skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> unlocked_skill
        {
            get { return _unlocked_skill; }
        }
    
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildState")]
    public partial class ClientGuildState : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In ClientGuildState, job, name, type and value are required; name2 is the only optional
        /// member.
        /// </summary>
        private uint _job;
        private string _name;
        /// <summary>
        /// The "" initializer matches DefaultValue(""), so an empty name2 is omitted and reads back
        /// as "" when tag 5 is absent.
        /// </summary>
        private string _name2 = "";
        private eGuildStateType _type;
        private uint _value;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildState() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint job
        {
            get { return _job; }
            set { _job = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// name2 carries tag 5 even though it is declared between tags 2 and 3; wire identity
        /// follows the tag number, not the order of declaration, and the serializer emits members
        /// in tag order, so name2 comes last.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name2
        {
            get { return _name2; }
            set { _name2 = value; }
        }
        /// <summary>
        /// type is a required enum, so its numeric value is written even when it is the enum's zero
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public eGuildStateType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Inside this setter, value is the implicit setter parameter and _value is the backing
        /// field, so the property name does not shadow the assignment.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildWarMsg")]
    public partial class ClientGuildWarMsg : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In ClientGuildWarMsg, tags 1 to 8 are required and always written; the three trailing
        /// counters are optional and omitted at 0.
        /// </summary>
        private bool _is_attack;
        private bool _is_attacker_win;
        /// <summary>
        /// The required strings here have no initializers, so they are null on a new instance until
        /// set.
        /// </summary>
        private string _attacker_name;
        private uint _attacker_star;
        private string _defender_name;
        private uint _defender_star;
        private string _enemy_guild_name;
        private uint _exp;
        private uint _attacker_total;
        private uint _attacker_win;
        private uint _total_exp;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildWarMsg() {}
        /// <summary>
        /// A required bool is written as a varint 0 or 1 after its key byte, so is_attack costs two
        /// bytes even when false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_attack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_attack
        {
            get { return _is_attack; }
            set { _is_attack = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_attacker_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_attacker_win
        {
            get { return _is_attacker_win; }
            set { _is_attacker_win = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"attacker_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string attacker_name
        {
            get { return _attacker_name; }
            set { _attacker_name = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"attacker_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attacker_star
        {
            get { return _attacker_star; }
            set { _attacker_star = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"defender_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string defender_name
        {
            get { return _defender_name; }
            set { _defender_name = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"defender_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint defender_star
        {
            get { return _defender_star; }
            set { _defender_star = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"enemy_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string enemy_guild_name
        {
            get { return _enemy_guild_name; }
            set { _enemy_guild_name = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        /// <summary>
        /// ClientGuildWarEndMsg below carries the similarly named attack_total and attack_win as
        /// required tags 4 and 5, while here they are optional tags 9 and 10, so the two layouts
        /// are not interchangeable.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"attacker_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attacker_total
        {
            get { return _attacker_total; }
            set { _attacker_total = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"attacker_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attacker_win
        {
            get { return _attacker_win; }
            set { _attacker_win = value; }
        }
        /// <summary>
        /// total_exp is a separate field from exp; neither is computed from the other in this
        /// class.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"total_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint total_exp
        {
            get { return _total_exp; }
            set { _total_exp = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGuildWarEndMsg")]
    public partial class ClientGuildWarEndMsg : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In ClientGuildWarEndMsg all five members are required, so each is written on every
        /// serialization, including a false is_attack and zero counts.
        /// </summary>
        private bool _is_attack;
        /// <summary>
        /// With no initializer, _enemy_guild_name is null on a new instance until set.
        /// </summary>
        private string _enemy_guild_name;
        private uint _exp;
        private uint _attack_total;
        private uint _attack_win;
        private global::ProtoBuf.IExtension extensionObject;
    
        public ClientGuildWarEndMsg() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_attack", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_attack
        {
            get { return _is_attack; }
            set { _is_attack = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enemy_guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string enemy_guild_name
        {
            get { return _enemy_guild_name; }
            set { _enemy_guild_name = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"attack_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attack_total
        {
            get { return _attack_total; }
            set { _attack_total = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attack_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attack_win
        {
            get { return _attack_win; }
            set { _attack_win = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    /// <summary>
    /// 月卡类
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonthCardEle")]
    public partial class MonthCardEle : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All four MonthCardEle members are required uints and are always written; none has a
        /// DefaultValue.
        /// </summary>
        private uint _index;
        private uint _count;
        private uint _startTime;
        private uint _repeat;
        private global::ProtoBuf.IExtension extensionObject;
    
        public MonthCardEle() {}
        
        /// <summary>
        /// 索引号
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint count
        {
            get { return _count; }
            set { _count = value; }
        }
        
        /// <summary>
        /// startTime is a plain uint; nothing in this class defines its unit or epoch, and no check
        /// relates it to count or repeat.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        
        /// <summary>
        /// 次数
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"repeat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    /// <summary>
    /// 玩家身上所有月卡信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DbMonthCard")]
    public partial class DbMonthCard : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// Each MonthCardEle is written as its own length-prefixed sub-message under tag 1, in list
        /// order. Nothing here enforces unique index values, so duplicates are kept, and
        /// deserializing into an existing object appends to the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MonthCardEle> _card = new global::System.Collections.Generic.List<MonthCardEle>();
        private global::ProtoBuf.IExtension extensionObject;
    
        public DbMonthCard() {}
        
        /// <summary>
        /// 所有月卡
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MonthCardEle> card
        {
            get { return _card; }
        }
    
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    /// <summary>
    /// 奖励对象
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PrizeInfo")]
    public partial class PrizeInfo : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// PrizeInfo uses signed int fields with TwosComplement: a non-negative value encodes
        /// exactly like a uint, but a negative one such as -1 is sign-extended to 64 bits and takes
        /// ten bytes.
        /// </summary>
        private int _type;
        private int _got;
        private int _value;
        private global::ProtoBuf.IExtension extensionObject;
    
        public PrizeInfo() {}
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        
        /// <summary>
        /// got is an int rather than a bool, so any integer the sender sets is carried through.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int got
        {
            get { return _got; }
            set { _got = value; }
        }
        
        /// <summary>
        /// As in ClientGuildState, the setter's value parameter is what gets assigned to the _value
        /// field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PrizeInfoList")]
    public partial class PrizeInfoList : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// Each PrizeInfo is written as a length-prefixed sub-message under tag 1; an empty list
        /// writes nothing, and reading into an existing object appends items.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PrizeInfo> _item = new global::System.Collections.Generic.List<PrizeInfo>();
        private global::ProtoBuf.IExtension extensionObject;
    
        public PrizeInfoList() {}
        [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PrizeInfo> item
        {
            get { return _item; }
        }
    
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildMapInfo")]
    public partial class GuildMapInfo : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In GuildMapInfo, the first four members are required; pass_time is optional and omitted
        /// when 0.
        /// </summary>
        private uint _passed_chapterid;
        private uint _select_chapterid;
        private uint _map_id;
        private bool _is_map_pass;
        private uint _pass_time;
        private global::ProtoBuf.IExtension extensionObject;
    
        public GuildMapInfo() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"passed_chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint passed_chapterid
        {
            get { return _passed_chapterid; }
            set { _passed_chapterid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"select_chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint select_chapterid
        {
            get { return _select_chapterid; }
            set { _select_chapterid = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint map_id
        {
            get { return _map_id; }
            set { _map_id = value; }
        }
        /// <summary>
        /// is_map_pass is a required bool, so false is still written as a key byte followed by a
        /// zero byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_map_pass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_map_pass
        {
            get { return _is_map_pass; }
            set { _is_map_pass = value; }
        }
        [global::System.ComponentModel.DefaultValue((uint)0)]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pass_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pass_time
        {
            get { return _pass_time; }
            set { _pass_time = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildMapMonster")]
    public partial class GuildMapMonster : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// GuildMapMonster has two required uints; hp_per is not clamped to any range here.
        /// </summary>
        private uint _monster_id;
        private uint _hp_per;
        private global::ProtoBuf.IExtension extensionObject;
    
        public GuildMapMonster() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"monster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint monster_id
        {
            get { return _monster_id; }
            set { _monster_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hp_per", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hp_per
        {
            get { return _hp_per; }
            set { _hp_per = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildMapItem")]
    public partial class GuildMapItem : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// Every GuildMapItem member is optional, and each initializer uses the same expression as
        /// its DefaultValue, so a field left off the wire reads back as the value a new instance
        /// already holds.
        /// </summary>
        private ClientSource _source = default(ClientSource);
        private ulong _charid = default(ulong);
        private string _name = "";
        private uint _photo = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
    
        public GuildMapItem() {}
        /// <summary>
        /// source is written with DataFormat.Default, as a nested message or whatever default
        /// encoding protobuf-net applies to ClientSource.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(ClientSource))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ClientSource source
        {
            get { return _source; }
            set { _source = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBGuildMap")]
    public partial class DBGuildMap : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// The monster and item lists are readonly and getter-only, so the serializer adds to them
        /// and never replaces them; reading into an existing DBGuildMap appends to whatever it
        /// already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GuildMapMonster> _monster = new global::System.Collections.Generic.List<GuildMapMonster>();
        private readonly global::System.Collections.Generic.List<GuildMapItem> _item = new global::System.Collections.Generic.List<GuildMapItem>();
        /// <summary>
        /// GuildMapInfo is a class, so default(GuildMapInfo) is null; a new DBGuildMap has no info,
        /// and code that reads info must handle null.
        /// </summary>
        private GuildMapInfo _info = default(GuildMapInfo);
        private global::ProtoBuf.IExtension extensionObject;
    
        public DBGuildMap() {}
        /// <summary>
        /// The DefaultValue of null matches the null initializer, so an unset info stays null after
        /// a round trip.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(GuildMapInfo))]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public GuildMapInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        /// <summary>
        /// monster and item are separate lists under tags 2 and 3; nothing here ties an entry in
        /// one to an entry in the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"monster", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GuildMapMonster> monster
        {
            get { return _monster; }
        }
        [global::ProtoBuf.ProtoMember(3, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GuildMapItem> item
        {
            get { return _item; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildTerritoryEvent")]
    public partial class GuildTerritoryEvent : global::ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// In GuildTerritoryEvent, id and type are required; sources is a repeated field, and the
        /// two suppress members are optional.
        /// </summary>
        private uint _id;
        private GuildTerritoryEventType _type;
        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
        private ulong _suppress_charid = default(ulong);
        private string _suppress_name = "";
        private global::ProtoBuf.IExtension extensionObject;
    
        public GuildTerritoryEvent() {}
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public GuildTerritoryEventType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Each ClientSource is written under tag 3 in list order; an event with no sources writes
        /// nothing for this tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources
        {
            get { return _sources; }
        }
        /// <summary>
        /// suppress_charid and suppress_name default to 0 and "", matching their initializers, so
        /// an event with neither set carries neither field on the wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"suppress_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong suppress_charid
        {
            get { return _suppress_charid; }
            set { _suppress_charid = value; }
        }
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"suppress_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string suppress_name
        {
            get { return _suppress_name; }
            set { _suppress_name = value; }
        }
        #region Implementation of IExtensible
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
}
