/*
 * Protobuf-net message whose only field, tag 1, is a repeated list of DBEquipNew records written
 * as embedded messages. An empty list produces no bytes for that tag.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEquipNewList")]
    [global::System.Serializable]
    public class DBEquipNewList : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<DBEquipNew> _equipNewList = new global::System.Collections.Generic.List<DBEquipNew>();
        
        public DBEquipNewList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"equipNewList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DBEquipNew> equipNewList
        {
            // The readonly list is filled in place, by the deserializer and by callers through
            // Add.
            get { return _equipNewList; }
        }
    }
}
