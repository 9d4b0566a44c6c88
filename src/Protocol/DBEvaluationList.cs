/*
 * Protobuf-net message pairing a repeated list of DBEvaluation records on tag 1 with two optional
 * uint counters, share_count and share_buy, on tags 2 and 3. The counters default to 0 and are
 * omitted from output when 0, so a payload without them reads back as 0 instead of failing. The
 * list is created once and filled in place.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEvaluationList")]
    [global::System.Serializable]
    public class DBEvaluationList : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<DBEvaluation> _evaluation = new global::System.Collections.Generic.List<DBEvaluation>();
        
        private uint _share_count = default(uint);
        
        private uint _share_buy = default(uint);
        
        private IExtension extensionObject;
        
        public DBEvaluationList()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, Name = @"evaluation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DBEvaluation> evaluation
        {
            get { return _evaluation; }
        }
        
        /// <summary>
        /// DefaultValue must equal the field's starting value of 0. If they differed, protobuf-net
        /// would skip writing a value that does not read back the same.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"share_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint share_count
        {
            get { return _share_count; }
            set { _share_count = value; }
        }
        
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"share_buy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint share_buy
        {
            get { return _share_buy; }
            set { _share_buy = value; }
        }
    }
}
