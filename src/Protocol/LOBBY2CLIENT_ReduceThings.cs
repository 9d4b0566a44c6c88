/*
 * Notification of things taken away, grouped into three repeated lists under tags 2 to 4: items,
 * heroes and equipment. It has the same layout as LOBBY2CLIENT_SendThings, and only the default
 * command id differs.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_ReduceThings")]
    public class LOBBY2CLIENT_ReduceThings : IExtensible
    {
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF;

        [DefaultValue(PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Each list is readonly and exposed by getter only, so protobuf-net appends into it. Any
        /// of the three may arrive empty, which simply means no entries under that tag.
        /// </summary>
        private readonly List<ItemInfo> _items = new List<ItemInfo>();

        [ProtoMember(2, Name = @"items", DataFormat = DataFormat.Default)]
        public List<ItemInfo> items
        {
            get { return _items; }
        }
        private readonly List<ClientHeroInfo> _heros = new List<ClientHeroInfo>();

        [ProtoMember(3, Name = @"heros", DataFormat = DataFormat.Default)]
        public List<ClientHeroInfo> heros
        {
            get { return _heros; }
        }
        /// <summary>
        /// Tag 4 holds HeroEquipNew sub-messages, the same type listed in the character snapshot
        /// under tag 31.
        /// </summary>
        private readonly List<HeroEquipNew> _equipNew = new List<HeroEquipNew>();

        [ProtoMember(4, Name = @"equipNew", DataFormat = DataFormat.Default)]
        public List<HeroEquipNew> equipNew
        {
            get { return _equipNew; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
