/*
 * Protobuf-net message for one entry of DbQuest.notfinquests. It has a quest id with complete and
 * targetValue counters on required tags 1 to 3, plus optional show and got values on tags 4 and 5.
 * The required values are written even at 0. show and got default to 0 and are omitted when 0, so
 * a payload without them reads back as 0. Nothing here compares complete with targetValue; any
 * rule between them belongs to the code that reads the record.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"NotFinQuest")]
    [global::System.Serializable]
    public class NotFinQuest : global::ProtoBuf.IExtensible
    {
        private uint _questid = default(uint);
        private uint _complete = default(uint);
        private uint _targetValue = default(uint);
        private uint _show = default(uint);
        private uint _got = default(uint);
        private IExtension extensionObject;
        
        public NotFinQuest()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"questid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint questid
        {
            get { return _questid; }
            set { _questid = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"complete", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint complete
        {
            get { return _complete; }
            set { _complete = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"targetValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetValue
        {
            get { return _targetValue; }
            set { _targetValue = value; }
        }
        
        /// <summary>
        /// Both attributes share one list here, with the same effect as the separate DefaultValue
        /// line on got: a zero value is left out of the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"show", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint show
        {
            get { return _show; }
            set { _show = value; }
        }
        
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"got", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint got
        {
            get { return _got; }
            set { _got = value; }
        }
    }
}
