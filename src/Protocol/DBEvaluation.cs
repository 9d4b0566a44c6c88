/*
 * Protobuf-net record of four required uint values: an instance id, an evaluation value, a
 * challenge count and a reset count. All four are written even at 0, so an unset counter cannot be
 * told apart from a zero one on the wire. DBEvaluationList carries a repeated list of these
 * records.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEvaluation")]
    [global::System.Serializable]
    public class DBEvaluation : global::ProtoBuf.IExtensible
    {
        private uint _instanceId = default(uint);
        
        private uint _evaluation = default(uint);
        
        private uint _challengeTimes = default(uint);
        
        private uint _resetTimes = default(uint);
        
        private IExtension extensionObject;
        
        public DBEvaluation()
        {
        }
        
        /// <summary>
        /// Keeps unrecognized fields for protobuf-net so that a read followed by a write does not
        /// drop them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        /// <summary>
        /// Tag 1 is a plain uint here, whereas DBEquipNew and DBHeroInfo declare their instanceId
        /// fields as ulong.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"evaluation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint evaluation
        {
            get { return _evaluation; }
            set { _evaluation = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"challengeTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint challengeTimes
        {
            get { return _challengeTimes; }
            set { _challengeTimes = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"resetTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint resetTimes
        {
            get { return _resetTimes; }
            set { _resetTimes = value; }
        }
    }
}
