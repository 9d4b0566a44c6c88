#pragma warning disable CS1591, CS0612, CS3021
namespace Zenlavio.Protocol
{


    /// <summary>
    /// Wire layout is `cmdId` at tag 1 and `templateId` at tag 2. The next four hero classes and
    /// `Sacrifice` have exactly this shape and differ only in contract name and default command id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroForce_Req")]
    public class CLIENT2LOBBY_HeroForce_Req : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor when reading, so
        /// the field initializers run first and the default command id is already in place before
        /// any wire fields are applied.
        /// </summary>
        public CLIENT2LOBBY_HeroForce_Req() { }

        /// <summary>
        /// Because this initializer equals the `DefaultValue` below, protobuf-net leaves tag 1 off
        /// the wire while `cmdId` is unchanged. When the tag is absent on read, `cmdId` keeps this
        /// initializer value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HERO_FORCE_REQ;
        /// <summary>
        /// `TwosComplement` on an enum writes its numeric value as a plain varint. Only a `cmdId`
        /// that differs from the default is actually serialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HERO_FORCE_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// A fresh instance holds 0 here. Since the member is required, that 0 is still written
        /// explicitly instead of being dropped as a default.
        /// </summary>
        private uint _templateId;
        /// <summary>
        /// `IsRequired = true` makes protobuf-net always emit tag 2. A `uint` in `TwosComplement`
        /// is a base-128 varint; for example, 300 becomes the two bytes 0xAC 0x02 after the tag
        /// byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        /// <summary>
        /// Holds any fields read from the wire that this contract does not declare, so they survive
        /// a read-then-write round trip. It stays null until the serializer asks for it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Passes the field by `ref` so the `Extensible` helper can allocate storage on first use
        /// when `createIfMissing` is true, and reuse it afterwards.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Same tags as `HeroForce`. When `cmdId` is at its default, the body for a given `templateId`
    /// is byte-for-byte identical to `HeroForce`'s, so the message kind cannot be recovered from
    /// the body alone.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroDeification_Req")]
    public class CLIENT2LOBBY_HeroDeification_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_HeroDeification_Req() { }

        /// <summary>
        /// The class chosen for reading decides `cmdId` when tag 1 is absent: reading the same
        /// bytes as this class yields this value, not `HeroForce`'s.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HERO_DEIFICATION_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HERO_DEIFICATION_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required, so a zero id is still sent. Any `uint` is accepted here, and no range is
        /// checked in this class.
        /// </summary>
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        /// <summary>
        /// Storage for unknown fields read from the wire, created only when needed.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Shares the two-field layout: optional `cmdId` at tag 1 and required `templateId` at tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroAwake_Req")]
    public class CLIENT2LOBBY_HeroAwake_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_HeroAwake_Req() { }

        /// <summary>
        /// Omitted from the wire while unchanged, and restored from this initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HERO_AWAKE_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HERO_AWAKE_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Tag 2 must stay stable. Renumbering it would make older readers see an unknown field and
        /// leave `templateId` at 0.
        /// </summary>
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        /// <summary>
        /// Receives unrecognised tags during deserialization so they are written back out
        /// unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Same two-field shape. Only the contract name and default `PacketDef` value distinguish it
    /// from the other hero requests.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroUpWings_Req")]
    public class CLIENT2LOBBY_HeroUpWings_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_HeroUpWings_Req() { }

        /// <summary>
        /// Matches the `DefaultValue` attribute below, so the command id is skipped on the wire
        /// unless changed.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HEROUPWINGS_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HEROUPWINGS_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required `templateId` at tag 2, written even when 0.
        /// </summary>
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Two-field request with the same layout as the hero classes above.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroSyn_Req")]
    public class CLIENT2LOBBY_HeroSyn_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_HeroSyn_Req() { }

