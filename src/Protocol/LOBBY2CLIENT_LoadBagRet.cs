/*
 * Reply to a bag load. It holds a defaulted command id, a required result code and bag count, and
 * the list of ItemInfo entries in the bag.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_LoadBagRet")]
    public class LOBBY2CLIENT_LoadBagRet : IExtensible
    {
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_LOAD_BAG_RET;

        [DefaultValue(PacketDef.LOBBY2CLIENT_LOAD_BAG_RET)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Required, so it is written even when 0. This keeps a zero result distinct from a missing
        /// field on the wire.
        /// </summary>
        uint _ret;

        [ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// A count sent separately from propBag. This class does not make it match propBag.Count.
        /// </summary>
        uint _curBagNum;

        [ProtoMember(3, IsRequired = true, Name = @"curBagNum", DataFormat = DataFormat.TwosComplement)]
        public uint curBagNum
        {
            get { return _curBagNum; }
            set { _curBagNum = value; }
        }
        /// <summary>
        /// Filled through the getter, one ItemInfo sub-message per tag-4 entry in stream order. An
        /// empty bag produces no tag 4 at all, and the list stays empty but never null.
        /// </summary>
        private readonly List<ItemInfo> _propBag = new List<ItemInfo>();

        [ProtoMember(4, Name = @"propBag", DataFormat = DataFormat.Default)]
        public List<ItemInfo> propBag
        {
            get { return _propBag; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
