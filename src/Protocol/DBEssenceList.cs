/*
 * Protobuf-net message holding the repeated DBEssenceItem entries under tag 1, each encoded as an
 * embedded message.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEssenceList")]
    [global::System.Serializable]
    public class DBEssenceList : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<DBEssenceItem> _essenceItem = new global::System.Collections.Generic.List<DBEssenceItem>();
        
        public DBEssenceList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"essenceItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DBEssenceItem> essenceItem
        {
            // Get-only and readonly: protobuf-net appends decoded items to this list, so merging a
            // second payload into the same instance adds to the existing entries.
            get { return _essenceItem; }
        }
    }
}
