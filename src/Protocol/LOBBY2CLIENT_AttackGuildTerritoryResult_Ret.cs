/*
 * Defines the AttackGuildTerritoryResult reply as a protobuf-net contract with a required uint ret
 * at tag 2, a repeated ClientSource list at tag 3 and an optional uint passed_chapterid at tag 4,
 * and cmdId at tag 1 marks the packet type. protobuf-net writes these members by tag number.
 * Decoding fills the existing instance, so the sources list is added to and never replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_AttackGuildTerritoryResult_Ret")]
    public class LOBBY2CLIENT_AttackGuildTerritoryResult_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        /// <summary>
        /// The list is readonly and created up front because protobuf-net adds decoded elements to
        /// the list returned by the getter. An empty list writes no tag-3 entries.
        /// </summary>
        private readonly List<ClientSource> _sources = new List<ClientSource>();
        /// <summary>
        /// Zero matches the DefaultValue on passed_chapterid, so a zero value is left off the wire
        /// and a missing field decodes back to zero.
        /// </summary>
        private uint _passed_chapterid = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET;
        public LOBBY2CLIENT_AttackGuildTerritoryResult_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientSource> sources
        {
            get { return _sources; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"passed_chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint passed_chapterid
        {
            get { return _passed_chapterid; }
            set { _passed_chapterid = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
