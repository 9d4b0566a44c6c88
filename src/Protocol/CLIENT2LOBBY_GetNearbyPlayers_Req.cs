/*
 * Protobuf-net message a client sends to ask for nearby players, with a required unsigned count at
 * tag 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetNearbyPlayers_Req")]
	public class CLIENT2LOBBY_GetNearbyPlayers_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and equal to its DefaultValue, so it is skipped on
		/// write unless changed.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETNEARBYPLAYERS_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETNEARBYPLAYERS_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _count;
		/// <summary>
		/// Required, so a count of zero is still encoded; the value is a plain unsigned varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint count
		{
			get { return _count; }
			set { _count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
