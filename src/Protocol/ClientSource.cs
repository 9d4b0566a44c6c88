/*
 * Packs three unsigned numbers into one protobuf-net message, and DBMailInfo uses it as the
 * element type of its accessory list. Each property only stores and returns its field, with no
 * checks.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientSource")]
	public partial class ClientSource : global::ProtoBuf.IExtensible
	{
		public ClientSource() {}
    	ProtoBuf.IExtension extensionObject;
    	/// <summary>
    	/// Returns the holder for fields read from the wire that this class does not map. It is
    	/// created lazily, only when createIfMissing is true, so unknown fields survive a
    	/// read-then-write round trip.
    	/// </summary>
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _sourceType;
		/// <summary>
		/// The wire identifies data by field number, not by property name. A property can be
		/// renamed without changing the wire format, but changing 1, 2 or 3 stops existing data
		/// from reading back into the right property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sourceType
		{
			get {return _sourceType;}
			set {_sourceType = value;}
		}

		private uint _sourceId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sourceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sourceId
		{
			get {return _sourceId;}
			set {_sourceId = value;}
		}

		private uint _sourceNum;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sourceNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint sourceNum
		{
			get {return _sourceNum;}
			set {_sourceNum = value;}
		}
	}
}
