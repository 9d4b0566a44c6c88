/*
 * Protobuf-net message a client sends to request chat records, carrying only the command
 * identifier at tag 1.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetChatRecord_Req")]
	public class CLIENT2LOBBY_GetChatRecord_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Equal to its DefaultValue while untouched, so it is skipped on write and an empty
		/// payload decodes back to this value.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETCHATRECORD_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETCHATRECORD_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
