/*
 * Describes the AttackGuildWarEnemy reply as a protobuf-net message with a required uint ret at
 * tag 2, followed by two optional ClientBattlePlayer sub-messages, battle_player at tag 3 and
 * enemy_player at tag 4. Both player fields start null. Either one stays null after decoding if
 * the sender left it out, so code that reads them has to handle null.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_AttackGuildWarEnemy_Ret")]
    public class LOBBY2CLIENT_AttackGuildWarEnemy_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private ClientBattlePlayer _battle_player = null;
        private ClientBattlePlayer _enemy_player = null;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The initializer equals the DefaultValue on cmdId, so an unchanged cmdId is not written.
        /// A message with no tag 1 still decodes to this packet's own PacketDef value.
        /// </summary>
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET;
        public LOBBY2CLIENT_AttackGuildWarEnemy_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET)]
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

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"battle_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ClientBattlePlayer battle_player
        {
            get { return _battle_player; }
            set { _battle_player = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"enemy_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public ClientBattlePlayer enemy_player
        {
            get { return _enemy_player; }
            set { _enemy_player = value; }
        }
        /// <summary>
        /// protobuf-net keeps tags it does not recognise in extensionObject, which is created here
        /// on demand when createIfMissing is true. Those tags are then written again if the object
        /// is re-serialized.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
