/*
 * Stores one arena participant as a protobuf-net message: rank, a 64-bit character id, an optional
 * name in bytes, level, photo, VIP, effective and total-win numbers, and a list of DBArenaHero
 * entries. DBArenaRank keeps a list of these players. Each hero nests its own equipment and skill
 * lists, so serializing one player writes that whole tree. Setters store values without range
 * checks.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBArenaPlayer")]
	public partial class DBArenaPlayer : global::ProtoBuf.IExtensible
	{
		public DBArenaPlayer() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _rank;
		/// <summary>
		/// Rank is kept exactly as given. Nothing here keeps it consistent with the player's index
		/// in DBArenaRank's list, or unique across players.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rank
		{
			get {return _rank;}
			set {_rank = value;}
		}

		private ulong _charID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong charID
		{
			get {return _charID;}
			set {_charID = value;}
		}

		/// <summary>
		/// Unlike the name in DBArenaLog, this one is optional: a null value is omitted when
		/// writing, and it stays null when field 3 is absent on reading.
		/// </summary>
		private byte[] _playerName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(byte[]))]
		public byte[] playerName
		{
			get {return _playerName;}
			set {_playerName = value;}
		}

		private uint _playerLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint playerLevel
		{
			get {return _playerLevel;}
			set {_playerLevel = value;}
		}

		private uint _playerPhoto;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"playerPhoto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint playerPhoto
		{
			get {return _playerPhoto;}
			set {_playerPhoto = value;}
		}

		private uint _vipLvl;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"vipLvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint vipLvl
		{
			get {return _vipLvl;}
			set {_vipLvl = value;}
		}

		private uint _effective;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"effective", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint effective
		{
			get {return _effective;}
			set {_effective = value;}
		}

		/// <summary>
		/// A uint with no overflow guard in the setter; the class enforces no upper bound.
		/// </summary>
		private uint _totalWin;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"totalWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint totalWin
		{
			get {return _totalWin;}
			set {_totalWin = value;}
		}

		/// <summary>
		/// Each hero is written as a nested message carrying its equip, skillLevel and newEquip
		/// lists. Reading appends heroes to whatever the list already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaHero> _arHeroList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaHero>();
		[global::ProtoBuf.ProtoMember(9, Name=@"arHeroList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaHero> arHeroList
		{
			get { return _arHeroList; }
		}
	}
}
