/*
 * Protobuf-net message for one equipment entry on a hero. It has a required template id and star
 * on tags 1 and 2, plus two repeated uint lists, attrVal and scheduleVal, on tags 3 and 4.
 * DBHeroInfo holds a list of these under its equip field. The lists are not packed, so each
 * element carries its own tag, and an empty list writes nothing.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBHeroEquip")]
    [global::System.Serializable]
    public class DBHeroEquip : global::ProtoBuf.IExtensible
    {
        private uint _templateId = default(uint);
        private uint _star = default(uint);
        private IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<uint> _attrVal = new global::System.Collections.Generic.List<uint>();
        private readonly global::System.Collections.Generic.List<uint> _scheduleVal = new global::System.Collections.Generic.List<uint>();
        
        public DBHeroEquip()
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
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint star
        {
            get { return _star; }
            set { _star = value; }
        }
        
        /// <summary>
        /// Nothing here ties the length or order of attrVal to scheduleVal; any pairing between
        /// their elements is left to the code that fills them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"attrVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> attrVal
        {
            get { return _attrVal; }
        }
        
        [global::ProtoBuf.ProtoMember(4, Name = @"scheduleVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> scheduleVal
        {
            get { return _scheduleVal; }
        }
    }
}
