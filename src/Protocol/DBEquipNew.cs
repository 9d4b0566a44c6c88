/*
 * Protobuf-net message for one equipment record: a template id, a 64-bit instance id and three
 * level counters. Tags 1 to 4 are required and always written. Tag 5, starLevel, is optional with
 * a default of 0, so protobuf-net leaves it out when it is zero, and a missing tag 5 reads back as
 * 0. DBEquipNewList carries a list of these records.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEquipNew")]
    [global::System.Serializable]
    public class DBEquipNew : global::ProtoBuf.IExtensible
    {
        private uint _templateId = default(uint);
        private ulong _instanceId = default(ulong);
        private uint _strengLevel = default(uint);
        private uint _refineLevel = default(uint);
        private uint _starLevel = default(uint);
        private IExtension extensionObject;
        
        public DBEquipNew()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }
        
        /// <summary>
        /// This is the only ulong field here; it is still encoded as a varint, so ids above the
        /// uint range survive the round trip.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strengLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint strengLevel
        {
            get { return _strengLevel; }
            set { _strengLevel = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"refineLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint refineLevel
        {
            get { return _refineLevel; }
            set { _refineLevel = value; }
        }
        
        /// <summary>
        /// Paired with IsRequired = false, this default makes a zero star level indistinguishable
        /// on the wire from an absent one.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"starLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint starLevel
        {
            get { return _starLevel; }
            set { _starLevel = value; }
        }
    }
}