        /// <summary>
        /// Initializer and `DefaultValue` agree, which is what lets protobuf-net treat this value
        /// as "not present".
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HERO_SYN_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HERO_SYN_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required, so it is emitted as a varint at tag 2 regardless of its value.
        /// </summary>
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Four fields: `cmdId` at tag 1, then the required `templateId`, `equipIndex` and `opType` at
    /// tags 2–4. All three required values are written even when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_EquipForce_Req")]
    public class CLIENT2LOBBY_EquipForce_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_EquipForce_Req() { }

        /// <summary>
        /// Left off the wire while at this default, and restored by the initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_EQUIP_FORCE_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_EQUIP_FORCE_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        /// <summary>
        /// Required index at tag 3. Nothing here limits its range, so any `uint` is serialized as
        /// given.
        /// </summary>
        private uint _equipIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"equipIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint equipIndex
        {
            get { return _equipIndex; }
            set { _equipIndex = value; }
        }

        /// <summary>
        /// Declared as a plain `uint` rather than an enum, so the serializer accepts every value,
        /// not just a fixed set.
        /// </summary>
        private uint _opType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"opType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint opType
        {
            get { return _opType; }
            set { _opType = value; }
        }

        /// <summary>
        /// Keeps tags this contract does not know about, so a round trip preserves them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Same two-field layout as the hero requests: optional `cmdId`, required `templateId`.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_Sacrifice_Req")]
    public class CLIENT2LOBBY_Sacrifice_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_Sacrifice_Req() { }

        /// <summary>
        /// Omitted while equal to the default, and supplied by the initializer when absent on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SACRIFICE_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SACRIFICE_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required at tag 2, so 0 is sent explicitly.
        /// </summary>
        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Three fields: `cmdId` at tag 1, then the required `templateId` at tag 2 and `skillIndex` at
    /// tag 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_HeroSkillUpgrade_Req")]
    public class CLIENT2LOBBY_HeroSkillUpgrade_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_HeroSkillUpgrade_Req() { }

