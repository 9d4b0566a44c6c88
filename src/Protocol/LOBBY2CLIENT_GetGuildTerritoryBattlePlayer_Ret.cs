/*
 * Represents the GetGuildTerritoryBattlePlayer reply in protobuf-net form: a required uint ret, an
 * optional uint chapter_id and an optional ClientBattlePlayer sub-message. Each optional field has
 * a DefaultValue that matches its initializer, zero and null respectively. Values equal to those
 * defaults are left out when writing, and the initializers restore them when reading.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret")]
    public class LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private uint _chapter_id = default(uint);
        private ClientBattlePlayer _battle_player = null;
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET;
        public LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// On the wire a chapter_id of zero looks the same as an absent field, because both decode
        /// to zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"chapter_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint chapter_id
        {
            get { return _chapter_id; }
            set { _chapter_id = value; }
        }
        /// <summary>
        /// Tag 4 holds a nested message, and a null battle_player writes nothing for that tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ClientBattlePlayer battle_player
        {
            get { return _battle_player; }
            set { _battle_player = value; }
        }
        /// <summary>
        /// Unknown fields are kept in extensionObject, which is created only when createIfMissing
        /// is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
