/*
 * Protobuf-net message a client sends to apply to a guild, naming the guild by the required
 * unsigned guildid at tag 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_ApplyGuild_Req")]
	public class CLIENT2LOBBY_ApplyGuild_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Holds the matching command value by default; since DefaultValue is the same,
		/// protobuf-net skips it when unchanged.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_APPLYGUILD_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_APPLYGUILD_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _guildid;
		/// <summary>
		/// Required, so a zero guildid is still encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"guildid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint guildid
		{
			get { return _guildid; }
			set { _guildid = value; }
		}
		/// <summary>
		/// Lazily holds fields from the wire that this class does not declare.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
