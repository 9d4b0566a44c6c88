/*
 * Reply to a name change, serialized with protobuf-net. It carries a command id, a required result
 * code and an optional times count.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_ChangeNameRet")]
    public class LOBBY2CLIENT_ChangeNameRet : IExtensible
    {
        /// <summary>
        /// Starts at this packet's own id, and the DefaultValue matches it. protobuf-net therefore
        /// leaves tag 1 off the wire while the value is unchanged, and a reader that gets no tag 1
        /// still ends up with the same id from this initializer.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHANGENAME_RET;

        [DefaultValue(PacketDef.LOBBY2CLIENT_CHANGENAME_RET)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        private uint _ret;

        [ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        private uint _times;

        /// <summary>
        /// A times value of 0 equals the declared default, so it is not sent. The receiver's field
        /// then stays 0, which means an absent tag and an explicit zero look the same.
        /// </summary>
        [DefaultValue(0U)]
        [ProtoMember(3, IsRequired = false, Name = @"times", DataFormat = DataFormat.TwosComplement)]
        public uint times
        {
            get { return _times; }
            set { _times = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
