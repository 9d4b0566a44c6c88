/*
 * Represents the SuppressGuildMemberTerritory reply, encoded by protobuf-net. It has required uint
 * ret and chapterid at tags 2 and 3, an optional uint suppressTimes at tag 4 and a repeated
 * ClientSource list named sources at tag 5. Members are matched on the wire by tag number, so the
 * order of declarations in the class has no effect on decoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret")]
    public class LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private uint _chapterid;
        private readonly List<ClientSource> _sources = new List<ClientSource>();
        private uint _suppressTimes = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET;
        public LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET)]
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

        /// <summary>
        /// Required like ret, so chapterid is written even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"chapterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint chapterid
        {
            get { return _chapterid; }
            set { _chapterid = value; }
        }
        /// <summary>
        /// Declared before suppressTimes but tagged 5. protobuf-net orders fields by tag when
        /// writing, so sources entries follow suppressTimes in the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientSource> sources
        {
            get { return _sources; }
        }

        /// <summary>
        /// Omitted when zero, so a missing suppressTimes decodes to zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"suppressTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint suppressTimes
        {
            get { return _suppressTimes; }
            set { _suppressTimes = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
