/*
 * Carries the GuildTerritoryRiotDone notification as a protobuf-net message that names a character
 * by a required ulong charid and a required string name. It also carries two repeated lists: item
 * of GuildTerritoryEventUpdate at tag 4 and sources of ClientSource at tag 5. Both lists are
 * allocated up front and filled in place during decoding. The message has no ret field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf")]
    public class LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A ulong with TwosComplement format is written as a plain varint, so large charid values
        /// take up to ten bytes.
        /// </summary>
        private ulong _charid;
        /// <summary>
        /// With no initializer, name is null until it is set or decoded.
        /// </summary>
        private string _name;
        private readonly List<GuildTerritoryEventUpdate> _item = new List<GuildTerritoryEventUpdate>();
        private readonly List<ClientSource> _sources = new List<ClientSource>();
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF;
        public LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong charid
        {
            get { return _charid; }
            set { _charid = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Each GuildTerritoryEventUpdate is written as its own tag-4 entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GuildTerritoryEventUpdate> item
        {
            get { return _item; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
