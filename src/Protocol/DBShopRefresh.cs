/*
 * Holds a refresh count and a last refresh time as two required unsigned numbers in one
 * protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBShopRefresh")]
	public partial class DBShopRefresh : global::ProtoBuf.IExtensible
	{
		public DBShopRefresh() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _RefreshNum;
		/// <summary>
		/// Both fields are written even at zero. The setter takes any uint, so the class sets no
		/// cap on the count.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RefreshNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint RefreshNum
		{
			get {return _RefreshNum;}
			set {_RefreshNum = value;}
		}

		private uint _LastRefreshTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LastRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint LastRefreshTime
		{
			get {return _LastRefreshTime;}
			set {_LastRefreshTime = value;}
		}
	}
}
