/*
 * Holds the UnlockGuildSkill reply: a required uint ret at tag 2 and an optional uint skillid at
 * tag 3, both varint-encoded by protobuf-net. ret is written even when zero.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_UnlockGuildSkill_Ret")]
    public class LOBBY2CLIENT_UnlockGuildSkill_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        /// <summary>
        /// There is no initializer here, but the implicit zero still matches the DefaultValue on
        /// skillid. A zero skillid is therefore omitted on write and reads back as zero when
        /// absent.
        /// </summary>
        private uint _skillid;
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_UNLOCKGUILDSKILL_RET;
        public LOBBY2CLIENT_UnlockGuildSkill_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_UNLOCKGUILDSKILL_RET)]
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

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint skillid
        {
            get { return _skillid; }
            set { _skillid = value; }
        }
        /// <summary>
        /// Unknown tags read during decoding are kept in extensionObject, which this method creates
        /// only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
