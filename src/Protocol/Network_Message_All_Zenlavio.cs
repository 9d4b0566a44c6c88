/*
 * Defines protobuf-net message contracts for opening boxes, shop listings, purchases and
 * refreshes, shop and festivity notices, and mail. Each top-level message has a cmdId preset to
 * its own PacketDef value. The nested contracts make up the payloads: a shop reply holds
 * ClientShopInfo entries, each shop holds ClientGoodsInfo entries, and each goods entry holds
 * ClientSource lists for what is sold and what it costs. Mail messages carry ClientMailInfo
 * entries. On the binary wire only the ProtoMember numbers identify a field, and each class keeps
 * an extension object so that undeclared fields survive a read and rewrite.
 */
namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetOpenBoxInfo_Ret")]
    public partial class LOBBY2CLIENT_GetOpenBoxInfo_Ret : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs this parameterless constructor to create the instance before it reads
        /// any fields. Field initializers run first, so an optional field absent from the input
        /// keeps its initializer value.
        /// </summary>
        public LOBBY2CLIENT_GetOpenBoxInfo_Ret() {}
        
        /// <summary>
        /// The initializer must match the DefaultValue below. The field is optional, so the
        /// serializer leaves it off the wire while it still equals the default, and the reader then
        /// keeps this initializer. If the two values drifted apart, an omitted cmdId would be read
        /// back as a different packet id than the sender held.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _openCopperBoxNum;
        /// <summary>
        /// Required fields are written even when zero. For example, openCopperBoxNum = 0 still goes
        /// out as the key byte 0x10 (field 2, varint) followed by 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"openCopperBoxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint openCopperBoxNum
        {
            get { return _openCopperBoxNum; }
            set { _openCopperBoxNum = value; }
        }
        private uint _freeCopperBoxCD;
        /// <summary>
        /// TwosComplement means a plain varint for this uint. Values below 128 take one byte, 300
        /// takes two (0xAC 0x02), and uint.MaxValue takes five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"freeCopperBoxCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint freeCopperBoxCD
        {
            get { return _freeCopperBoxCD; }
            set { _freeCopperBoxCD = value; }
        }
        private uint _freeDiamondBoxCD;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"freeDiamondBoxCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint freeDiamondBoxCD
        {
            get { return _freeDiamondBoxCD; }
            set { _freeDiamondBoxCD = value; }
        }
        private uint _dailyCopperMineNum;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dailyCopperMineNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dailyCopperMineNum
        {
            get { return _dailyCopperMineNum; }
            set { _dailyCopperMineNum = value; }
        }
        private uint _dailySilverMineNum;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"dailySilverMineNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dailySilverMineNum
        {
            get { return _dailySilverMineNum; }
            set { _dailySilverMineNum = value; }
        }
        private uint _dailyDiamondMineNum;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"dailyDiamondMineNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint dailyDiamondMineNum
        {
            get { return _dailyDiamondMineNum; }
            set { _dailyDiamondMineNum = value; }
        }
        /// <summary>
        /// This field is optional with default 0, so a zero is omitted when written and a missing
        /// field reads back as 0. A receiver cannot tell a sent zero from an unsent field.
        /// </summary>
        private uint _diamondAgeisNum = default(uint);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"diamondAgeisNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint diamondAgeisNum
        {
            get { return _diamondAgeisNum; }
            set { _diamondAgeisNum = value; }
        }
        /// <summary>
        /// This optional bool is omitted while false and defaults to false when absent. When true
        /// it is written as key 0x48 (field 9, varint) followed by 0x01.
        /// </summary>
        private bool _isCreateDay = default(bool);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"isCreateDay", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isCreateDay
        {
            get { return _isCreateDay; }
            set { _isCreateDay = value; }
        }
        private bool _isSpecifyDiamondsTimes = default(bool);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"isSpecifyDiamondsTimes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isSpecifyDiamondsTimes
        {
            get { return _isSpecifyDiamondsTimes; }
            set { _isSpecifyDiamondsTimes = value; }
        }
        /// <summary>
        /// This field follows the same rule as diamondAgeisNum: zero is omitted on the wire and an
        /// absent field reads back as zero.
        /// </summary>
        private uint _equipAgeisNum = default(uint);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"equipAgeisNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint equipAgeisNum
        {
            get { return _equipAgeisNum; }
            set { _equipAgeisNum = value; }
        }
        private bool _isSpecifyEquipTimes = default(bool);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"isSpecifyEquipTimes", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isSpecifyEquipTimes
        {
            get { return _isSpecifyEquipTimes; }
            set { _isSpecifyEquipTimes = value; }
        }
        /// <summary>
        /// This holds wire fields that the contract does not declare, so re-serializing a decoded
        /// message keeps them. The field stays null until protobuf-net asks for it with
        /// createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoxHeroInfo")]
    public partial class BoxHeroInfo : global::ProtoBuf.IExtensible
    {
        public BoxHeroInfo() {}
        
        private uint _templateId;
        /// <summary>
        /// This field is required, so its value is written even when zero. Field number 1 gives the
        /// key byte 0x08.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        private bool _bNew;
        /// <summary>
        /// This required bool is always written as a one-byte varint, 0 or 1, after key 0x10, so
        /// false still costs two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bNew", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bNew
        {
            get { return _bNew; }
            set { _bNew = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_OpenBox_Ret")]
    public partial class LOBBY2CLIENT_OpenBox_Ret : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_OpenBox_Ret() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_OPEN_BOX_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_OPEN_BOX_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// This result code is required and is written as a varint on every reply, including zero.
        /// This contract gives no meaning to particular values.
        /// </summary>
        private uint _ret;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _openBoxType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"openBoxType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint openBoxType
        {
            get { return _openBoxType; }
            set { _openBoxType = value; }
        }
        /// <summary>
        /// The list is readonly and created here, so protobuf-net appends decoded items to it
        /// rather than replacing it. Reading into the same instance twice therefore accumulates
        /// entries. The list is not packed: each ClientSource is written as its own
        /// length-delimited field 4 record, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
        [global::ProtoBuf.ProtoMember(4, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources
        {
            get { return _sources; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGoodsInfo")]
    public partial class ClientGoodsInfo : global::ProtoBuf.IExtensible
    {
        public ClientGoodsInfo() {}
        
        /// <summary>
        /// The sell and cost lists are separate repeated fields, 1 and 2, so their order relative
        /// to each other is kept per list only. Items within each list keep their order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _sell = new global::System.Collections.Generic.List<ClientSource>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sell
        {
            get { return _sell; }
        }
  
        private readonly global::System.Collections.Generic.List<ClientSource> _cost = new global::System.Collections.Generic.List<ClientSource>();
        [global::ProtoBuf.ProtoMember(2, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> cost
        {
            get { return _cost; }
        }
  
        /// <summary>
        /// This field is required, so it is always written even when false. It sits between the
        /// repeated fields 2 and 4.
        /// </summary>
        private bool _bSale;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bSale", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bSale
        {
            get { return _bSale; }
            set { _bSale = value; }
        }
        /// <summary>
        /// This repeated field behaves like the others: decoded entries are appended to this
        /// preallocated list, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ItemUseRestrict> _restrict = new global::System.Collections.Generic.List<ItemUseRestrict>();
        [global::ProtoBuf.ProtoMember(4, Name=@"restrict", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemUseRestrict> restrict
        {
            get { return _restrict; }
        }
  
        /// <summary>
        /// buyedNum and maxNum are optional with default 0. Either one is left off the wire when
        /// zero and reads back as zero when absent.
        /// </summary>
        private uint _buyedNum = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"buyedNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint buyedNum
        {
            get { return _buyedNum; }
            set { _buyedNum = value; }
        }
        private uint _maxNum = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"maxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint maxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        private float _discount = default(float);
        /// <summary>
        /// FixedSize stores the float as four little-endian bytes after key 0x3D (field 7, wire
        /// type 5). For example, 0.8f takes five bytes in total. A value of 0.0f equals the default
        /// and is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"discount", DataFormat = global::ProtoBuf.DataFormat.FixedSize), global::System.ComponentModel.DefaultValue(default(float))]
        public float discount
        {
            get { return _discount; }
            set { _discount = value; }
        }
        private uint _globalNum = default(uint);
        /// <summary>
        /// This optional count is omitted when zero. BuyGoods_Ret uses the same name at field 7,
        /// and the two are separate fields on separate messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"globalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint globalNum
        {
            get { return _globalNum; }
            set { _globalNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientShopInfo")]
    public partial class ClientShopInfo : global::ProtoBuf.IExtensible
    {
        public ClientShopInfo() {}
        
        private uint _shopType;
        /// <summary>
        /// This field and the next two are required, so each is written as a varint even when it is
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        private uint _goodsIndex;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint goodsIndex
        {
            get { return _goodsIndex; }
            set { _goodsIndex = value; }
        }
        private uint _countdown;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint countdown
        {
            get { return _countdown; }
            set { _countdown = value; }
        }
        /// <summary>
        /// Each ClientGoodsInfo is written as a nested length-delimited record under field 4. Its
        /// own sell, cost and restrict lists are nested inside that record.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientGoodsInfo> _goodsList = new global::System.Collections.Generic.List<ClientGoodsInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"goodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientGoodsInfo> goodsList
        {
            get { return _goodsList; }
        }
  
        private bool _bToday;
        /// <summary>
        /// This required bool is written on every serialization, even when false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"bToday", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bToday
        {
            get { return _bToday; }
            set { _bToday = value; }
        }
        private uint _refresh = default(uint);
        /// <summary>
        /// This optional field is omitted when zero and reads back as 0 when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"refresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint refresh
        {
            get { return _refresh; }
            set { _refresh = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetShopInfo_Ret")]
    public partial class LOBBY2CLIENT_GetShopInfo_Ret : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_GetShopInfo_Ret() {}
        
        /// <summary>
        /// Like every cmdId in this namespace, the initializer and DefaultValue hold the same
        /// PacketDef value. An unchanged id is therefore left off the wire and still reads back
        /// correctly.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// This field carries the whole shop listing. Each ClientShopInfo carries its goods nested
        /// inside, so one reply holds every shop and every goods entry. Decoding appends to this
        /// readonly list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientShopInfo> _shopList = new global::System.Collections.Generic.List<ClientShopInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"shopList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientShopInfo> shopList
        {
            get { return _shopList; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_BuyGoods_Ret")]
    public partial class LOBBY2CLIENT_BuyGoods_Ret : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_BuyGoods_Ret() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYGOODS_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_BUYGOODS_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;
        /// <summary>
        /// This field is required, so the result code is written on every reply, including zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _shopType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        private uint _goodsIndx;
        /// <summary>
        /// This field is spelled goodsIndx here and goodsIndex in ClientShopInfo. The binary format
        /// matches fields by number only, so the spelling has no effect on decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"goodsIndx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint goodsIndx
        {
            get { return _goodsIndx; }
            set { _goodsIndx = value; }
        }
        private readonly global::System.Collections.Generic.List<ClientSource> _source = new global::System.Collections.Generic.List<ClientSource>();
        /// <summary>
        /// This repeated field uses field number 5, and each entry is its own length-delimited
        /// record. An empty list adds no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> source
        {
            get { return _source; }
        }
  
        private uint _num = default(uint);
        /// <summary>
        /// num and globalNum are optional with default 0. Either is omitted when zero and reads
        /// back as zero when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }
        private uint _globalNum = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"globalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint globalNum
        {
            get { return _globalNum; }
            set { _globalNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_RefreshShop_Ret")]
    public partial class LOBBY2CLIENT_RefreshShop_Ret : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_RefreshShop_Ret() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REFRESHSHOP_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_REFRESHSHOP_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _shopType = default(uint);
        /// <summary>
        /// Here shopType is optional, unlike the required shopType in BuyGoods_Ret. A zero is
        /// omitted on the wire and an absent field reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        private uint _refreshTimes = default(uint);
        /// <summary>
        /// This optional count is omitted when zero, so a reply with refreshTimes = 0 carries only
        /// cmdId (if changed), ret and any nonzero shopType.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"refreshTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint refreshTimes
        {
            get { return _refreshTimes; }
            set { _refreshTimes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_ShopActivity_Ntf")]
    public partial class LOBBY2CLIENT_ShopActivity_Ntf : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_ShopActivity_Ntf() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SHOPACTIVITY_NTF;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SHOPACTIVITY_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private ClientShopInfo _shopInfo;
        /// <summary>
        /// The ClientShopInfo is embedded as a length-delimited record after key 0x12, with its
        /// goods list nested inside. The property starts null until it is set or decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shopInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ClientShopInfo shopInfo
        {
            get { return _shopInfo; }
            set { _shopInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_Festivity_Ntf")]
    public partial class LOBBY2CLIENT_Festivity_Ntf : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_Festivity_Ntf() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_FESTIVITY_NTF;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_FESTIVITY_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _FestivityId;
        /// <summary>
        /// This required identifier is written as a varint even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FestivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint FestivityId
        {
            get { return _FestivityId; }
            set { _FestivityId = value; }
        }
        private uint _bOpen;
        /// <summary>
        /// This field is declared as uint rather than bool, so any value from 0 to uint.MaxValue
        /// travels as a varint. Callers decide how to read it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint bOpen
        {
            get { return _bOpen; }
            set { _bOpen = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientMailInfo")]
    public partial class ClientMailInfo : global::ProtoBuf.IExtensible
    {
        public ClientMailInfo() {}
        
        private ulong _instanceId;
        /// <summary>
        /// This ulong varint takes one byte for values below 128 and up to ten bytes at
        /// ulong.MaxValue. The field is required, so it is always written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        private uint _mailType;
        /// <summary>
        /// This field is required and is written as a varint even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mailType
        {
            get { return _mailType; }
            set { _mailType = value; }
        }
        private byte[] _subjectStr;
        /// <summary>
        /// The field holds raw bytes written length-delimited with no text encoding applied here.
        /// Turning them into text is left to whoever reads the property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subjectStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] subjectStr
        {
            get { return _subjectStr; }
            set { _subjectStr = value; }
        }
        private byte[] _contextStr;
        /// <summary>
        /// This field is handled like subjectStr: a required byte array, length-prefixed on the
        /// wire, and never decoded by this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"contextStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] contextStr
        {
            get { return _contextStr; }
            set { _contextStr = value; }
        }
        private byte[] _senderStr;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"senderStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] senderStr
        {
            get { return _senderStr; }
            set { _senderStr = value; }
        }
        private uint _createtime;
        /// <summary>
        /// This field is required and written as a plain varint. Its units are not fixed by this
        /// contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        private bool _bRead;
        /// <summary>
        /// This required bool is written even when false, as key 0x40 followed by a one-byte 0 or
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bRead
        {
            get { return _bRead; }
            set { _bRead = value; }
        }
        private readonly global::System.Collections.Generic.List<ClientSource> _accessory = new global::System.Collections.Generic.List<ClientSource>();
        /// <summary>
        /// Attached ClientSource entries go in this list, one length-delimited record per entry
        /// under field 9. Decoding appends to this readonly list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name=@"accessory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> accessory
        {
            get { return _accessory; }
        }
  
        private LString _subjectStr_l = null;
        /// <summary>
        /// The LString fields 10 to 12 are optional with a null default. They are left off the wire
        /// while null and stay null when absent, so a reader must handle a null alongside the
        /// required byte-array fields 4 to 6.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"subjectStr_l", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public LString subjectStr_l
        {
            get { return _subjectStr_l; }
            set { _subjectStr_l = value; }
        }
        private LString _contextStr_l = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"contextStr_l", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public LString contextStr_l
        {
            get { return _contextStr_l; }
            set { _contextStr_l = value; }
        }
        private LString _senderStr_l = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"senderStr_l", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public LString senderStr_l
        {
            get { return _senderStr_l; }
            set { _senderStr_l = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_MailList")]
    public partial class LOBBY2CLIENT_MailList : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_MailList() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_MAIL_LIST;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_MAIL_LIST)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private readonly global::System.Collections.Generic.List<ClientMailInfo> _mailList = new global::System.Collections.Generic.List<ClientMailInfo>();
        /// <summary>
        /// Each ClientMailInfo is written as a nested record under field 2 and keeps its order. A
        /// message with no mail writes only cmdId, and only if it changed.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"mailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientMailInfo> mailList
        {
            get { return _mailList; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_NewMail_Ntf")]
    public partial class LOBBY2CLIENT_NewMail_Ntf : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_NewMail_Ntf() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private ClientMailInfo _newMail;
        /// <summary>
        /// A single ClientMailInfo is embedded under key 0x12 with the same layout as one entry of
        /// LOBBY2CLIENT_MailList. It starts null until it is assigned or decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"newMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ClientMailInfo newMail
        {
            get { return _newMail; }
            set { _newMail = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
