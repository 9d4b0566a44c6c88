/*
 * Wraps the GetGuildMembersTerritoryList reply: a required uint ret plus a repeated
 * GuildMemberTerritoryInfo field named item at tag 3. The list is created with the object and has
 * no setter. Decoding therefore appends each received element in wire order, and a reply with no
 * elements leaves the list empty rather than null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret")]
    public class LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private readonly List<GuildMemberTerritoryInfo> _item = new List<GuildMemberTerritoryInfo>();
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET;
        public LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET)]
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
        /// With no setter, callers fill the list through the getter before serializing. Each
        /// element is written as its own tag-3 entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GuildMemberTerritoryInfo> item
        {
            get { return _item; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
