/*
 * Protobuf-net message pairing a template id with a total count on required tags 1 and 2, written
 * as varints even when 0. DbBagInfo holds a list of these, and DBGodEquip uses the same tag
 * layout.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"ItemInfo")]
    [global::System.Serializable]
    public class ItemInfo : global::ProtoBuf.IExtensible
    {
        private uint _templateid = default(uint);
        private uint _totalnum = default(uint);
        private IExtension extensionObject;
        
        public ItemInfo()
        {
        }
        
        /// <summary>
        /// Allocates the protobuf-net extension holder only when asked, so a message without
        /// unknown fields keeps it null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"templateid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateid
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"totalnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint totalnum
        {
            get { return _totalnum; }
            set { _totalnum = value; }
        }
    }
}
