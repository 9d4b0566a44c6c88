/*
 * Declares two small protobuf-net replies: LOBBY2CLIENT_BuyRebate_Ret carries only a required ret,
 * and LOBBY2CLIENTHeartNtf carries a required beatTime. Both put a PacketDef cmdId on tag 1 and
 * their value on tag 2, and both keep an IExtensible store for fields with unknown tags.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_BuyRebate_Ret")]
    public partial class LOBBY2CLIENT_BuyRebate_Ret : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENT_BuyRebate_Ret() {
        }

        /// <summary>
        /// Left at its initializer, cmdId matches DefaultValue and is omitted when encoded; the
        /// receiver restores it from the same initializer.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYREBATE_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_BUYREBATE_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        /// <summary>
        /// ret is required, so protobuf-net writes it even when it holds 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTHeartNtf")]
    public partial class LOBBY2CLIENTHeartNtf : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTHeartNtf() {
        }

        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HEART_NTF;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_HEART_NTF)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _beatTime;

        /// <summary>
        /// beatTime is a required uint written as a varint; the class does not interpret or convert
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"beatTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint beatTime {
            get { return _beatTime; }
            set { _beatTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Returns the lazily created extension store; passing false avoids allocating one when
        /// none exists.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
