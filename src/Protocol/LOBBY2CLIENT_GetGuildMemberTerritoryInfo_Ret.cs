/*
 * Holds the GetGuildMemberTerritoryInfo reply: a required uint ret at tag 2 and an optional
 * GuildTerritoryInfo sub-message at tag 3. When the sender omits info, the property keeps its null
 * initializer, so ret is the only member a reader can count on finding.
 */
using System;
using ProtoBuf;

namespace Zenlavio.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret")]
    public class LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret : global::ProtoBuf.IExtensible
    {
        private uint _ret;
        private GuildTerritoryInfo _info = null;
        private global::ProtoBuf.IExtension extensionObject;
        private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET;
        public LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret() { }
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET)]
        public PacketDef cmdId
        {
            get { return _cmdId; }
            set { _cmdId = value; }
        }
        /// <summary>
        /// Because ret is marked required, protobuf-net writes it even when its value is zero. The
        /// optional members are skipped when they hold their defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ret
        {
            get { return _ret; }
            set { _ret = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public GuildTerritoryInfo info
        {
            // Returns the decoded sub-message by reference, or null if tag 3 was absent.
            get { return _info; }
            set { _info = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
