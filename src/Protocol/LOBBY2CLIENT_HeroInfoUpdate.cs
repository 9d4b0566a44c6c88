/*
 * Notification carrying updated ClientHeroInfo records as a repeated sub-message under tag 2, next
 * to the usual defaulted command id.
 */
namespace Zenlavio.Protocol
{
    #region Header

    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    #endregion

    [global::System.Serializable, ProtoContract(Name = @"LOBBY2CLIENT_HeroInfoUpdate")]
    public class LOBBY2CLIENT_HeroInfoUpdate : IExtensible
    {
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_HEROINFO_UPDATE;

        [DefaultValue(PacketDef.LOBBY2CLIENT_HEROINFO_UPDATE)]
        [ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = DataFormat.TwosComplement)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }

        /// <summary>
        /// Each hero is written as its own length-prefixed block. Because the list is readonly and
        /// has no setter, decoded entries are added to the existing instance instead of replacing
        /// it.
        /// </summary>
        private readonly List<ClientHeroInfo> _heroInfo = new List<ClientHeroInfo>();

        [ProtoMember(2, Name = @"heroInfo", DataFormat = DataFormat.Default)]
        public List<ClientHeroInfo> heroInfo
        {
            get { return _heroInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
