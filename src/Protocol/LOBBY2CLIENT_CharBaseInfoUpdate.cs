/*
 * Notification holding a list of ClientBaseAttr entries under tag 2. It also carries the usual
 * command id, which is omitted from the wire while it keeps its default.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_CharBaseInfoUpdate")]
    public class LOBBY2CLIENT_CharBaseInfoUpdate : IExtensible
    {
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE;

        [DefaultValue(PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// The list is readonly and created up front, so it is never null. Having no setter, it is
        /// filled by protobuf-net through the getter, which adds each decoded element in order. An
        /// empty list writes no bytes at all.
        /// </summary>
        private readonly List<ClientBaseAttr> _attrList = new List<ClientBaseAttr>();

        [ProtoMember(2, Name = @"attrList", DataFormat = DataFormat.Default)]
        public List<ClientBaseAttr> attrList
        {
            get { return _attrList; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
