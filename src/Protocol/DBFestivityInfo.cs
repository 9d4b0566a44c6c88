/*
 * Pairs a festivity id with an enter count as one protobuf-net message; DBFestivityList keeps a
 * list of these.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBFestivityInfo")]
	public partial class DBFestivityInfo : global::ProtoBuf.IExtensible
	{
		public DBFestivityInfo() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _festivityId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"festivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint festivityId
		{
			get {return _festivityId;}
			set {_festivityId = value;}
		}

		/// <summary>
		/// Required, so a count of zero is still written. The setter accepts any uint and the class
		/// enforces no limit.
		/// </summary>
		private uint _enterCount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"enterCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint enterCount
		{
			get {return _enterCount;}
			set {_enterCount = value;}
		}
	}
}
