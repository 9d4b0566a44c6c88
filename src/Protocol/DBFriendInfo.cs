/*
 * Describes one contact as a protobuf-net message of ten required fields: a 64-bit id, name and
 * guild name as raw bytes, photo, level, effect and VIP numbers, a send flag, a receive count and
 * a login time. DBFriendList uses this single type for three separate lists, so a field added here
 * shows up in entries of all three.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBFriendInfo")]
	public partial class DBFriendInfo : global::ProtoBuf.IExtensible
	{
		public DBFriendInfo() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private ulong _charId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charId
		{
			get {return _charId;}
			set {_charId = value;}
		}

		private byte[] _charName;
		/// <summary>
		/// charName and guildName are raw byte arrays. This class applies no text encoding, so both
		/// ends must agree on one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] charName
		{
			get {return _charName;}
			set {_charName = value;}
		}

		private uint _photo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint photo
		{
			get {return _photo;}
			set {_photo = value;}
		}

		private uint _charLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charLevel
		{
			get {return _charLevel;}
			set {_charLevel = value;}
		}

		private uint _effect;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint effect
		{
			get {return _effect;}
			set {_effect = value;}
		}

		private uint _vipLevel;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint vipLevel
		{
			get {return _vipLevel;}
			set {_vipLevel = value;}
		}

		private byte[] _guildName;
		/// <summary>
		/// Required like the name, and has no default value declared.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"guildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] guildName
		{
			get {return _guildName;}
			set {_guildName = value;}
		}

		private bool _bSend;
		/// <summary>
		/// Written as varint 0 or 1; being required, it is written even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bSend", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSend
		{
			get {return _bSend;}
			set {_bSend = value;}
		}

		private uint _receive;
		/// <summary>
		/// Stored as given, with no cap; zero is still written on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint receive
		{
			get {return _receive;}
			set {_receive = value;}
		}

		private uint _loginTime;
		/// <summary>
		/// A 32-bit unsigned value; no unit or epoch is set by this class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"loginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint loginTime
		{
			get {return _loginTime;}
			set {_loginTime = value;}
		}
	}
}
