/*
 * Protobuf-net message a client sends to list guilds, with an optional unsigned page number at tag
 * 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetGuildList_Req")]
	public class CLIENT2LOBBY_GetGuildList_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and omitted on write while it equals its
		/// DefaultValue.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		/// <summary>
		/// Optional with default zero: page 0 is not written, and a message without tag 2 reads
		/// back as page 0, so the two cannot be told apart.
		/// </summary>
		private uint _page = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint page
		{
			get { return _page; }
			set { _page = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
