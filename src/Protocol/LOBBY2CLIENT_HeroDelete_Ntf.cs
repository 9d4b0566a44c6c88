/*
 * Notification listing hero ids to remove. It carries a command id, dropped from the wire while it
 * keeps its default, and a repeated uint list of ids under tag 2.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_HeroDelete_Ntf")]
    public class LOBBY2CLIENT_HeroDelete_Ntf : IExtensible
    {
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HERODELETE_NTF;

        [DefaultValue(PacketDef.LOBBY2CLIENT_HERODELETE_NTF)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Ids are appended through the getter during deserialization. The list is unpacked, so
        /// three ids cost three one-byte keys plus their varints, and an empty list sends nothing.
        /// </summary>
        private readonly List<uint> _id = new List<uint>();

        [ProtoMember(2, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public List<uint> id
        {
            get { return _id; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
