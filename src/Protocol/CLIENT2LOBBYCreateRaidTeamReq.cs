/*
 * Protobuf-net message a client sends to create a raid team: tag 1 names the command and tag 2
 * carries an unsigned index.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBYCreateRaidTeamReq")]
	public class CLIENT2LOBBYCreateRaidTeamReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; because DefaultValue equals it, tag 1 is omitted
		/// from the output while unchanged.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_CREATE_RAID_TEAM_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_CREATE_RAID_TEAM_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _index;
		/// <summary>
		/// Required, so a zero index is still written as a varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint index
		{
			get { return _index; }
			set { _index = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