        /// <summary>
        /// Skipped on the wire at this value. A reader of this class gets it back from the
        /// initializer.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_HEROSKILLUPGRADE_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_HEROSKILLUPGRADE_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private uint _templateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        /// <summary>
        /// Required, so `skillIndex` 0 is written rather than dropped. No bounds are checked here.
        /// </summary>
        private uint _skillIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint skillIndex
        {
            get { return _skillIndex; }
            set { _skillIndex = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Carries only `cmdId`. A fresh instance with no extension data serializes to an empty body,
    /// because its single field is at its default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_GetSkillInfo_Req")]
    public class CLIENT2LOBBY_GetSkillInfo_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_GetSkillInfo_Req() { }

        /// <summary>
        /// The only field. With it unchanged, the serialized message has no bytes at all.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_SKILLINFO_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_SKILLINFO_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Command-only request like `GetSkillInfo`: an unchanged instance serializes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_BuySkillPoint_Req")]
    public class CLIENT2LOBBY_BuySkillPoint_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_BuySkillPoint_Req() { }

        /// <summary>
        /// Matches `DefaultValue`, so it is not written unless changed.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_BUY_SKILLPOINT_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_BUY_SKILLPOINT_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// The tag order differs from the hero classes. The item template is at tag 2, the count at tag
    /// 3 and the hero template at tag 4, so swapping the two template ids would go unnoticed on the
    /// wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_UseExpItem_Req")]
    public class CLIENT2LOBBY_UseExpItem_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_UseExpItem_Req() { }

        /// <summary>
        /// Omitted while at this default, and restored by the initializer.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_USE_EXPITEM_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_USE_EXPITEM_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required item template id at tag 2.
        /// </summary>
        private uint _itemTemplateId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemTemplateId
        {
            get { return _itemTemplateId; }
            set { _itemTemplateId = value; }
        }

        /// <summary>
        /// Required, so a count of 0 is still sent. No upper bound is enforced here.
        /// </summary>
        private uint _itemNum;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }

        /// <summary>
        /// Required hero template id at tag 4, placed after the count.
        /// </summary>
        private uint _heroTemplateId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"heroTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint heroTemplateId
        {
            get { return _heroTemplateId; }
            set { _heroTemplateId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Holds `cmdId` plus a required `openBoxType` field whose values come from the nested
    /// `BoxType` enum.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_OpenBox_Req")]
    public class CLIENT2LOBBY_OpenBox_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_OpenBox_Req() { }

        /// <summary>
        /// Left off the wire while unchanged, and restored from the initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_OPEN_BOX_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_OPEN_BOX_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// A new instance holds 0, which is not one of the `BoxType` members listed below, so
        /// callers set this before sending.
        /// </summary>
        private CLIENT2LOBBY_OpenBox_Req.BoxType _openBoxType;
        /// <summary>
        /// Required, so the enum's numeric value is always written as a varint at tag 2. For
        /// example, `BOX_TYPE_DiamondOnce` goes out as 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"openBoxType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public CLIENT2LOBBY_OpenBox_Req.BoxType openBoxType
        {
            get { return _openBoxType; }
            set { _openBoxType = value; }
        }

        /// <summary>
        /// Values 1–6: three `Copper` members, then three `Diamond` members, each in the order
        /// `Free`, `Once`, `Ten`.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"BoxType")]
        public enum BoxType
        {

            /// <summary>
            /// `ProtoEnum` `Value` fixes the wire number, so renaming a member leaves the encoding
            /// unchanged, while changing a number changes what readers decode.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_CopperFree", Value = 1)]
            BOX_TYPE_CopperFree = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_CopperOnce", Value = 2)]
            BOX_TYPE_CopperOnce = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_CopperTen", Value = 3)]
            BOX_TYPE_CopperTen = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_DiamondFree", Value = 4)]
            BOX_TYPE_DiamondFree = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_DiamondOnce", Value = 5)]
            BOX_TYPE_DiamondOnce = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"BOX_TYPE_DiamondTen", Value = 6)]
            BOX_TYPE_DiamondTen = 6,

        }

        /// <summary>
        /// Collects unknown fields read from the wire for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Command-only request, so an unchanged instance has an empty serialized body.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_GetOpenBoxInfo_Req")]
    public class CLIENT2LOBBY_GetOpenBoxInfo_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_GetOpenBoxInfo_Req() { }

        /// <summary>
        /// The sole field, skipped while equal to its default.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETOPENBOXINFO_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETOPENBOXINFO_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Adds a required `shopType` at tag 2 after the usual `cmdId`.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_GetShopInfo_Req")]
    public class CLIENT2LOBBY_GetShopInfo_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_GetShopInfo_Req() { }

        /// <summary>
        /// Omitted when unchanged, and filled by the initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETSHOPINFO_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETSHOPINFO_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Plain `uint` with no range check here. Because it is required, 0 is written explicitly.
        /// </summary>
        private uint _shopType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Four fields: `cmdId`, the required `shopType` and `goodsIndx` at tags 2–3, and an optional
    /// `num` at tag 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_BuyGoods_Req")]
    public class CLIENT2LOBBY_BuyGoods_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_BuyGoods_Req() { }

        /// <summary>
        /// Left off the wire at this value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_BUYGOODS_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_BUYGOODS_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required shop type at tag 2, written even when zero.
        /// </summary>
        private uint _shopType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }

        /// <summary>
        /// Required item index at tag 3. The name is used as spelled on both the C# and wire sides.
        /// </summary>
        private uint _goodsIndx;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"goodsIndx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint goodsIndx
        {
            get { return _goodsIndx; }
            set { _goodsIndx = value; }
        }

        /// <summary>
        /// Optional with a default of 0. A `num` of 0 is not written and reads back as 0, while 3
        /// is written as a varint at tag 4.
        /// </summary>
        private uint _num;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint num
        {
            get { return _num; }
            set { _num = value; }
        }
        /// <summary>
        /// Stores unknown tags for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// `cmdId` plus a required `shopType` at tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_RefreshShop_Req")]
    public class CLIENT2LOBBY_RefreshShop_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_RefreshShop_Req() { }

