/*
 * Holds the PatrolGuildTerritory reply: a required uint ret at tag 2 and an optional
 * GuildTerritoryChapter sub-message named item at tag 3. A null item writes nothing for tag 3. A
 * reply decoded without that tag leaves item null, so code that reads the chapter has to handle
 * that case.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_PatrolGuildTerritory_Ret")]
    public class LOBBY2CLIENT_PatrolGuildTerritory_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        /// <summary>
        /// Despite the name item, this is a single nested message, not a list, and it has a setter.
        /// </summary>
        private GuildTerritoryChapter _item = null;
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET;
        public LOBBY2CLIENT_PatrolGuildTerritory_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Required, so ret is written even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public GuildTerritoryChapter item
        {
            get { return _item; }
            set { _item = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
