/*
 * Protobuf-net message a client sends to claim an achievement reward, naming it by the required
 * unsigned id at tag 2.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBY_GetAchieveReward_Req")]
	public class CLIENT2LOBBY_GetAchieveReward_Req : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; because DefaultValue is the same, tag 1 is omitted
		/// until it changes.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GETACHIEVEREWARD_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GETACHIEVEREWARD_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _id;
		/// <summary>
		/// Required, so an id of zero is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Created on demand by GetExtensionObject to keep unknown wire fields.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
