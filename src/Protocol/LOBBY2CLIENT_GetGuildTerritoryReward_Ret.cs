/*
 * Carries the GetGuildTerritoryReward reply through protobuf-net: a required uint ret at tag 2 and
 * a repeated ClientSource list named sources at tag 3. The list is getter-only and allocated with
 * the object. Decoding adds entries to it, so a reply without any sources yields an empty list,
 * not null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetGuildTerritoryReward_Ret")]
    public class LOBBY2CLIENT_GetGuildTerritoryReward_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private readonly List<ClientSource> _sources = new List<ClientSource>();
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET;
        public LOBBY2CLIENT_GetGuildTerritoryReward_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Because ret is required, it is written even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        /// <summary>
        /// Each ClientSource is written as a separate tag-3 entry in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientSource> sources
        {
            get { return _sources; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
