/*
 * Protobuf-net message wrapping a repeated list of ItemInfo entries under tag 1, each written as
 * an embedded message.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DbBagInfo")]
    [global::System.Serializable]
    public class DbBagInfo : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<ItemInfo> _prop = new global::System.Collections.Generic.List<ItemInfo>();
        
        public DbBagInfo()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"prop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ItemInfo> prop
        {
            // The list is readonly and get-only: protobuf-net adds decoded items to this existing
            // instance, and callers fill it with Add rather than replacing it.
            get { return _prop; }
        }
    }
}
