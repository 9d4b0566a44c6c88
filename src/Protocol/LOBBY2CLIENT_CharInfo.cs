/*
 * Full character snapshot sent from the lobby to the client, mapped by protobuf-net onto numbered
 * tags. Scalars flagged IsRequired are always written, even as 0. The few optional ones carry a
 * DefaultValue of 0 and disappear from the wire at that value. Every collection is a readonly list
 * exposed only through a getter, so deserialization appends into the existing list and readers
 * never see null. Tag numbers are not contiguous, and fields arriving under numbers not declared
 * here are kept in the extension object rather than dropped.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_CharInfo")]
    public class LOBBY2CLIENT_CharInfo : IExtensible
    {
        #region 字段

        /// <summary>
        /// Initialized to this packet's id with a matching DefaultValue, so tag 1 is only sent if
        /// the id is changed. A reader that receives no tag 1 keeps this value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHARACTER_INFO_NTF;

        [DefaultValue(PacketDef.LOBBY2CLIENT_CHARACTER_INFO_NTF)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Unsigned 64-bit value written as a plain varint: small ids take one byte, and values
        /// with the top bit set take ten.
        /// </summary>
        private ulong _playerssId;

        [ProtoMember(2, IsRequired = true, Name = @"playerssId", DataFormat = DataFormat.TwosComplement)]
        public ulong playerssId
        {
            get { return _playerssId; }
            set { _playerssId = value; }
        }

        private ulong _charId;

        [ProtoMember(3, IsRequired = true, Name = @"charId", DataFormat = DataFormat.TwosComplement)]
        public ulong charId
        {
            get { return _charId; }
            set { _charId = value; }
        }

        /// <summary>
        /// The name travels as raw bytes. No text encoding is applied in this class, so turning it
        /// into a string is up to the code that reads it.
        /// </summary>
        private byte[] _charName;

        [ProtoMember(4, IsRequired = true, Name = @"charName", DataFormat = DataFormat.Default)]
        public byte[] charName
        {
            get { return _charName; }
            set { _charName = value; }
        }

        /// <summary>
        /// charExp, charlevel, vipExp and vipLevel are four independent required fields. Nothing in
        /// this class keeps a level consistent with its experience value.
        /// </summary>
        private uint _charExp;

        [ProtoMember(5, IsRequired = true, Name = @"charExp", DataFormat = DataFormat.TwosComplement)]
        public uint charExp
        {
            get { return _charExp; }
            set { _charExp = value; }
        }

        private uint _charlevel;

        [ProtoMember(6, IsRequired = true, Name = @"charlevel", DataFormat = DataFormat.TwosComplement)]
        public uint charlevel
        {
            get { return _charlevel; }
            set { _charlevel = value; }
        }

        private uint _vipExp;

        [ProtoMember(7, IsRequired = true, Name = @"vipExp", DataFormat = DataFormat.TwosComplement)]
        public uint vipExp
        {
            get { return _vipExp; }
            set { _vipExp = value; }
        }

        private uint _vipLevel;

        [ProtoMember(8, IsRequired = true, Name = @"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public uint vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        /// <summary>
        /// Declared at tag 13; tags 9 to 12 have no member here, so any such field that arrives
        /// goes to the extension object. Without IsPacked, each element gets its own key and
        /// varint. For example, the value 5 costs two bytes: one for the key (13 shifted left by 3
        /// is 104, under 128) and one for the value.
        /// </summary>
        private readonly List<uint> _formation = new List<uint>();

        [ProtoMember(13, Name = @"formation", DataFormat = DataFormat.TwosComplement)]
        public List<uint> formation
        {
            get { return _formation; }
        }

        /// <summary>
        /// Each ClientQuest is written as its own length-prefixed sub-message under tag 14, one per
        /// list entry.
        /// </summary>
        private readonly List<ClientQuest> _quests = new List<ClientQuest>();

        [ProtoMember(14, Name = @"quests", DataFormat = DataFormat.Default)]
        public List<ClientQuest> quests
        {
            get { return _quests; }
        }

        /// <summary>
        /// A count sent on its own under tag 15. The class does not tie it to heroBag.Count, so the
        /// two can differ.
        /// </summary>
        private uint _curHeroBagNum;

        [ProtoMember(15, IsRequired = true, Name = @"curHeroBagNum", DataFormat = DataFormat.TwosComplement)]
        public uint curHeroBagNum
        {
            get { return _curHeroBagNum; }
            set { _curHeroBagNum = value; }
        }

        /// <summary>
        /// Filled through the getter like every list here. Decoding appends to whatever the list
        /// already holds, so reusing an instance for a second read mixes in the earlier heroes.
        /// </summary>
        private readonly List<ClientHeroInfo> _heroBag = new List<ClientHeroInfo>();

        [ProtoMember(16, Name = @"heroBag", DataFormat = DataFormat.Default)]
        public List<ClientHeroInfo> heroBag
        {
            get { return _heroBag; }
        }

        private uint _gender;

        [ProtoMember(17, IsRequired = true, Name = @"gender", DataFormat = DataFormat.TwosComplement)]
        public uint gender
        {
            get { return _gender; }
            set { _gender = value; }
        }

        private uint _photo;

        [ProtoMember(18, IsRequired = true, Name = @"photo", DataFormat = DataFormat.TwosComplement)]
        public uint photo
        {
            get { return _photo; }
            set { _photo = value; }
        }

        /// <summary>
        /// Kept and sent as a single uint; any meaning of individual bits is settled by the code
        /// that reads it.
        /// </summary>
        private uint _bitFlag;

        [ProtoMember(19, IsRequired = true, Name = @"bitFlag", DataFormat = DataFormat.TwosComplement)]
        public uint bitFlag
        {
            get { return _bitFlag; }
            set { _bitFlag = value; }
        }

        private readonly List<ClientInstanceEvaluation> _instanceEvaluation = new List<ClientInstanceEvaluation>();

        [ProtoMember(20, Name = @"instanceEvaluation", DataFormat = DataFormat.Default)]
        public List<ClientInstanceEvaluation> instanceEvaluation
        {
            get { return _instanceEvaluation; }
        }

        /// <summary>
        /// Repeated uints under tag 21, written unpacked, one key per element. The element order of
        /// the incoming stream is preserved in the list.
        /// </summary>
        private readonly List<uint> _RefreshPrice = new List<uint>();

        [ProtoMember(21, Name = @"RefreshPrice", DataFormat = DataFormat.TwosComplement)]
        public List<uint> RefreshPrice
        {
            get { return _RefreshPrice; }
        }

        private readonly List<ClientFestivityInfo> _festivityInfo = new List<ClientFestivityInfo>();

        [ProtoMember(22, Name = @"festivityInfo", DataFormat = DataFormat.Default)]
        public List<ClientFestivityInfo> festivityInfo
        {
            get { return _festivityInfo; }
        }

        /// <summary>
        /// Tag 26: tags 23 to 25 before it and 27 to 30 after it have no member in this class, so
        /// values under those numbers end up in the extension object.
        /// </summary>
        private uint _serverTime;

        [ProtoMember(26, IsRequired = true, Name = @"serverTime", DataFormat = DataFormat.TwosComplement)]
        public uint serverTime
        {
            get { return _serverTime; }
            set { _serverTime = value; }
        }

        /// <summary>
        /// Tag 31 and every later tag need a two-byte key, since the key value (tag shifted left by
        /// 3) reaches 128 from tag 16 upward.
        /// </summary>
        private readonly List<HeroEquipNew> _equipNewBag = new List<HeroEquipNew>();

        [ProtoMember(31, Name = @"equipNewBag", DataFormat = DataFormat.Default)]
        public List<HeroEquipNew> equipNewBag
        {
            get { return _equipNewBag; }
        }

        private readonly List<uint> _arenaHero = new List<uint>();

        [ProtoMember(32, Name = @"arenaHero", DataFormat = DataFormat.TwosComplement)]
        public List<uint> arenaHero
        {
            get { return _arenaHero; }
        }

        /// <summary>
        /// recharge and progress are plain required counters, written as varints even when zero.
        /// </summary>
        private uint _recharge;

        [ProtoMember(33, IsRequired = true, Name = @"recharge", DataFormat = DataFormat.TwosComplement)]
        public uint recharge
        {
            get { return _recharge; }
            set { _recharge = value; }
        }

        /// <summary>
        /// Each ClientChargeShop is a length-prefixed sub-message under tag 34; an empty list costs
        /// nothing on the wire.
        /// </summary>
        private readonly List<ClientChargeShop> _chargeShop = new List<ClientChargeShop>();

        [ProtoMember(34, Name = @"chargeShop", DataFormat = DataFormat.Default)]
        public List<ClientChargeShop> chargeShop
        {
            get { return _chargeShop; }
        }

        private uint _progress;

        [ProtoMember(35, IsRequired = true, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
        public uint progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        private readonly List<ClientAssistFormation> _assistFor = new List<ClientAssistFormation>();

        [ProtoMember(36, Name = @"assistFor", DataFormat = DataFormat.Default)]
        public List<ClientAssistFormation> assistFor
        {
            get { return _assistFor; }
        }

        private readonly List<DBChapterBox> _chapterBox = new List<DBChapterBox>();

        [ProtoMember(37, Name = @"chapterBox", DataFormat = DataFormat.Default)]
        public List<DBChapterBox> chapterBox
        {
            get { return _chapterBox; }
        }

        private readonly List<ClientSevenDayElement> _sevenDay = new List<ClientSevenDayElement>();

        [ProtoMember(38, Name = @"sevenDay", DataFormat = DataFormat.Default)]
        public List<ClientSevenDayElement> sevenDay
        {
            get { return _sevenDay; }
        }

        /// <summary>
        /// Uses the same ClientBaseAttr element type as the attribute list in
        /// LOBBY2CLIENT_CharBaseInfoUpdate, but under tag 39 of this message.
        /// </summary>
        private readonly List<ClientBaseAttr> _coins = new List<ClientBaseAttr>();

        [ProtoMember(39, Name = @"coins", DataFormat = DataFormat.Default)]
        public List<ClientBaseAttr> coins
        {
            get { return _coins; }
        }

        /// <summary>
        /// Optional with an explicit default of 0. A zero is skipped on write, and an absent tag
        /// leaves the initializer's 0. A value of 3 costs three bytes: two for the key of tag 40
        /// (40 shifted left by 3 is 320) and one for the value.
        /// </summary>
        private uint _heromap_buy_count = default(uint);

        [DefaultValue(default(uint))]
        [ProtoMember(40, IsRequired = false, Name = @"heromap_buy_count", DataFormat = DataFormat.TwosComplement)]
        public uint heromap_buy_count
        {
            get { return _heromap_buy_count; }
            set { _heromap_buy_count = value; }
        }

        /// <summary>
        /// A required nested message written as a length-prefixed block under tag 41. Its content
        /// is defined by RebelArmyInfo, not here.
        /// </summary>
        private RebelArmyInfo _rebelArmy;

        [ProtoMember(41, IsRequired = true, Name = @"rebelArmy", DataFormat = DataFormat.Default)]
        public RebelArmyInfo rebelArmy
        {
            get { return _rebelArmy; }
            set { _rebelArmy = value; }
        }

        /// <summary>
        /// Required scalar under tag 42, written even when 0, unlike the optional counters next to
        /// it.
        /// </summary>
        private uint _gmFlushTime;

        [ProtoMember(42, IsRequired = true, Name = @"gmFlushTime", DataFormat = DataFormat.TwosComplement)]
        public uint gmFlushTime
        {
            get { return _gmFlushTime; }
            set { _gmFlushTime = value; }
        }

        /// <summary>
        /// Same optional pattern as heromap_buy_count: 0 is the default and is not sent. The same
        /// holds for elitemap_count below.
        /// </summary>
        private uint _heromap_share_count = default(uint);

        [DefaultValue(default(uint))]
        [ProtoMember(43, IsRequired = false, Name = @"heromap_share_count", DataFormat = DataFormat.TwosComplement)]
        public uint heromap_share_count
        {
            get { return _heromap_share_count; }
            set { _heromap_share_count = value; }
        }

        private uint _elitemap_count = default(uint);

        [DefaultValue(default(uint))]
        [ProtoMember(44, IsRequired = false, Name = @"elitemap_count", DataFormat = DataFormat.TwosComplement)]
        public uint elitemap_count
        {
            get { return _elitemap_count; }
            set { _elitemap_count = value; }
        }

        /// <summary>
        /// Unpacked repeated uints under tag 45, appended into the readonly list during
        /// deserialization.
        /// </summary>
        private readonly List<uint> _buyedPrice = new List<uint>();
        [ProtoMember(45, Name = @"buyedPrice", DataFormat = DataFormat.TwosComplement)]
        public List<uint> buyedPrice
        {
            get { return _buyedPrice; }
        }

        uint _position;

        [ProtoMember(46, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }


        /// <summary>
        /// crusadeMaxId and crusadeCurId are two separate required values. Any relation between
        /// them is left to the code that fills and reads them.
        /// </summary>
        private uint _crusadeMaxId;

        [ProtoMember(47, IsRequired = true, Name = @"crusadeMaxId", DataFormat = DataFormat.TwosComplement)]
        public uint crusadeMaxId
        {
            get { return _crusadeMaxId; }
            set { _crusadeMaxId = value; }
        }

        private uint _crusadeCurId;

        [ProtoMember(48, IsRequired = true, Name = @"crusadeCurId", DataFormat = DataFormat.TwosComplement)]
        public uint crusadeCurId
        {
            get { return _crusadeCurId; }
            set { _crusadeCurId = value; }
        }

        private readonly List<GuildSkill> _guild_skill = new List<GuildSkill>();
        [ProtoMember(49, Name = @"guild_skill", DataFormat = DataFormat.Default)]
        public List<GuildSkill> guild_skill
        {
            get { return _guild_skill; }
        }

        /// <summary>
        /// The only signed scalar here, encoded as a two's-complement varint (standard int32 form)
        /// rather than zig-zag. So 8 takes one byte after the key, -8 takes ten because it is
        /// sign-extended to 64 bits, and 0 matches the default and is not written.
        /// </summary>
        private int _serverTimezone = default(int);

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(50, IsRequired = false, Name = @"serverTimezone", DataFormat = DataFormat.TwosComplement)]
        public int serverTimezone
        {
            get { return _serverTimezone; }
            set { _serverTimezone = value; }
        }
        /// <summary>
        /// Optional with default 0, like the map counters. Placing DefaultValue after ProtoMember
        /// changes nothing, since attribute order is not significant.
        /// </summary>
        private uint _firstLogin = default(uint);

        [ProtoMember(51, IsRequired = false, Name = @"firstLogin", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint firstLogin
        {
            get { return _firstLogin; }
            set { _firstLogin = value; }
        }

        /// <summary>
        /// Each ClientHandBook is written as its own sub-message under tag 52.
        /// </summary>
        private readonly List<ClientHandBook> _handbook = new List<ClientHandBook>();

        [ProtoMember(52, Name = @"handbook", DataFormat = DataFormat.Default)]
        public List<ClientHandBook> handbook
        {
            get { return _handbook; }
        }
        /// <summary>
        /// createtime and openServerTime are required uints, written as varints even when 0.
        /// </summary>
        private uint _createtime;

        [ProtoMember(53, IsRequired = true, Name = @"createtime", DataFormat = DataFormat.TwosComplement)]
        public uint createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        /// <summary>
        /// Repeated uints under tag 54, written unpacked with a two-byte key per element.
        /// </summary>
        private readonly List<uint> _AwakeHeroes = new List<uint>();

        [ProtoMember(54, Name = @"AwakeHeroes", DataFormat = DataFormat.TwosComplement)]
        public List<uint> AwakeHeroes
        {
            get { return _AwakeHeroes; }
        }

        private uint _openServerTime;

        [ProtoMember(55, IsRequired = true, Name = @"openServerTime", DataFormat = DataFormat.TwosComplement)]
        public uint openServerTime
        {
            get { return _openServerTime; }
            set { _openServerTime = value; }
        }



        #endregion

        #region 扩展

        /// <summary>
        /// Stays null until Extensible.GetExtensionObject is called with createIfMissing true,
        /// which happens when the deserializer meets a tag this class does not declare, such as 10.
        /// It then keeps those bytes so they are written back out later.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        #endregion
    }
}
