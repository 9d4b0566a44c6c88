/*
 * Protobuf-net container whose single field, tag 1, is a repeated list of DBHeroInfo messages.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBHeroList")]
    [global::System.Serializable]
    public class DBHeroList : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<DBHeroInfo> _heroList = new global::System.Collections.Generic.List<DBHeroInfo>();
        
        public DBHeroList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"heroList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DBHeroInfo> heroList
        {
            // Readonly, get-only list: the deserializer adds decoded heroes to it, and an empty
            // list produces no output for tag 1.
            get { return _heroList; }
        }
    }
}
