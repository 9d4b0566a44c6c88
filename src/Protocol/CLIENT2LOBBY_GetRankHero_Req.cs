/*
 * Protobuf-net message a client sends for a hero ranking entry, naming a 64-bit charId at tag 2
 * and a 32-bit templateId at tag 3, both required.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetRankHero_Req")]
	public class CLIENT2LOBBY_GetRankHero_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and equal to its DefaultValue, so protobuf-net
		/// skips it on write while unchanged.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETRANKHERO_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETRANKHERO_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private ulong _charId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}
		
		private uint _templateId;
		/// <summary>
		/// Required like charId, so both are written even when zero; templateId is narrower at 32
		/// bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint templateId
		{
			get { return _templateId; }
			set { _templateId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
