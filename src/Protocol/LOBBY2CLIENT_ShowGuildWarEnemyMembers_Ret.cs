/*
 * Carries the ShowGuildWarEnemyMembers reply: a required uint ret at tag 2 and a repeated
 * ClientGuildMember field named item at tag 3. The list is readonly and getter-only, so
 * protobuf-net appends decoded members to the existing instance. Merging a second payload into the
 * same object therefore adds to the earlier members instead of replacing them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret")]
    public class LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        /// <summary>
        /// Allocated here because there is no setter for protobuf-net to hand a new list to.
        /// </summary>
        private readonly List<ClientGuildMember> _item = new List<ClientGuildMember>();
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET;
        public LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Required, so ret appears on the wire even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientGuildMember> item
        {
            get { return _item; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
