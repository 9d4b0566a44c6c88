/*
 * Protobuf-net message a client sends for a hero ranking query, identifying a character by the
 * required 64-bit charId at tag 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetRankFiveHero_Req")]
	public class CLIENT2LOBBY_GetRankFiveHero_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; because DefaultValue matches, tag 1 is omitted
		/// until reassigned.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETRANKFIVEHERO_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETRANKFIVEHERO_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private ulong _charId;
		/// <summary>
		/// A ulong written as a plain varint, so large ids take up to ten bytes while values below
		/// 128 take one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
