/*
 * Describes one hero as a protobuf-net message: four required unsigned numbers, two equipment
 * lists of different element types, a list of skill levels and an optional name in raw bytes.
 * DBArenaPlayer keeps these in its arHeroList, so each hero is written as a nested message inside
 * a player. The lists are read-only and built at construction, so reading fills them in place
 * instead of replacing them.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBArenaHero")]
	public partial class DBArenaHero : global::ProtoBuf.IExtensible
	{
		public DBArenaHero() {}
    	ProtoBuf.IExtension extensionObject;
    	/// <summary>
    	/// Same lazy holder for unrecognized fields as the other messages here; nothing is
    	/// allocated unless createIfMissing is true.
    	/// </summary>
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _templateId;
		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it is zero. A uint with
		/// TwosComplement is a plain varint, so 300 takes two bytes (seven bits each) after the
		/// tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint templateId
		{
			get {return _templateId;}
			set {_templateId = value;}
		}

		private uint _level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get {return _level;}
			set {_level = value;}
		}

		private uint _evolutionLevel;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"evolutionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint evolutionLevel
		{
			get {return _evolutionLevel;}
			set {_evolutionLevel = value;}
		}

		private uint _forceLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"forceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint forceLevel
		{
			get {return _forceLevel;}
			set {_forceLevel = value;}
		}

		/// <summary>
		/// Never null and has no setter. Deserializing appends each incoming entry, so reading into
		/// an object that already holds items leaves the old items in front of the new ones.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBHeroEquip> _equip = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBHeroEquip>();
		[global::ProtoBuf.ProtoMember(5, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBHeroEquip> equip
		{
			get { return _equip; }
		}

		/// <summary>
		/// Not packed, so each skill level is written with its own field-6 tag. Element order on
		/// the wire matches list order, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _skillLevel = new global::System.Collections.Generic.List<uint>();
		[global::ProtoBuf.ProtoMember(6, Name=@"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> skillLevel
		{
			get { return _skillLevel; }
		}

		/// <summary>
		/// Optional, with null as the default: a null name is left off the wire, and a message
		/// without field 7 leaves this null, so readers must handle null. The bytes are carried
		/// as-is, and no text encoding is applied here.
		/// </summary>
		private byte[] _heroName;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heroName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(byte[]))]
		public byte[] heroName
		{
			get {return _heroName;}
			set {_heroName = value;}
		}

		/// <summary>
		/// A separate repeated field from equip (field 5), with its own element type. The two lists
		/// are written and read independently, and nothing keeps them in step.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBEquipNew> _newEquip = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBEquipNew>();
		[global::ProtoBuf.ProtoMember(8, Name=@"newEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBEquipNew> newEquip
		{
			get { return _newEquip; }
		}
	}
}
