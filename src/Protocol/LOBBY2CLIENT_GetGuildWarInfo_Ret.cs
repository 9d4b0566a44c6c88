/*
 * Models the GetGuildWarInfo reply as a protobuf-net contract. Its required members are a bool
 * opening at tag 2 and a uint seconds at tag 3. These are followed by an optional ClientGuildInfo
 * enemyGuild, a repeated ClientGuildWarMsg list named msg and an optional uint total_exp. The
 * message has no ret field. When the sender omits the later members, enemyGuild stays null, msg
 * stays empty and total_exp decodes to zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetGuildWarInfo_Ret")]
    public class LOBBY2CLIENT_GetGuildWarInfo_Ret : global::ProtoBuf.IExtensible
    {
        private bool _opening;
        private uint _seconds;
        private ClientGuildInfo _enemyGuild = null;
        private readonly List<ClientGuildWarMsg> _msg = new List<ClientGuildWarMsg>();
        private uint _total_exp = default(uint);
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDWARINFO_RET;
        public LOBBY2CLIENT_GetGuildWarInfo_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDWARINFO_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Encoded as a varint of 0 or 1. Because the field is required, it is written even when
        /// false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"opening", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool opening
        {
            get { return _opening; }
            set { _opening = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint seconds
        {
            get { return _seconds; }
            set { _seconds = value; }
        }
        /// <summary>
        /// A null enemyGuild writes nothing for tag 4 and reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"enemyGuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ClientGuildInfo enemyGuild
        {
            get { return _enemyGuild; }
            set { _enemyGuild = value; }
        }
        /// <summary>
        /// The list is getter-only, so decoded messages are appended to the existing list in wire
        /// order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientGuildWarMsg> msg
        {
            get { return _msg; }
        }

        /// <summary>
        /// Tag 6 has a default of zero, so a total_exp of zero is omitted from the output and
        /// cannot be told apart from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"total_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint total_exp
        {
            get { return _total_exp; }
            set { _total_exp = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
