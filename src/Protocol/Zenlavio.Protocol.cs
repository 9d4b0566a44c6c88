/*
 * Plain data classes that protobuf-net maps to protocol buffer messages, matching each property to
 * a wire field by the tag number in its ProtoMember attribute. The classes nest:
 * ClientBattlePlayer holds lists of ClientBattleHero and GuildSkill, and ClientRaidTeamInfo holds
 * a list of ClientRaidTeamHeroInfo, so serializing an outer object writes each child as a
 * length-delimited submessage under its list's tag. There is no logic beyond wrapping backing
 * fields, and no call order is needed. Every class implements IExtensible, so fields with unknown
 * tag numbers are kept and written back on a read-then-write. Each list is created with its owner
 * and has no setter, so the serializer and callers fill it in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    #region ClientBattleHero
    /// <summary>
    /// One hero inside a battle player record. Required members (tags 1 to 4 and 11) are written
    /// even when they hold 0. Optional members that carry a DefaultValue are left out of the stream
    /// when they equal that default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientBattleHero")]
    public class ClientBattleHero : global::ProtoBuf.IExtensible
    {
      
        /// <summary>
        /// Required uint fields start at 0. Because they are required, a freshly built hero still
        /// writes all five required tags, each with the value 0.
        /// </summary>
        private uint _templateId;
        private uint _level;
        private uint _evolutionLevel;
        private uint _forceLevel;
        /// <summary>
        /// Starts null to match the DefaultValue(null) on heroName. A hero with no name writes no
        /// tag 7, and a reader that finds no tag 7 leaves the field null, so callers must check for
        /// null before using the bytes.
        /// </summary>
        private byte[] _heroName = null;

        private uint _isFashion;
        private uint _postion;
        private uint _effect;
        private uint _deificationlevel;
        private uint _wingslevel;

        /// <summary>
        /// The tag number, not the property or Name, identifies the field on the wire. Renaming the
        /// property keeps old data readable, but changing the number does not. TwosComplement on a
        /// uint is a plain varint: 5 takes one byte, and 300 takes two because each byte carries
        /// seven bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"evolutionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint evolutionLevel
        {
            get { return _evolutionLevel; }
            set { _evolutionLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"forceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint forceLevel
        {
            get { return _forceLevel; }
            set { _forceLevel = value; }
        }
        /// <summary>
        /// The field is readonly and has only a getter, so protobuf-net adds the decoded elements
        /// to this same list. Deserializing into an instance that already holds equipment leaves
        /// the old items followed by the new ones. Each element is a nested message under tag 5.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipInfo> _equip = new global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipInfo>();
        [global::ProtoBuf.ProtoMember(5, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipInfo> equip
        {
            get { return _equip; }
        }

        /// <summary>
        /// This list is not marked IsPacked, so each level is written as its own tag-6 varint, in
        /// list order. An empty list writes nothing and reads back as an empty list, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _skillLevel = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(6, Name=@"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> skillLevel
        {
            get { return _skillLevel; }
        }

        /// <summary>
        /// Written as raw length-delimited bytes. No text encoding is applied in either direction,
        /// so the sender and receiver must agree on how the name bytes are decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heroName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] heroName
        {
            get { return _heroName; }
            set { _heroName = value; }
        }
        private readonly global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipNew> _equipNew = new global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipNew>();
        [global::ProtoBuf.ProtoMember(8, Name=@"equipNew", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Zenlavio.Protocol.HeroEquipNew> equipNew
        {
            get { return _equipNew; }
        }

        /// <summary>
        /// Optional with default 0, so a value of 0 is not written and a missing tag 9 reads as 0.
        /// A receiver cannot tell an explicit 0 from an absent field. The same holds for postion,
        /// deificationlevel and wingslevel.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"isFashion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint isFashion
        {
            get { return _isFashion; }
            set { _isFashion = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"postion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint postion
        {
            get { return _postion; }
            set { _postion = value; }
        }

        /// <summary>
        /// Unlike its optional neighbours, effect is required, so tag 11 is written even when it is
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint effect
        {
            get { return _effect; }
            set { _effect = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"deificationlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint deificationlevel
        {
            get { return _deificationlevel; }
            set { _deificationlevel = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"wingslevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint wingslevel
        {
            get { return _wingslevel; }
            set { _wingslevel = value; }
        }

        /// <summary>
        /// Holds any fields whose tag numbers this class does not declare. It stays null until such
        /// a field is read or an extension object is asked for with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to Extensible.GetExtensionObject, which, when createIfMissing is true and the
        /// field is empty, creates the extension object and stores it through the ref. When
        /// createIfMissing is false it returns whatever is stored, which may be null. The same
        /// pattern ends every class below.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }	}
    #endregion
    
    #region GuildSkill
    /// <summary>
    /// A pair of required uints, id and level, that is always written with both tags. It is used as
    /// the element type of ClientBattlePlayer.guild_skill.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuildSkill")]
    public class GuildSkill : global::ProtoBuf.IExtensible
    {
    
        private uint _id;
        private uint _level;
        /// <summary>
        /// Both members are required, so a GuildSkill with id 0 and level 0 still writes two tags
        /// rather than an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }		
	#endregion
    
    #region ClientBattlePlayer
    /// <summary>
    /// The largest message here. It combines per-player scalars with three nested lists (heroes,
    /// assist heroes and guild skills), a handbook list and two uint lists. Tags 1 to 8 are
    /// required. The members from tag 9 on are either optional with defaults or lists, so a record
    /// that sets only the required members writes just tags 1 to 8.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientBattlePlayer")]
    public class ClientBattlePlayer : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// A ulong varint can take up to ten bytes for large ids. Values below 128 take one byte.
        /// </summary>
        private ulong _charId;
        /// <summary>
        /// Has no initializer, so charName is null until it is set, even though it is a required
        /// member. Compare server_name and guild_name, which start as "".
        /// </summary>
        private string _charName;
        private uint _charLevel;
        private uint _photo;
        private uint _effect;
        private uint _vipLevel;
        private uint _position;
        private uint _isRobot;

        private uint _guild_job;
        /// <summary>
        /// Defaults to false, and false is also its DefaultValue, so a player that is not online
        /// writes no tag 10.
        /// </summary>
        private bool _online;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charId
        {
            get { return _charId; }
            set { _charId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string charName
        {
            get { return _charName; }
            set { _charName = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint charLevel
        {
            get { return _charLevel; }
            set { _charLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint effect
        {
            get { return _effect; }
            set { _effect = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"isRobot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint isRobot
        {
            get { return _isRobot; }
            set { _isRobot = value; }
        }

        /// <summary>
        /// Optional uint with default 0: a value of 0 is not written, and a missing tag reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"guild_job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint guild_job
        {
            get { return _guild_job; }
            set { _guild_job = value; }
        }
        /// <summary>
        /// A bool is encoded as a varint of 0 or 1 under tag 10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool online
        {
            get { return _online; }
            set { _online = value; }
        }
        /// <summary>
        /// The hero and assist_hero lists share the element type ClientBattleHero and are told
        /// apart only by tags 11 and 12. Swapping those numbers would swap the two lists for any
        /// reader.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientBattleHero> _hero = new global::System.Collections.Generic.List<ClientBattleHero>();
        [global::ProtoBuf.ProtoMember(11, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientBattleHero> hero
        {
            get { return _hero; }
        }

        private readonly global::System.Collections.Generic.List<ClientBattleHero> _assist_hero = new global::System.Collections.Generic.List<ClientBattleHero>();
        [global::ProtoBuf.ProtoMember(12, Name=@"assist_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientBattleHero> assist_hero
        {
            get { return _assist_hero; }
        }

        /// <summary>
        /// Each GuildSkill is written as its own tag-13 submessage, in list order. An empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GuildSkill> _guild_skill = new global::System.Collections.Generic.List<GuildSkill>();
        [global::ProtoBuf.ProtoMember(13, Name=@"guild_skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GuildSkill> guild_skill
        {
            get { return _guild_skill; }
        }


        /// <summary>
        /// Declared next to its property, unlike the fields at the top of the class, but it follows
        /// the same optional-with-default-0 rule.
        /// </summary>
        private uint _server_id;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// The "" initializer matches DefaultValue(""), so an empty name is not written and an
        /// unset or missing name reads back as "" rather than null. Without the initializer, a
        /// message lacking tag 15 would leave this null. guild_name below relies on the same
        /// pairing.
        /// </summary>
        private string _server_name = "";
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server_name
        {
            get { return _server_name; }
            set { _server_name = value; }
        }
        /// <summary>
        /// A nested message list under tag 16 that, like the other lists, is filled in place and
        /// appended to on repeated reads.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientHandBook> _handbook = new global::System.Collections.Generic.List<ClientHandBook>();
        [global::ProtoBuf.ProtoMember(16, Name=@"handbook", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientHandBook> handbook
        {
            get { return _handbook; }
        }

        /// <summary>
        /// Unpacked repeated uint under tag 17. Duplicates are kept as written, since a List
        /// imposes no uniqueness.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _fashionHero = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(17, Name=@"fashionHero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> fashionHero
        {
            get { return _fashionHero; }
        }

        private string _guild_name = "";
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"guild_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        /// <summary>
        /// Optional uint with default 0, under the same skip-when-default rule as server_id.
        /// </summary>
        private uint _steamwin;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"steamwin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint steamwin
        {
            get { return _steamwin; }
            set { _steamwin = value; }
        }
        /// <summary>
        /// Another unpacked repeated uint, under tag 20. Being readonly, it is cleared or filled
        /// only through the returned list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _secrethole_buff = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(20, Name=@"secrethole_buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<uint> secrethole_buff
        {
            get { return _secrethole_buff; }
        }
        /// <summary>
        /// Stores unknown tags for ClientBattlePlayer, so fields above 20 sent by a newer peer
        /// survive a read-then-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region ClientRaidTeamHeroInfo
    /// <summary>
    /// Hero data inside a raid team entry. All five members are required, so each element always
    /// writes five tags, even when every value is 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientRaidTeamHeroInfo")]
    public class ClientRaidTeamHeroInfo : global::ProtoBuf.IExtensible
    {
    
        private uint _heroIndex;
        private uint _isFashion;
        private uint _evolutionLevel;
        private uint _forceLevel;
        private uint _position;
        /// <summary>
        /// A required plain varint. Nothing in this class checks its range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"heroIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint heroIndex
        {
            get { return _heroIndex; }
            set { _heroIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFashion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint isFashion
        {
            get { return _isFashion; }
            set { _isFashion = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"evolutionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint evolutionLevel
        {
            get { return _evolutionLevel; }
            set { _evolutionLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"forceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint forceLevel
        {
            get { return _forceLevel; }
            set { _forceLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region ClientRaidTeamInfo
    /// <summary>
    /// A raid team member record. Unlike ClientBattlePlayer, it carries the character and guild
    /// names as byte[] rather than string, so callers choose the text decoding. All ten scalar
    /// members are required, and heroes follow as tag-11 submessages.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientRaidTeamInfo")]
    public class ClientRaidTeamInfo : global::ProtoBuf.IExtensible
    {
       
        private ulong _charId;
        /// <summary>
        /// Has no initializer, so it is null until it is set. The same holds for _guildName.
        /// </summary>
        private byte[] _charName;
        private uint _photo;
        private uint _charLevel;
        private uint _effect;
        private uint _vipLevel;
        private byte[] _guildName;
        /// <summary>
        /// A required bool, written as a 0 or 1 varint even when false.
        /// </summary>
        private bool _bSend;
        private uint _receive;
        private uint _loginTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charId
        {
            get { return _charId; }
            set { _charId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] charName
        {
            get { return _charName; }
            set { _charName = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint charLevel
        {
            get { return _charLevel; }
            set { _charLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint effect
        {
            get { return _effect; }
            set { _effect = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"guildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] guildName
        {
            get { return _guildName; }
            set { _guildName = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bSend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bSend
        {
            get { return _bSend; }
            set { _bSend = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint receive
        {
            get { return _receive; }
            set { _receive = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"loginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint loginTime
        {
            get { return _loginTime; }
            set { _loginTime = value; }
        }
        /// <summary>
        /// Elements are ClientRaidTeamHeroInfo submessages, added in place by the serializer.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Zenlavio.Protocol.ClientRaidTeamHeroInfo> _hero = new global::System.Collections.Generic.List<Zenlavio.Protocol.ClientRaidTeamHeroInfo>();
        [global::ProtoBuf.ProtoMember(11, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Zenlavio.Protocol.ClientRaidTeamHeroInfo> hero
        {
            get { return _hero; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region TodayTime
    /// <summary>
    /// Holds two required uints, beginTime and endTime. The class stores them independently and
    /// does not check that beginTime is not after endTime.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TodayTime")]
    public class TodayTime : global::ProtoBuf.IExtensible
    {
    
        private uint _beginTime;
        private uint _endTime;
        /// <summary>
        /// Both tags are always written, so a TodayTime with both values at 0 still costs two
        /// fields on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region SourceList
    /// <summary>
    /// Wraps a single repeated field, so a list of ClientSource can travel as one top-level
    /// message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SourceList")]
    public class SourceList : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The only member of SourceList. An empty list serializes to a message with no fields.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _source = new global::System.Collections.Generic.List<ClientSource>();
        [global::ProtoBuf.ProtoMember(1, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> source
        {
            get { return _source; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region ClientMonthCard
    /// <summary>
    /// Three required uints, index, startTime and getTime, each always written.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientMonthCard")]
    public class ClientMonthCard : global::ProtoBuf.IExtensible
    {
        private uint _index;
        private uint _startTime;
        private uint _getTime;
        /// <summary>
        /// All three members are required, so every tag appears even for a zero-valued card.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"getTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint getTime
        {
            get { return _getTime; }
            set { _getTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region ClientItemLimit
    /// <summary>
    /// Holds an id, a limit and a got count as independent required uints. Nothing here keeps got
    /// at or below limit.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientItemLimit")]
    public class ClientItemLimit : global::ProtoBuf.IExtensible
    {
        
        private uint _id;
        private uint _limit;
        private uint _got;
        /// <summary>
        /// A required varint. Any limit or got value is accepted as it arrives.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint got
        {
            get { return _got; }
            set { _got = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
    
    #region LString
    /// <summary>
    /// A string paired with an optional uint type tag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LString")]
    public class LString : global::ProtoBuf.IExtensible
    {
    
        private string _str;
        private uint _type;
        /// <summary>
        /// Required and has no initializer, so str is null until it is set. Strings are written as
        /// UTF-8 length-delimited bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"str", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string str
        {
            get { return _str; }
            set { _str = value; }
        }
        /// <summary>
        /// Default 0: a type of 0 is not written, and a missing tag 2 reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps unknown tags for LString, like the other classes.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion
}
