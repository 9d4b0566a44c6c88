/*
 * Pairs a restriction kind from the eItemUseRestrict enum with an unsigned value as one
 * protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ItemUseRestrict")]
	public partial class ItemUseRestrict : global::ProtoBuf.IExtensible
	{
		public ItemUseRestrict() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private eItemUseRestrict _type;
		/// <summary>
		/// The enum is written as a number. The meaning of stored data therefore depends on the
		/// numeric values of eItemUseRestrict's members staying the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public eItemUseRestrict type
		{
			get {return _type;}
			set {_type = value;}
		}

		private uint _value;
		/// <summary>
		/// Stored as given; the class applies no range that depends on type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint value
		{
			get {return _value;}
			set {_value = value;}
		}
	}
}
