/*
 * Protobuf-net message with two repeated fields: commitquests, a list of uint ids on tag 1, and
 * notfinquests, a list of NotFinQuest records on tag 2. Both lists are created once and filled in
 * place. Either may be empty, in which case nothing is written for its tag.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DbQuest")]
    [global::System.Serializable]
    public class DbQuest : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<uint> _commitquests = new global::System.Collections.Generic.List<uint>();
        private readonly global::System.Collections.Generic.List<NotFinQuest> _notfinquests = new global::System.Collections.Generic.List<NotFinQuest>();
        
        public DbQuest()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"commitquests", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> commitquests
        {
            get { return _commitquests; }
        }
        
        /// <summary>
        /// Each NotFinQuest is encoded as an embedded message carrying its own progress values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"notfinquests", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NotFinQuest> notfinquests
        {
            get { return _notfinquests; }
        }
    }
}
