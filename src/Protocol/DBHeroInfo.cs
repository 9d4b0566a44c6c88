/*
 * Protobuf-net message for one hero. It has required identity and progress values on tags 1 to 6;
 * repeated equipment, skill, new-equipment id and source lists; and optional fields on tags 9 and
 * 11 to 14. Required tags are always written. Optional ones default to 0 or null and are omitted
 * when they hold that default, so a payload lacking them decodes to those defaults. Each list is
 * created once, exposed get-only and filled in place by protobuf-net or by callers through Add.
 * DBHeroList is the container for these records.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"DBHeroInfo")]
    [global::System.Serializable]
    public class DBHeroInfo : global::ProtoBuf.IExtensible
    {
        private uint _templateId = default(uint);
        private ulong _instanceId = default(ulong);
        private uint _level = default(uint);
        private uint _exp = default(uint);
        private uint _evolutionLevel = default(uint);
        private uint _forceLevel = default(uint);
        /// <summary>
        /// Nested DBHeroEquip messages, serialized under tag 7.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DBHeroEquip> _equip = new global::System.Collections.Generic.List<DBHeroEquip>();
        private readonly global::System.Collections.Generic.List<uint> _skill = new global::System.Collections.Generic.List<uint>();
        /// <summary>
        /// Starts null, the declared default for this optional bytes field, so a hero with no name
        /// writes no tag 9.
        /// </summary>
        private byte[] _heroName = null;
        private readonly global::System.Collections.Generic.List<ulong> _equipNew = new global::System.Collections.Generic.List<ulong>();
        /// <summary>
        /// These four fields have no initializer but start at 0, matching their DefaultValue
        /// attributes. An unset value is therefore omitted on write and reads back as 0.
        /// </summary>
        private uint _fashionId;
        private uint _deificationlevel;
        private uint _wingslevel;
        private uint _wingsrate;
        /// <summary>
        /// Repeated ClientSource messages under tag 15.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
        private IExtension extensionObject;
        
        public DBHeroInfo()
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
        /// Stored as a ulong varint, so large ids survive the round trip; DBEquipNew declares its
        /// instanceId with the same type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong instanceId
        {
            get { return _instanceId; }
            set { _instanceId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"evolutionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint evolutionLevel
        {
            get { return _evolutionLevel; }
            set { _evolutionLevel = value; }
        }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"forceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint forceLevel
        {
            get { return _forceLevel; }
            set { _forceLevel = value; }
        }
        
        [global::ProtoBuf.ProtoMember(7, Name = @"equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DBHeroEquip> equip
        {
            get { return _equip; }
        }
        
        /// <summary>
        /// Skill ids as a repeated, unpacked uint list, so each entry is written with its own tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> skill
        {
            get { return _skill; }
        }
        
        /// <summary>
        /// Raw bytes rather than a string, so no text encoding is applied on read or write.
        /// DefaultValue(null) keeps a null name out of the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"heroName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] heroName
        {
            get { return _heroName; }
            set { _heroName = value; }
        }
        
        /// <summary>
        /// Tag 10 is a repeated ulong list placed between the two optional blocks; its element type
        /// matches DBEquipNew.instanceId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"equipNew", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> equipNew
        {
            get { return _equipNew; }
        }
        
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"fashionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint fashionId
        {
            get { return _fashionId; }
            set { _fashionId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"deificationlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint deificationlevel
        {
            get { return _deificationlevel; }
            set { _deificationlevel = value; }
        }
        
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"wingslevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wingslevel
        {
            get { return _wingslevel; }
            set { _wingslevel = value; }
        }
        
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"wingsrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wingsrate
        {
            get { return _wingsrate; }
            set { _wingsrate = value; }
        }
        
        /// <summary>
        /// Tag 15 is the highest tag in use. A new field needs an unused number so that data
        /// written with this layout stays readable.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources
        {
            get { return _sources; }
        }
    }
}
