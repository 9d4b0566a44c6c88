/*
 * Defines the GetGuildWarEnemyList reply, mapped by protobuf-net to a required uint ret at tag 2
 * and a repeated ClientGuildInfo field named item at tag 3. The getter-only item list is filled in
 * place during decoding, in the order the elements arrive. A reply with no enemies still yields a
 * usable empty list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetGuildWarEnemyList_Ret")]
    public class LOBBY2CLIENT_GetGuildWarEnemyList_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        /// <summary>
        /// Created eagerly because protobuf-net has no setter to assign a new list through.
        /// </summary>
        private readonly List<ClientGuildInfo> _item = new List<ClientGuildInfo>();
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET;
        public LOBBY2CLIENT_GetGuildWarEnemyList_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Required, so ret is written even when its value is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientGuildInfo> item
        {
            get { return _item; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
