/*
 * Carries one mail as a protobuf-net message: a 64-bit instance id, template and type numbers,
 * subject, body and sender as raw bytes, a creation time, a read flag, a list of ClientSource
 * attachments, an operation type and a save time. Every scalar field is required, so each is
 * written even when it is zero or false. Only the attachment list can be absent from the wire.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBMailInfo")]
	public partial class DBMailInfo : global::ProtoBuf.IExtensible
	{
		public DBMailInfo() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private ulong _instanceId;
		/// <summary>
		/// Written as a varint, so any ulong fits; values above 2^63 take the maximum of ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong instanceId
		{
			get {return _instanceId;}
			set {_instanceId = value;}
		}

		private uint _templateId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint templateId
		{
			get {return _templateId;}
			set {_templateId = value;}
		}

		private uint _mailType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mailType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint mailType
		{
			get {return _mailType;}
			set {_mailType = value;}
		}

		private byte[] _subjectStr;
		/// <summary>
		/// subjectStr, contextStr and senderStr are byte arrays, not strings. Turning them into
		/// text happens outside this class, with an encoding both ends must share.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subjectStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] subjectStr
		{
			get {return _subjectStr;}
			set {_subjectStr = value;}
		}

		private byte[] _contextStr;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"contextStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] contextStr
		{
			get {return _contextStr;}
			set {_contextStr = value;}
		}

		private byte[] _senderStr;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"senderStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] senderStr
		{
			get {return _senderStr;}
			set {_senderStr = value;}
		}

		private uint _createtime;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint createtime
		{
			get {return _createtime;}
			set {_createtime = value;}
		}

		private bool _bRead;
		/// <summary>
		/// Written as varint 0 or 1, even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bRead
		{
			get {return _bRead;}
			set {_bRead = value;}
		}

		/// <summary>
		/// Each attachment is written under field 9 as a nested ClientSource carrying its three
		/// numbers. A mail with no attachments writes nothing for field 9 and reads back an empty
		/// list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> _accessory = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource>();
		[global::ProtoBuf.ProtoMember(9, Name=@"accessory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.ClientSource> accessory
		{
			get { return _accessory; }
		}

		/// <summary>
		/// protobuf-net writes fields in number order, so on the wire the attachments sit between
		/// bRead (8) and opType (10).
		/// </summary>
		private uint _opType;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"opType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint opType
		{
			get {return _opType;}
			set {_opType = value;}
		}

		private uint _saveTime;
		/// <summary>
		/// A 32-bit unsigned value stored as given, kept separately from createtime.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"saveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint saveTime
		{
			get {return _saveTime;}
			set {_saveTime = value;}
		}
	}
}
