/*
 * Protobuf-net message a client sends to fetch raid teams, with the command at tag 1 and two
 * required unsigned filters, section and status, at tags 2 and 3.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBYGetRaidTeamReq")]
	public class CLIENT2LOBBYGetRaidTeamReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value; equal to its DefaultValue, so it is left out of
		/// the output unless reassigned.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_GET_RAID_TEAM_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_GET_RAID_TEAM_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private uint _section;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"section", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint section
		{
			get { return _section; }
			set { _section = value; }
		}
		
		private uint _status;
		/// <summary>
		/// Both section and status are required, so zero values are still written; each uses plain
		/// varint encoding, so 300 becomes the two bytes 0xAC 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint status
		{
			get { return _status; }
			set { _status = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
