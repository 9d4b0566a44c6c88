/*
 * Protobuf-net message a client sends to operate on a raid team: tag 2 holds the operation as a
 * RaidTeamOpt, tag 3 the 64-bit leaderId and tag 4 the 32-bit charId, all required.
 */
namespace Zenlavio.Protocol
{
	using System;
	using System.ComponentModel;
	using ProtoBuf;
	using Zenlavio.Protocol;

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLIENT2LOBBYOptRaidTeamReq")]
	public class CLIENT2LOBBYOptRaidTeamReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Preset to the matching command value and matched by its DefaultValue, so tag 1 is only
		/// written after reassignment.
		/// </summary>
		private PacketDef _cmdId = PacketDef.CLIENT2LOBBY_OPT_RAID_TEAM_REQ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.CLIENT2LOBBY_OPT_RAID_TEAM_REQ)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}
		
		private RaidTeamOpt _opt;
		/// <summary>
		/// Written as a plain varint of its numeric value, with no zigzag step.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public RaidTeamOpt opt
		{
			get { return _opt; }
			set { _opt = value; }
		}
		
		private ulong _leaderId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"leaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong leaderId
		{
			get { return _leaderId; }
			set { _leaderId = value; }
		}
		
		private uint _charId;
		/// <summary>
		/// Unlike the 64-bit leaderId, this id is a uint, so values above 4294967295 cannot be
		/// carried.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charId
		{
			get { return _charId; }
			set { _charId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
