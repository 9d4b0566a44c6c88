/*
 * Defines three protobuf-net message contracts. Each one tags itself with a PacketDef cmdId on
 * field 1 and carries its payload on later fields: a list of ClientActivity; a required uint ret
 * plus a list of ClientSource; or one required ClientSevenDayElement. protobuf-net uses the
 * ProtoMember tags and data formats to encode and decode instances. It builds each instance
 * through its public parameterless constructor, so the field initializers run before any tag is
 * read. Every class keeps an extension object through IExtensible, so fields with tags it does not
 * declare survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_UpdateActivityData_Ntf")]
    public partial class LOBBY2CLIENT_UpdateActivityData_Ntf : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENT_UpdateActivityData_Ntf() {}
    
        /// <summary>
        /// Unless changed, cmdId equals its DefaultValue, and protobuf-net leaves out optional
        /// members that hold their default, so tag 1 is normally not sent. A decoded instance still
        /// reads the right PacketDef because the initializer has already set it.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
    
        /// <summary>
        /// The list is getter-only and created once, so it is never null. protobuf-net fills it by
        /// adding decoded items, which means decoding into an instance that already holds items
        /// appends to them. An empty list puts nothing in the encoded bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ClientActivity> _acts = new global::System.Collections.Generic.List<ClientActivity>();
        [global::ProtoBuf.ProtoMember(2, Name=@"acts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientActivity> acts
        {
            get { return _acts; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Hands protobuf-net the per-instance store for fields whose tags this class does not
        /// declare; passing false for createIfMissing lets the library ask without allocating one.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENTGetSevenRewardRet")]
    public partial class LOBBY2CLIENTGetSevenRewardRet : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENTGetSevenRewardRet() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private uint _ret;
        /// <summary>
        /// Required, so ret is written even when it is 0, unlike the optional cmdId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        private readonly global::System.Collections.Generic.List<ClientSource> _sources = new global::System.Collections.Generic.List<ClientSource>();
        [global::ProtoBuf.ProtoMember(3, Name=@"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ClientSource> sources
        {
            get { return _sources; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENTSevenNtf")]
    public partial class LOBBY2CLIENTSevenNtf : global::ProtoBuf.IExtensible
    {
        public LOBBY2CLIENTSevenNtf() {}
        
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SEVEN_NTF;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SEVEN_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        private ClientSevenDayElement _seven;
        /// <summary>
        /// Required sub-message, encoded length-prefixed under tag 2 through DataFormat.Default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"seven", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ClientSevenDayElement seven
        {
            get { return _seven; }
            set { _seven = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
