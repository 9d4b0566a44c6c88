/*
 * Describes rebel army data as protobuf-net contracts. RebelArmyBoss holds one boss's owner,
 * health, creation time, index, raw name bytes, level and share. RebelArmyInfo holds daily harm
 * and exploit counters with their ranks, plus battle and level values. Four replies build on
 * these: a battle-start reply embeds one required boss and an optional ClientBattlePlayer; a
 * battle-end reply may carry RebelArmyInfo, a boss and a ClientSource list; a boss-list reply
 * carries many bosses; and a tip reply carries only ret and num. The two data types have no cmdId
 * and are nested inside those replies.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RebelArmyBoss")]
    public partial class RebelArmyBoss : global::ProtoBuf.IExtensible {
        /// <summary>
        /// protobuf-net uses this parameterless constructor to create instances while decoding, so
        /// field initializers such as the 0 defaults below apply before any tag is read.
        /// </summary>
        public RebelArmyBoss() {
        }

        private ulong _ownerUserId;

        /// <summary>
        /// Required 64-bit id sent as a varint; TwosComplement on an unsigned type gives plain
        /// varint encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ownerUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong ownerUserId {
            get { return _ownerUserId; }
            set { _ownerUserId = value; }
        }
        private uint _maxHealth;

        /// <summary>
        /// maxHealth and curHealth are independent required 32-bit values; nothing in this class
        /// keeps curHealth at or below maxHealth.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"maxHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint maxHealth {
            get { return _maxHealth; }
            set { _maxHealth = value; }
        }
        private uint _curHealth;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"curHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint curHealth {
            get { return _curHealth; }
            set { _curHealth = value; }
        }
        private uint _createTime;

        /// <summary>
        /// createTime is a required uint written as a varint; this class applies no unit or clock
        /// conversion.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint createTime {
            get { return _createTime; }
            set { _createTime = value; }
        }
        private uint _index;

        /// <summary>
        /// index is required and stored as given; the class does not relate it to positions in any
        /// boss list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index {
            get { return _index; }
            set { _index = value; }
        }
        private byte[] _name;

        /// <summary>
        /// Raw bytes, length-prefixed when encoded. The class applies no text encoding, so readers
        /// must decode them with whatever encoding the sender used.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] name {
            get { return _name; }
            set { _name = value; }
        }
        private uint _lv;

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint lv {
            get { return _lv; }
            set { _lv = value; }
        }
        private uint _share;

        /// <summary>
        /// share, like every field on tags 1 to 8, is required and written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"share", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint share {
            get { return _share; }
            set { _share = value; }
        }
        private ulong _maxHealthBig = (ulong)0;

        /// <summary>
        /// Optional 64-bit counterpart to maxHealth, on tag 9. The two are stored separately, and
        /// nothing here derives one from the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"maxHealthBig", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0f)]
        public ulong maxHealthBig {
            get { return _maxHealthBig; }
            set { _maxHealthBig = value; }
        }
        private ulong _curHealthBig = (ulong)0;

        /// <summary>
        /// Same arrangement as maxHealthBig: curHealthBig sits beside the required 32-bit curHealth
        /// on tag 3 and starts at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"curHealthBig", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0f)]
        public ulong curHealthBig {
            get { return _curHealthBig; }
            set { _curHealthBig = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RebelArmyInfo")]
    public partial class RebelArmyInfo : global::ProtoBuf.IExtensible {
        /// <summary>
        /// protobuf-net creates RebelArmyInfo through this constructor when it decodes a rebelarmy
        /// field such as the one in the battle-end reply.
        /// </summary>
        public RebelArmyInfo() {
        }

        private uint _dayHarm;

        /// <summary>
        /// Numbering starts at tag 2. RebelArmyInfo declares nothing on tag 1, so a tag 1 value in
        /// the input goes to the extension store instead of a property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dayHarm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dayHarm {
            get { return _dayHarm; }
            set { _dayHarm = value; }
        }
        private uint _dayHarmRank;

        /// <summary>
        /// dayHarmRank and dayExploitsrank are plain uints carried as sent; the class computes no
        /// ranking from dayHarm or dayExploits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"dayHarmRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dayHarmRank {
            get { return _dayHarmRank; }
            set { _dayHarmRank = value; }
        }
        private uint _dayExploits;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"dayExploits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dayExploits {
            get { return _dayExploits; }
            set { _dayExploits = value; }
        }
        private uint _dayExploitsrank;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"dayExploitsrank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dayExploitsrank {
            get { return _dayExploitsrank; }
            set { _dayExploitsrank = value; }
        }
        private uint _battleValue;

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"battleValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint battleValue {
            get { return _battleValue; }
            set { _battleValue = value; }
        }
        private uint _freeCount;

        /// <summary>
        /// freeCount and startLv complete the required set on tags 2 through 8, each written as a
        /// varint on every encode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"freeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint freeCount {
            get { return _freeCount; }
            set { _freeCount = value; }
        }
        private uint _startLv;

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"startLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint startLv {
            get { return _startLv; }
            set { _startLv = value; }
        }
        private ulong _dayHarmBig = (ulong)0;

        /// <summary>
        /// Optional 64-bit value on tag 9, beside the required 32-bit dayHarm on tag 2. The two are
        /// kept separately and are not reconciled here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"dayHarmBig", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0f)]
        public ulong dayHarmBig {
            get { return _dayHarmBig; }
            set { _dayHarmBig = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTRebelArmyBattleStartRet")]
    public partial class LOBBY2CLIENTRebelArmyBattleStartRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTRebelArmyBattleStartRet() {
        }

        /// <summary>
        /// Preset to this reply's PacketDef and equal to DefaultValue, so it is normally left out
        /// when encoding.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _attackType;

        /// <summary>
        /// attackType is a required uint passed through unchanged; no values are defined or checked
        /// in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"attackType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint attackType {
            get { return _attackType; }
            set { _attackType = value; }
        }
        private RebelArmyBoss _boss;

        /// <summary>
        /// Required sub-message, so this reply always expects the boss, unlike battle_player, which
        /// may be absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"boss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RebelArmyBoss boss {
            get { return _boss; }
            set { _boss = value; }
        }
        /// <summary>
        /// Starts null and stays null after decoding when tag 5 is missing, so readers must check
        /// it before use.
        /// </summary>
        private ClientBattlePlayer _battle_player = null;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue((string)null)]
        public ClientBattlePlayer battle_player {
            get { return _battle_player; }
            set { _battle_player = value; }
        }

        /// <summary>
        /// extensionObject starts null and is created by protobuf-net when an unknown field is read
        /// or when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTRebelArmyBattleEndRet")]
    public partial class LOBBY2CLIENTRebelArmyBattleEndRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTRebelArmyBattleEndRet() {
        }

        /// <summary>
        /// As in the other replies, cmdId on tag 1 is optional and matches its DefaultValue unless
        /// changed.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        /// <summary>
        /// ret is required and is the only value this reply guarantees; the remaining fields on
        /// tags 3 to 5 may all be empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// rebelarmy and boss are both optional here and start null; either may be missing from a
        /// decoded reply while ret is still present.
        /// </summary>
        private RebelArmyInfo _rebelarmy = null;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"rebelarmy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue((string)null)]
        public RebelArmyInfo rebelarmy {
            get { return _rebelarmy; }
            set { _rebelarmy = value; }
        }
        private RebelArmyBoss _boss = null;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"boss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue((string)null)]
        public RebelArmyBoss boss {
            get { return _boss; }
            set { _boss = value; }
        }

        /// <summary>
        /// Created once and never null. protobuf-net appends each ClientSource decoded from tag 5,
        /// so an instance reused for a second decode accumulates entries from both.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();

        [global::ProtoBuf.ProtoMember(5, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources {
            get { return _sources; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTRebelArmyBossRet")]
    public partial class LOBBY2CLIENTRebelArmyBossRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTRebelArmyBossRet() {
        }

        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        /// <summary>
        /// ret is always written, and bossList may still be empty when it is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Getter-only list of whole RebelArmyBoss sub-messages on tag 3. Each boss is
        /// length-prefixed, and the list may be empty, in which case tag 3 is absent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<RebelArmyBoss> _bossList = new global::System.Collections.Generic.List<RebelArmyBoss>();

        [global::ProtoBuf.ProtoMember(3, Name = @"bossList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RebelArmyBoss> bossList {
            get { return _bossList; }
        }

        /// <summary>
        /// Optional count that defaults to 0 and is omitted when 0, so a missing tag 4 and an
        /// explicit 0 decode alike. It is stored apart from bossList.Count and is not checked
        /// against it.
        /// </summary>
        private uint _num = (uint)0;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint num {
            get { return _num; }
            set { _num = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTRebelArmyBossTipRet")]
    public partial class LOBBY2CLIENTRebelArmyBossTipRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTRebelArmyBossTipRet() {
        }

        /// <summary>
        /// The tip reply's cmdId defaults to its own PacketDef value and is omitted from the bytes
        /// while unchanged.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// num uses tag 4, the same tag num has in LOBBY2CLIENTRebelArmyBossRet; this reply
        /// declares nothing on tag 3.
        /// </summary>
        private uint _num = (uint)0;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint num {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Holds any tag this reply does not declare, including tag 3 if a sender writes one, so
        /// that value survives a decode and re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
