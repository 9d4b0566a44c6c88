/*
 * Holds two protobuf-net reply contracts. LOBBY2CLIENTSevenHalfBuyRet reports a required ret and
 * index plus a list of ClientSource entries. LOBBY2CLIENT_BuyMapTimesRet reports a required ret
 * and an optional count. Each begins with a PacketDef cmdId on tag 1, preset to its own packet
 * value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTSevenHalfBuyRet")]
    public partial class LOBBY2CLIENTSevenHalfBuyRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTSevenHalfBuyRet() {
        }

        /// <summary>
        /// Kept equal to its DefaultValue unless reassigned, so tag 1 is usually absent from the
        /// encoded bytes.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }
        private uint _index;

        /// <summary>
        /// Both ret and index are required, so each is written as a varint even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Never null. protobuf-net decodes each ClientSource on tag 4 and adds it here, so
        /// decoding into a reused instance appends to what is already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();

        [global::ProtoBuf.ProtoMember(4, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources {
            get { return _sources; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_BuyMapTimesRet")]
    public partial class LOBBY2CLIENT_BuyMapTimesRet : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENT_BuyMapTimesRet() {
        }

        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_BUYMAPTIMES_RET;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_BUYMAPTIMES_RET)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret {
            get { return _ret; }
            set { _ret = value; }
        }
        /// <summary>
        /// Optional, with initializer and DefaultValue both 0. A count of 0 is not written, and a
        /// message without tag 3 decodes to 0, so the receiver cannot tell 0 from absent.
        /// </summary>
        private uint _count = (uint)0;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((uint)0)]
        public uint count {
            get { return _count; }
            set { _count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // Unknown tags read into this message land in extensionObject and are written back out
            // on the next encode.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
