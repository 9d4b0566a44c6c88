/*
 * Carries the UpGuildSkill reply: a required uint ret at tag 2 plus optional uint skillid and
 * skilllevel at tags 3 and 4. Each optional value is omitted when zero and decodes to zero when
 * missing, so a receiver cannot tell a sent zero from an absent field.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_UpGuildSkill_Ret")]
    public class LOBBY2CLIENT_UpGuildSkill_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private uint _skillid = default(uint);
        private uint _skilllevel = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Because this initializer matches the DefaultValue on cmdId, an unchanged cmdId is left
        /// out of the output. A message without tag 1 still decodes to this packet's PacketDef
        /// value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_UPGUILDSKILL_RET;
        public LOBBY2CLIENT_UpGuildSkill_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_UPGUILDSKILL_RET)]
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
        /// Tagged 4, directly after skillid. A zero here means either a level of zero or a value
        /// that was not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"skilllevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint skilllevel
        {
            get { return _skilllevel; }
            set { _skilllevel = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
