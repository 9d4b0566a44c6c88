/*
 * Three protobuf-net contracts. TurnTableSource pairs one ClientSource with a required count and
 * has no cmdId field. The result notification carries an activity id, a count, a repeated
 * ClientSource list and two more counters. The rank reply carries a status code, an activity id
 * and a repeated PlayerTurntableData list. The two packets each hold their own PacketDef in field
 * 1.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace Zenlavio.Protocol
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TurnTableSource")]
  public class TurnTableSource : global::ProtoBuf.IExtensible
  {
		/// <summary>
		/// sources has no initializer and starts null. Nothing in this class creates it, so a
		/// sender must assign it.
		/// </summary>
		private ClientSource _sources;

		private uint _num;

    private global::ProtoBuf.IExtension extensionObject;

		public TurnTableSource() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ClientSource sources
		{
			get { return _sources; }
			set { _sources = value; }
		}

		/// <summary>
		/// Required, so num is written even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint num
		{
			get { return _num; }
			set { _num = value; }
		}
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_TurnTableResult_Ntf")]
  public class LOBBY2CLIENT_TurnTableResult_Ntf : global::ProtoBuf.IExtensible
  {
		/// <summary>
		/// act_id, turn_num, today_num and total_num are all required uints, so each is written on
		/// every encode. Their tags are 2, 3, 5 and 6, with the list between them at 4.
		/// </summary>
		private uint _act_id;

		private uint _turn_num;

		private uint _today_num;

		private uint _total_num;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF;

		public LOBBY2CLIENT_TurnTableResult_Ntf() {}

		/// <summary>
		/// Unknown tags received with this notification are kept in extensionObject, so re-encoding
		/// the object preserves them.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint act_id
		{
			get { return _act_id; }
			set { _act_id = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"turn_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint turn_num
		{
			get { return _turn_num; }
			set { _turn_num = value; }
		}
		
    /// <summary>
    /// Unlike TurnTableSource, this list holds bare ClientSource entries with no per-entry count.
    /// Each decoded field-4 entry is appended to the list, which is created up front, so sources is
    /// never null.
    /// </summary>
    private readonly List<ClientSource> _sources = new List<ClientSource>();
		[global::ProtoBuf.ProtoMember(4, Name = @"sources", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ClientSource> sources
		{
			get { return _sources; }
    }
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"today_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint today_num
		{
			get { return _today_num; }
			set { _today_num = value; }
		}
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint total_num
		{
			get { return _total_num; }
			set { _total_num = value; }
		}
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LOBBY2CLIENT_GetTurnTableRank_Ret")]
  public class LOBBY2CLIENT_GetTurnTableRank_Ret : global::ProtoBuf.IExtensible
  {
		private uint _ret;

		/// <summary>
		/// actid is required as well, so 0 is still sent. A ret of 0 and an actid of 0 together
		/// encode as four bytes: keys 16 and 24, each followed by a zero byte.
		/// </summary>
		private uint _actid;

    private global::ProtoBuf.IExtension extensionObject;

		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET;

		public LOBBY2CLIENT_GetTurnTableRank_Ret() {}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cmdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET)]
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
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"actid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint actid
		{
			get { return _actid; }
			set { _actid = value; }
		}
		
    /// <summary>
    /// The data list starts empty and has no setter, so callers add entries with data.Add. An empty
    /// list adds nothing to the encoded reply.
    /// </summary>
    private readonly List<PlayerTurntableData> _data = new List<PlayerTurntableData>();
		[global::ProtoBuf.ProtoMember(4, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PlayerTurntableData> data
		{
			get { return _data; }
    }
  }
}
