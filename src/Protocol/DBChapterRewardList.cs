/*
 * Protobuf-net message holding a repeated list of uint values under tag 1. Without IsPacked each
 * value is written as a varint with its own tag, and an empty list writes nothing.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBChapterRewardList")]
    [global::System.Serializable]
    public class DBChapterRewardList : global::ProtoBuf.IExtensible
    {
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<uint> _chapterReward = new global::System.Collections.Generic.List<uint>();
        
        public DBChapterRewardList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"chapterReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> chapterReward
        {
            // Get-only list created once; deserialization appends into it.
            get { return _chapterReward; }
        }
    }
}
