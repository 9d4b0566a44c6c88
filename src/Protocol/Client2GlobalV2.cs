/*
 * Defines two protobuf-net contracts. GoodsExchange pairs an index with the ClientSource lists it
 * gets and costs. LOBBY2CLIENTGlobalNtf bundles those entries with openServerTime, an optional
 * HalfBuy, required content text, an optional chatAddr and a list of ClientChargeShopConf. In
 * both, the ProtoMember tag, not the order of declaration, fixes where each value sits in the
 * encoded bytes. GoodsExchange has no cmdId and is carried here as the element type of goodList.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GoodsExchange")]
    public partial class GoodsExchange : global::ProtoBuf.IExtensible {
        private readonly global::System.Collections.Generic.List<ClientSource> _get = new global::System.Collections.Generic.List<ClientSource>();

        /// <summary>
        /// This list is on tag 2 even though it is declared first; index, on tag 1, is declared
        /// after both lists. Each ClientSource is a length-prefixed sub-message, and the list
        /// repeats the tag once per item.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"get", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> get {
            get { return _get; }
        }

        private readonly global::System.Collections.Generic.List<ClientSource> _cost = new global::System.Collections.Generic.List<ClientSource>();

        [global::ProtoBuf.ProtoMember(3, Name = @"cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> cost {
            get { return _cost; }
        }

        private uint _index;

        /// <summary>
        /// Required, so an index of 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index {
            get { return _index; }
            set { _index = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENTGlobalNtf")]
    public partial class LOBBY2CLIENTGlobalNtf : global::ProtoBuf.IExtensible {
        public LOBBY2CLIENTGlobalNtf() {}

        private readonly global::System.Collections.Generic.List<GoodsExchange> _goodList = new global::System.Collections.Generic.List<GoodsExchange>();

        /// <summary>
        /// Tag 4, placed ahead of cmdId in the source. protobuf-net encodes by tag number, so
        /// reordering declarations changes nothing in the bytes, but renumbering does.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"goodList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GoodsExchange> goodList {
            get { return _goodList; }
        }

        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GLOBAL_NTF;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GLOBAL_NTF)]
        public PacketDef cmdId {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private uint _openServerTime;

        /// <summary>
        /// Required uint, sent as a varint on every encode, including when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"openServerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint openServerTime {
            get { return _openServerTime; }
            set { _openServerTime = value; }
        }

        /// <summary>
        /// Optional sub-message that starts null. A null value is not written, so a decoded
        /// instance stays null when the sender had no HalfBuy.
        /// </summary>
        private HalfBuy _halfbuy = null;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"halfbuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue((string)null)]
        public HalfBuy halfbuy {
            get { return _halfbuy; }
            set { _halfbuy = value; }
        }

        private string _content;

        /// <summary>
        /// Required string with no initializer, so it is null until it is set or decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Starts as the empty string, which is also its DefaultValue. An empty chatAddr is
        /// therefore left out when encoding, and a decoded instance comes back empty rather than
        /// null.
        /// </summary>
        private string _chatAddr = "";

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"chatAddr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string chatAddr {
            get { return _chatAddr; }
            set { _chatAddr = value; }
        }


        private readonly global::System.Collections.Generic.List<ClientChargeShopConf> _shop = new global::System.Collections.Generic.List<ClientChargeShopConf>();

        [global::ProtoBuf.ProtoMember(7, Name = @"shop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientChargeShopConf> shop {
            get { return _shop; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
