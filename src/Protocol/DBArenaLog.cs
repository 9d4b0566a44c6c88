/*
 * Holds one arena log record as a protobuf-net message of ten required fields: a type code, a
 * 64-bit character id, name bytes, level, photo and VIP numbers, win and robot flags, a new rank
 * and a time value. DBArenaLogList collects these records. Because no field is optional, every
 * serialization writes all ten, including zeros and false.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBArenaLog")]
	public partial class DBArenaLog : global::ProtoBuf.IExtensible
	{
		public DBArenaLog() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint type
		{
			get {return _type;}
			set {_type = value;}
		}

		private ulong _charId;
		/// <summary>
		/// Written as a varint, so the full ulong range fits; large ids take up to ten bytes on the
		/// wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charId
		{
			get {return _charId;}
			set {_charId = value;}
		}

		private byte[] _charName;
		/// <summary>
		/// Required raw bytes with no encoding applied in this class. Whoever writes and whoever
		/// reads the name must agree on how the bytes map to text.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] charName
		{
			get {return _charName;}
			set {_charName = value;}
		}

		private uint _charLvl;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charLvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charLvl
		{
			get {return _charLvl;}
			set {_charLvl = value;}
		}

		private uint _charPhoto;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"charPhoto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charPhoto
		{
			get {return _charPhoto;}
			set {_charPhoto = value;}
		}

		private uint _charVip;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"charVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charVip
		{
			get {return _charVip;}
			set {_charVip = value;}
		}

		private bool _bWin;
		/// <summary>
		/// A bool is written as varint 0 or 1. Because it is required, a false result is still
		/// written rather than omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"bWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bWin
		{
			get {return _bWin;}
			set {_bWin = value;}
		}

		private uint _newRank;
		/// <summary>
		/// Stored exactly as set; nothing here relates it to positions in DBArenaRank.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"newRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint newRank
		{
			get {return _newRank;}
			set {_newRank = value;}
		}

		private bool _bRobot;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"bRobot", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bRobot
		{
			get {return _bRobot;}
			set {_bRobot = value;}
		}

		private uint _curTime;
		/// <summary>
		/// A 32-bit unsigned number holding up to 4294967295; the class attaches no unit or epoch
		/// to it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curTime
		{
			get {return _curTime;}
			set {_curTime = value;}
		}
	}
}
