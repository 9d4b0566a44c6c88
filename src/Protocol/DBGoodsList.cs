/*
 * Stores one shop's state as a protobuf-net message: a shop type, two time values and the list of
 * DBShopGoods on offer. DBShopList holds one of these per entry, and only the shopType inside each
 * entry tells them apart. Nothing here stops two entries from sharing a shopType.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBGoodsList")]
	public partial class DBGoodsList : global::ProtoBuf.IExtensible
	{
		public DBGoodsList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _shopType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint shopType
		{
			get {return _shopType;}
			set {_shopType = value;}
		}

		private uint _activityTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activityTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint activityTime
		{
			get {return _activityTime;}
			set {_activityTime = value;}
		}

		/// <summary>
		/// activityTime and lastRefreshTime are plain uints. Any comparison or expiry logic lives
		/// outside this class.
		/// </summary>
		private uint _lastRefreshTime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lastRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint lastRefreshTime
		{
			get {return _lastRefreshTime;}
			set {_lastRefreshTime = value;}
		}

		/// <summary>
		/// Goods are written in list order as nested messages. An empty list writes no field 4 and
		/// reads back as an empty list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBShopGoods> _goodsList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBShopGoods>();
		[global::ProtoBuf.ProtoMember(4, Name=@"goodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBShopGoods> goodsList
		{
			get { return _goodsList; }
		}
	}
}
