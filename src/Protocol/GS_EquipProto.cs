/*
 * Defines protobuf-net message contracts for replies and notices the lobby sends to the client.
 * They cover friend and user lookups, equipment actions, raise changes, shop purchases, login
 * completion and activities. Each class only holds data: a serializer fills or reads its
 * properties by ProtoMember tag number, not by declaration order or property name. Every class
 * starts its cmdId at its own PacketDef value, so a newly constructed message already names its
 * packet type. Every class also implements IExtensible, so fields it does not declare are kept in
 * a lazily created extension object and survive a read-then-write.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace Zenlavio.Protocol
{
	
	/// <summary>
	/// Reply with a result code and three relationship flags, all four marked required, so each is
	/// written even when it is 0 or false. A fresh instance therefore serializes to 0x10 0x00 0x18
	/// 0x00 0x20 0x00 0x28 0x00: the keys for tags 2 to 5, each followed by a zero varint, with
	/// cmdId left out.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_GetTargetFriendInfo_Ret")]
	public class LOBBY2CLIENT_GetTargetFriendInfo_Ret : IExtensible
	{
		/// <summary>
		/// The serializer creates instances through this parameterless constructor before filling
		/// them, so field initializers such as _cmdId run first and survive when the incoming data
		/// lacks that field.
		/// </summary>
		public LOBBY2CLIENT_GetTargetFriendInfo_Ret() {}
		
		private uint _ret;
		private bool _bfriend;
		private bool _black;
		private bool _apply;
		
		/// <summary>
		/// A reader that finds no tag 1 keeps this initial value rather than zero, so the message
		/// still reports its own packet id after a round trip.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET;
		/// <summary>
		/// This must match the initializer above. The member is not required, so protobuf-net skips
		/// writing it while it equals this default. If the two values differed, an unchanged cmdId
		/// would be written on every send.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GET_TARGET_FRIENDINFO_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		/// <summary>
		/// Required, so tag 2 goes on the wire even when the result code is 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"bfriend", DataFormat = DataFormat.Default)]
		public bool bfriend
		{
			get { return _bfriend; }
			set { _bfriend = value; }
		}

		
		[ProtoMember(4, IsRequired = true, Name=@"black", DataFormat = DataFormat.Default)]
		public bool black
		{
			get { return _black; }
			set { _black = value; }
		}

		
		[ProtoMember(5, IsRequired = true, Name=@"apply", DataFormat = DataFormat.Default)]
		public bool apply
		{
			get { return _apply; }
			set { _apply = value; }
		}

		/// <summary>
		/// Holds any fields read from the wire whose tags this class does not declare.
		/// Extensible.GetExtensionObject creates the object only when createIfMissing is true, so a
		/// message without unknown fields never allocates one.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply describing another character: result code, relationship flags, both character ids,
	/// display data and two hero lists. Apart from cmdId and ret, every scalar is optional with a
	/// zero, false or null default, so only values that differ from those defaults are written. For
	/// example, a charLevel of 0 sends no tag 11 at all, and the reader still sees 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENTGetTargetUserInfoRet")]
	public class LOBBY2CLIENTGetTargetUserInfoRet : IExtensible
	{
		public LOBBY2CLIENTGetTargetUserInfoRet() {}
		
		private uint _ret;
		private bool _bfriend;
		private bool _black;
		private bool _apply;
		private ulong _myCharId;
		private ulong _dstcharid;
		private byte[] _charName;
		private uint _photo;
		private uint _charLevel;
		private uint _effect;
		private uint _vipLevel;
		private byte[] _guildName;
		private bool _bSend;
		private uint _receive;
		private uint _loginTime;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GET_TARGET_USERINFO_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		/// <summary>
		/// Unlike the friend-info reply, the same three flags are optional here, so a false flag is
		/// omitted instead of written as 0.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		[ProtoMember(3, IsRequired = false, Name=@"bfriend", DataFormat = DataFormat.Default)]
		public bool bfriend
		{
			get { return _bfriend; }
			set { _bfriend = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		[ProtoMember(4, IsRequired = false, Name=@"black", DataFormat = DataFormat.Default)]
		public bool black
		{
			get { return _black; }
			set { _black = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		[ProtoMember(5, IsRequired = false, Name=@"apply", DataFormat = DataFormat.Default)]
		public bool apply
		{
			get { return _apply; }
			set { _apply = value; }
		}

		
		/// <summary>
		/// Unsigned 64-bit ids use plain varint encoding. An id below 128 takes one byte, while the
		/// largest ulong takes ten.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
		[ProtoMember(6, IsRequired = false, Name=@"myCharId", DataFormat = DataFormat.TwosComplement)]
		public ulong myCharId
		{
			get { return _myCharId; }
			set { _myCharId = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
		[ProtoMember(7, IsRequired = false, Name=@"dstcharid", DataFormat = DataFormat.TwosComplement)]
		public ulong dstcharid
		{
			get { return _dstcharid; }
			set { _dstcharid = value; }
		}

		
		/// <summary>
		/// The numbering jumps from tag 7 to tag 9, so an incoming tag 8 lands in the extension
		/// object rather than in a property. The name is carried as raw bytes, and a null array
		/// counts as the default and is not written.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(default(byte[]))]
		[ProtoMember(9, IsRequired = false, Name=@"charName", DataFormat = DataFormat.Default)]
		public byte[] charName
		{
			get { return _charName; }
			set { _charName = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(10, IsRequired = false, Name=@"photo", DataFormat = DataFormat.TwosComplement)]
		public uint photo
		{
			get { return _photo; }
			set { _photo = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(11, IsRequired = false, Name=@"charLevel", DataFormat = DataFormat.TwosComplement)]
		public uint charLevel
		{
			get { return _charLevel; }
			set { _charLevel = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(12, IsRequired = false, Name=@"effect", DataFormat = DataFormat.TwosComplement)]
		public uint effect
		{
			get { return _effect; }
			set { _effect = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(13, IsRequired = false, Name=@"vipLevel", DataFormat = DataFormat.TwosComplement)]
		public uint vipLevel
		{
			get { return _vipLevel; }
			set { _vipLevel = value; }
		}

		
		/// <summary>
		/// Raw bytes like charName, and this class does not convert them to text. When tag 14 is
		/// absent the property stays null, so readers must handle null as well as an empty array.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(default(byte[]))]
		[ProtoMember(14, IsRequired = false, Name=@"guildName", DataFormat = DataFormat.Default)]
		public byte[] guildName
		{
			get { return _guildName; }
			set { _guildName = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(bool))]
		[ProtoMember(15, IsRequired = false, Name=@"bSend", DataFormat = DataFormat.Default)]
		public bool bSend
		{
			get { return _bSend; }
			set { _bSend = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(16, IsRequired = false, Name=@"receive", DataFormat = DataFormat.TwosComplement)]
		public uint receive
		{
			get { return _receive; }
			set { _receive = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(17, IsRequired = false, Name=@"loginTime", DataFormat = DataFormat.TwosComplement)]
		public uint loginTime
		{
			get { return _loginTime; }
			set { _loginTime = value; }
		}
		
		/// <summary>
		/// Repeated field in which each ClientHeroInfo is written as its own length-delimited tag
		/// 18 entry. The key, 18 &lt;&lt; 3 | 2 = 146, takes two varint bytes, 0x92 0x01. The list
		/// is readonly and has no setter, so deserializing appends into this instance's list, and
		/// an empty list writes nothing.
		/// </summary>
		private readonly List<ClientHeroInfo> _formationHero = new List<ClientHeroInfo>();
		[ProtoMember(18, Name=@"formationHero", DataFormat = DataFormat.Default)]
		public List<ClientHeroInfo> formationHero
		{
			get { return _formationHero; }
		}
		
		/// <summary>
		/// Handled the same way as formationHero, under tag 19, whose key 154 encodes as 0x9A 0x01.
		/// The two lists are serialized independently of each other.
		/// </summary>
		private readonly List<ClientHeroInfo> _assistHero = new List<ClientHeroInfo>();
		[ProtoMember(19, Name=@"assistHero", DataFormat = DataFormat.Default)]
		public List<ClientHeroInfo> assistHero
		{
			get { return _assistHero; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply to an equip action carrying the hero and equipment ids. It has no ret field, so it
	/// carries no result code. Both ids are required and are written even when they are 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_Equip_Ret")]
	public class LOBBY2CLIENT_Equip_Ret : IExtensible
	{
		public LOBBY2CLIENT_Equip_Ret() {}
		
		private uint _heroId;
		private ulong _equipId;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_EQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_EQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		public uint heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}

		
		/// <summary>
		/// equipId is 64-bit while heroId is 32-bit. Both are varint encoded, so small ids cost the
		/// same number of bytes in either field.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same fields and tags as LOBBY2CLIENT_Equip_Ret; only the cmdId initial value differs.
	/// Because cmdId is omitted while it equals its default, the bodies of the two replies are
	/// byte-identical for the same ids. The body alone therefore cannot tell them apart.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_UnEquip_Ret")]
	public class LOBBY2CLIENT_UnEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_UnEquip_Ret() {}
		
		private uint _heroId;
		private ulong _equipId;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_UNEQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_UNEQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		public uint heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Result of a strengthen step. All five members after cmdId are required, so strengLevel,
	/// strengTimes and critTimes are always present on the wire, even when they are 0.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_StrengEquip_Ret")]
	public class LOBBY2CLIENT_StrengEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_StrengEquip_Ret() {}
		
		private uint _ret;
		private ulong _equipId;
		private uint _strengLevel;
		private uint _strengTimes;
		private uint _critTimes;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_STRENG_EQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_STRENG_EQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		
		[ProtoMember(4, IsRequired = true, Name=@"strengLevel", DataFormat = DataFormat.TwosComplement)]
		public uint strengLevel
		{
			get { return _strengLevel; }
			set { _strengLevel = value; }
		}

		
		[ProtoMember(5, IsRequired = true, Name=@"strengTimes", DataFormat = DataFormat.TwosComplement)]
		public uint strengTimes
		{
			get { return _strengTimes; }
			set { _strengTimes = value; }
		}

		
		[ProtoMember(6, IsRequired = true, Name=@"critTimes", DataFormat = DataFormat.TwosComplement)]
		public uint critTimes
		{
			get { return _critTimes; }
			set { _critTimes = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Follows the same pattern as the strengthen reply, with one required refineLevel after the
	/// equipment id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_RefineEquip_Ret")]
	public class LOBBY2CLIENT_RefineEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_RefineEquip_Ret() {}
		
		private uint _ret;
		private ulong _equipId;
		private uint _refineLevel;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_REFINE_EQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_REFINE_EQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		
		[ProtoMember(4, IsRequired = true, Name=@"refineLevel", DataFormat = DataFormat.TwosComplement)]
		public uint refineLevel
		{
			get { return _refineLevel; }
			set { _refineLevel = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Sale reply with a required result code and equipment id, followed by a repeated list of
	/// ClientSource entries.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_SaleEquip_Ret")]
	public class LOBBY2CLIENT_SaleEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_SaleEquip_Ret() {}
		
		private uint _ret;
		private ulong _equipId;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SALE_EQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_SALE_EQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}
		
		/// <summary>
		/// Readonly list under tag 4. Deserializing adds to whatever it already holds, so reusing
		/// one instance for a second read merges both sets of entries. A reply with no entries
		/// writes no tag 4.
		/// </summary>
		private readonly List<ClientSource> _source = new List<ClientSource>();
		[ProtoMember(4, Name=@"source", DataFormat = DataFormat.Default)]
		public List<ClientSource> source
		{
			get { return _source; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Evolve reply in which newTemplateId is the only optional member besides cmdId.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_EvolveEquip_Ret")]
	public class LOBBY2CLIENT_EvolveEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_EvolveEquip_Ret() {}
		
		private uint _ret;
		private ulong _equipId;
		private uint _newTemplateId;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_EVOLVEEQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_EVOLVEEQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		
		/// <summary>
		/// Because 0 is the default and is not written, a reader cannot tell an explicit 0 from a
		/// missing tag 4; both read back as 0.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"newTemplateId", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint newTemplateId
		{
			get { return _newTemplateId; }
			set { _newTemplateId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Awake reply in which awakeLevel is optional, like newTemplateId in the evolve reply, so an
	/// awakeLevel of 0 never reaches the wire.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_AwakeEquip_Ret")]
	public class LOBBY2CLIENT_AwakeEquip_Ret : IExtensible
	{
		public LOBBY2CLIENT_AwakeEquip_Ret() {}
		
		private uint _ret;
		private ulong _equipId;
		private uint _awakeLevel;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_AWAKEEQUIP_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_AWAKEEQUIP_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
		public ulong equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		[ProtoMember(4, IsRequired = false, Name=@"awakeLevel", DataFormat = DataFormat.TwosComplement)]
		public uint awakeLevel
		{
			get { return _awakeLevel; }
			set { _awakeLevel = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply with a required result code and a list of unsigned values under tag 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_ChangeRaise_Ret")]
	public class LOBBY2CLIENT_ChangeRaise_Ret : IExtensible
	{
		public LOBBY2CLIENT_ChangeRaise_Ret() {}
		
		private uint _ret;
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_CHANGE_RAISE_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_CHANGE_RAISE_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		/// <summary>
		/// Declared without IsPacked, so each uint is written as its own tag 3 varint. For example,
		/// the list {1, 300} becomes 0x18 0x01 0x18 0xAC 0x02, where 300 needs two varint bytes. An
		/// empty list writes nothing.
		/// </summary>
		private readonly List<uint> _heroRaise = new List<uint>();
		[ProtoMember(3, Name=@"heroRaise", DataFormat = DataFormat.TwosComplement)]
		public List<uint> heroRaise
		{
			get { return _heroRaise; }
		}


		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Purchase reply carrying a result code, a required shopid and two independent repeated lists
	/// under tags 4 and 5.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_ShopBuyGoods_Ret")]
	public class LOBBY2CLIENT_ShopBuyGoods_Ret : IExtensible
	{
		public LOBBY2CLIENT_ShopBuyGoods_Ret() {}
		
		private uint _ret;
		private uint _shopid;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		
		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		
		[ProtoMember(3, IsRequired = true, Name=@"shopid", DataFormat = DataFormat.TwosComplement)]
		public uint shopid
		{
			get { return _shopid; }
			set { _shopid = value; }
		}

		
		/// <summary>
		/// Readonly list like the others in this file: entries are appended on read, and an empty
		/// list adds nothing to the output. It is filled separately from source below, so the two
		/// lists can have different lengths.
		/// </summary>
		private readonly List<ClientChargeShop> _chargeShop = new List<ClientChargeShop>();
		[ProtoMember(4, Name=@"chargeShop", DataFormat = DataFormat.Default)]
		public List<ClientChargeShop> chargeShop
		{
			get { return _chargeShop; }
		}
		
		private readonly List<ClientSource> _source = new List<ClientSource>();
		[ProtoMember(5, Name=@"source", DataFormat = DataFormat.Default)]
		public List<ClientSource> source
		{
			get { return _source; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Notice with no payload beyond cmdId. Since cmdId is omitted while it equals its default, a
	/// fresh instance serializes to zero bytes, so the message type has to be known from outside
	/// the body.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_LoginDataComplete_Ntf")]
	public class LOBBY2CLIENT_LoginDataComplete_Ntf : IExtensible
	{
		public LOBBY2CLIENT_LoginDataComplete_Ntf() {}
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply that carries only a list of ClientActivity entries and has no ret field. With the
	/// default cmdId and an empty list, it also serializes to zero bytes.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_GetActivityData_Ret")]
	public class LOBBY2CLIENT_GetActivityData_Ret : IExtensible
	{
		public LOBBY2CLIENT_GetActivityData_Ret() {}
		
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Tag 2 repeats once per activity. Reading appends to this readonly list instead of
		/// replacing it.
		/// </summary>
		private readonly List<ClientActivity> _acts = new List<ClientActivity>();
		[ProtoMember(2, Name=@"acts", DataFormat = DataFormat.Default)]
		public List<ClientActivity> acts
		{
			get { return _acts; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
  
	/// <summary>
	/// Reply with a required result code and a repeated list of ClientSource entries under tag 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"LOBBY2CLIENT_GetActivityReward_Ret")]
	public class LOBBY2CLIENT_GetActivityReward_Ret : IExtensible
	{
		public LOBBY2CLIENT_GetActivityReward_Ret() {}
		
		private uint _ret;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET;
		[global::System.ComponentModel.DefaultValueAttribute(PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET)]
		[ProtoMember(1, IsRequired = false, Name=@"cmdId", DataFormat = DataFormat.TwosComplement)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name=@"ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		/// <summary>
		/// The member is named sources here, while the sale and shop replies use source for the
		/// same element type. Code that reaches these members by name has to use the right spelling
		/// for each class.
		/// </summary>
		private readonly List<ClientSource> _sources = new List<ClientSource>();
		[ProtoMember(3, Name=@"sources", DataFormat = DataFormat.Default)]
		public List<ClientSource> sources
		{
			get { return _sources; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
