/*
 * Reply to a photo change, carrying a command id, a required result code and two optional
 * counters, newPhoto and times, under tags 1 to 4. Only ret is always written.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_ChangePhotoRet")]
    public class LOBBY2CLIENT_ChangePhotoRet : IExtensible
    {
        /// <summary>
        /// The id begins at this packet's value, which is also its DefaultValue. It is only put on
        /// the wire if someone sets it to a different PacketDef.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHANGEPHOTO_RET;

        [DefaultValue(PacketDef.LOBBY2CLIENT_CHANGEPHOTO_RET)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        uint _ret;

        [ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        uint _newPhoto;

        /// <summary>
        /// newPhoto and times both default to 0, so a zero in either is skipped when writing. On
        /// reading, a missing tag leaves 0, so the receiver cannot tell an absent field from a sent
        /// zero.
        /// </summary>
        [DefaultValue(0U)]
        [ProtoMember(3, IsRequired = false, Name = @"newPhoto", DataFormat = DataFormat.TwosComplement)]
        public uint newPhoto
        {
            get { return _newPhoto; }
            set { _newPhoto = value; }
        }

        private uint _times;

        [DefaultValue(0U)]
        [ProtoMember(4, IsRequired = false, Name = @"times", DataFormat = DataFormat.TwosComplement)]
        public uint times
        {
            get { return _times; }
            set { _times = value; }
        }

        /// <summary>
        /// Keeps fields with undeclared tags (anything outside 1 to 4) so they survive a
        /// read-then-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
