/*
 * Protobuf-net message pairing a template id with a total count on required tags 1 and 2, both
 * written as varints even when 0. Its member names, tags and formats match ItemInfo, so the two
 * encode the same bytes.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBGodEquip")]
    [global::System.Serializable]
    public class DBGodEquip : global::ProtoBuf.IExtensible
    {
        private uint _templateid = default(uint);
        private uint _totalnum = default(uint);
        private IExtension extensionObject;
        
        public DBGodEquip()
        {
        }
        
        /// <summary>
        /// Returns the lazily created holder for unknown protobuf fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"templateid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint templateid
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"totalnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint totalnum
        {
            get { return _totalnum; }
            set { _totalnum = value; }
        }
    }
}