        /// <summary>
        /// Omitted while unchanged, and restored by the initializer.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_REFRESHSHOP_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_REFRESHSHOP_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Always written, including 0.
        /// </summary>
        private uint _shopType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Identifies one item by a 64-bit `instanceId` at tag 2, alongside the usual `cmdId`.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_ReadMail_Req")]
    public class CLIENT2LOBBY_ReadMail_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_ReadMail_Req() { }

        /// <summary>
        /// Skipped on the wire at its default value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_READMAIL_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_READMAIL_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// A `ulong` varint takes up to 10 bytes, and small ids take fewer. Because the field is
        /// required, 0 is sent explicitly.
        /// </summary>
        private ulong _instanceId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Unlike `ReadMail`, tag 2 here is repeated, so one message can carry any number of ids,
    /// including none.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_DelMail_Req")]
    public class CLIENT2LOBBY_DelMail_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_DelMail_Req() { }

        /// <summary>
        /// Omitted while unchanged, and filled from the initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_DELMAIL_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_DELMAIL_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// The list is created once and exposed through a getter only, so callers add to it and
        /// protobuf-net fills it in place. Without `IsPacked`, each id is written as its own tag-2
        /// varint. An empty list writes nothing and reads back empty, and duplicates and order are
        /// kept. Reading into an instance that already holds ids appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ulong> _instanceId = new global::System.Collections.Generic.List<ulong>();
        [global::ProtoBuf.ProtoMember(2, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> instanceId
        {
            get { return _instanceId; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Command-only request, so a fresh instance serializes to an empty body.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_GetExpeditionBattlePlayer_Req")]
    public class CLIENT2LOBBY_GetExpeditionBattlePlayer_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_GetExpeditionBattlePlayer_Req() { }

        /// <summary>
        /// The only field, left off the wire at this default.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Five fields: `cmdId`, then the required `chapterId`, `bWin`, `bSweep` and `isSkip` at tags
    /// 2–5.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_ExpeditionResult")]
    public class CLIENT2LOBBY_ExpeditionResult : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_ExpeditionResult() { }

        /// <summary>
        /// Omitted while unchanged, and restored by the initializer when absent.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_EXPEDITION_RESULT;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_EXPEDITION_RESULT)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required chapter id at tag 2, sent even when 0.
        /// </summary>
        private uint _chapterId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint chapterId
        {
            get { return _chapterId; }
            set { _chapterId = value; }
        }

        /// <summary>
        /// A `bool` in `Default` format is a varint 0 or 1. Because the field is required, `false`
        /// is written rather than dropped.
        /// </summary>
        private bool _bWin;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bWin
        {
            get { return _bWin; }
            set { _bWin = value; }
        }

        /// <summary>
        /// Required flag at tag 4, encoded the same way as `bWin`.
        /// </summary>
        private bool _bSweep;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"bSweep", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bSweep
        {
            get { return _bSweep; }
            set { _bSweep = value; }
        }

        /// <summary>
        /// Declared as a `uint` rather than a `bool`, so any value, not only 0 or 1, is serialized
        /// at tag 5 as given.
        /// </summary>
        private uint _isSkip;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"isSkip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint isSkip
        {
            get { return _isSkip; }
            set { _isSkip = value; }
        }

        /// <summary>
        /// Holds unrecognised fields so they are re-emitted on write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Command-only request. With `cmdId` unchanged, the serialized body is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLIENT2LOBBY_ResetExpedition_Req")]
    public class CLIENT2LOBBY_ResetExpedition_Req : global::ProtoBuf.IExtensible
    {
        public CLIENT2LOBBY_ResetExpedition_Req() { }

        /// <summary>
        /// Sole field, skipped on the wire while equal to the default, and supplied by the
        /// initializer on read.
        /// </summary>
        private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_RESET_EXPEDITION_REQ;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_RESET_EXPEDITION_REQ)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021
