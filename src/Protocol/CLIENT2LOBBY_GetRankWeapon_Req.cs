/*
 * Protobuf-net message a client sends for a weapon ranking entry, with the required 64-bit charId
 * at tag 2 and 64-bit instanceId at tag 3.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetRankWeapon_Req")]
	public class CLIENT2LOBBY_GetRankWeapon_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; the equal DefaultValue makes protobuf-net leave
		/// tag 1 off unless changed.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETRANKWEAPON_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETRANKWEAPON_REQ)]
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
		
		private ulong _instanceId;
		/// <summary>
		/// Both ids are ulong varints, so each takes one byte for values below 128 and up to ten
		/// bytes at the top of the range; required, so zeros are written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong instanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
