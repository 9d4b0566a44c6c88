/*
 * Defines the SelectGuildWarEnemy reply: a required uint ret at tag 2 and an optional uint guildid
 * at tag 3, both serialized by protobuf-net as varints. ret is always written, while guildid is
 * skipped when it is zero.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_SelectGuildWarEnemy_Ret")]
    public class LOBBY2CLIENT_SelectGuildWarEnemy_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private uint _guildid = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SELECTGUILDWARENEMY_RET;
        public LOBBY2CLIENT_SelectGuildWarEnemy_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_SELECTGUILDWARENEMY_RET)]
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
        /// Zero is both the default and the omitted value. A decoded guildid of zero therefore
        /// means either that no guild id was sent or that the sender set it to zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"guildid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint guildid
        {
            get { return _guildid; }
            set { _guildid = value; }
        }
        /// <summary>
        /// protobuf-net stores unrecognised tags in extensionObject, which is created lazily when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
