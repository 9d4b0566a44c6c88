/*
 * Three protobuf-net replies, each with a required status code in field 2 and an optional
 * character id in field 3. The score reply adds status, times and myrank values, an optional
 * ClientServerWarPlayer named self, and two repeated player lists. The fight reply has the same
 * scalars with a single repeated list. The set-country reply ends at the character id. Each
 * message carries its own PacketDef in field 1, which is omitted while it keeps its default.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ServerWarGetScoreInfo_Ret")]
  public class LOBBY2CLIENT_ServerWarGetScoreInfo_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		/// <summary>
		/// charid through myrank are optional with zero defaults, so a zero is never written and an
		/// absent field decodes as zero. A reader cannot tell a zero rank from a missing one.
		/// </summary>
		private ulong _charid;

		private uint _status;

		private uint _times;

		private uint _myrank;

		/// <summary>
		/// Null until set. A null self skips field 7 entirely, and decoding leaves it null when the
		/// tag is absent.
		/// </summary>
		private ClientServerWarPlayer _self = null;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET;

		public LOBBY2CLIENT_ServerWarGetScoreInfo_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint times
		{
			get { return _times; }
			set { _times = value; }
		}
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"myrank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint myrank
		{
			get { return _myrank; }
			set { _myrank = value; }
		}
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"self", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public ClientServerWarPlayer self
		{
			get { return _self; }
			set { _self = value; }
    }
		
    /// <summary>
    /// enemy and top1 are both lists of ClientServerWarPlayer and differ only by tag, 8 versus 9.
    /// Decoding appends entries to whichever list matches the tag, in wire order.
    /// </summary>
    private readonly List<ClientServerWarPlayer> _enemy = new List<ClientServerWarPlayer>();
		[global::ProtoBuf.ProtoMember(8, Name = @"enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientServerWarPlayer> enemy
		{
			get { return _enemy; }
    }
		
    /// <summary>
    /// Never null, and an empty top1 writes no bytes for field 9.
    /// </summary>
    private readonly List<ClientServerWarPlayer> _top1 = new List<ClientServerWarPlayer>();
		[global::ProtoBuf.ProtoMember(9, Name = @"top1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientServerWarPlayer> top1
		{
			get { return _top1; }
    }
  }
  
  /// <summary>
  /// Matches the score reply for tags 1 to 6 but has no self member, and its enemy list sits on tag
  /// 7 instead of 8.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ServerWarGetFightInfo_Ret")]
  public class LOBBY2CLIENT_ServerWarGetFightInfo_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		private ulong _charid;

		private uint _status;

		private uint _times;

		private uint _myrank;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET;

		public LOBBY2CLIENT_ServerWarGetFightInfo_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
		
		/// <summary>
		/// As in the score reply, zero values of status, times and myrank are left off the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint times
		{
			get { return _times; }
			set { _times = value; }
		}
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"myrank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint myrank
		{
			get { return _myrank; }
			set { _myrank = value; }
    }
		
    /// <summary>
    /// Tag 7 here carries the list that uses tag 8 in the score reply, so bytes from one reply
    /// cannot be decoded as the other. A score reply's self at tag 7 would be read as one enemy
    /// entry, and its tag-8 enemies would land in extensionObject.
    /// </summary>
    private readonly List<ClientServerWarPlayer> _enemy = new List<ClientServerWarPlayer>();
		[global::ProtoBuf.ProtoMember(7, Name = @"enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientServerWarPlayer> enemy
		{
			get { return _enemy; }
		}
  }
  
  /// <summary>
  /// The smallest of the three: only the packet id, the status and an optional character id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_ServerWarSetCountry_Ret")]
  public class LOBBY2CLIENT_ServerWarSetCountry_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		private ulong _charid;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET;

		public LOBBY2CLIENT_ServerWarSetCountry_Ret() {}

		/// <summary>
		/// Tags this class does not declare are kept in extensionObject instead of being dropped.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
		
		/// <summary>
		/// With charid 0, the encoded body holds only the ret field. A ret of 0 still appears as
		/// two bytes, key 16 then 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}
  }
}
