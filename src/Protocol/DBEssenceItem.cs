/*
 * Protobuf-net message with three required uint fields on tags 1 to 3: a template id, an item
 * value and a map id. Because all three are required, each is written even when 0. The tag numbers
 * must stay fixed for data written with this layout to read back. DBEssenceList groups these
 * items.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBEssenceItem")]
    [global::System.Serializable]
    public class DBEssenceItem : global::ProtoBuf.IExtensible
    {
        private uint _templateId = default(uint);
        private uint _itemValue = default(uint);
        private uint _mapId = default(uint);
        private IExtension extensionObject;
        
        public DBEssenceItem()
        {
        }
        
        /// <summary>
        /// Unknown-tag store for protobuf-net, created only on first request.
        /// </summary>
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
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemValue
        {
            get { return _itemValue; }
            set { _itemValue = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
    }
}
