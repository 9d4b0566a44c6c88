/*
 * Describes one shop item as a protobuf-net message: item type, template id, a sell value, a price
 * type, two parameters, an on-sale flag and an optional goods id. DBGoodsList holds these in its
 * goodsList. Seven of the eight fields are required and are written even at zero or false.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBShopGoods")]
	public partial class DBShopGoods : global::ProtoBuf.IExtensible
	{
		public DBShopGoods() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private uint _itemType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint itemType
		{
			get {return _itemType;}
			set {_itemType = value;}
		}

		private uint _templateId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"templateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint templateId
		{
			get {return _templateId;}
			set {_templateId = value;}
		}

		private uint _SellVal;
		/// <summary>
		/// SellVal and PriceType are each stored as given; no check here ties the one to the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SellVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint SellVal
		{
			get {return _SellVal;}
			set {_SellVal = value;}
		}

		private uint _PriceType;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PriceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint PriceType
		{
			get {return _PriceType;}
			set {_PriceType = value;}
		}

		private uint _PARA1;
		/// <summary>
		/// PARA1 and PARA2 are required, so both are written even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PARA1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint PARA1
		{
			get {return _PARA1;}
			set {_PARA1 = value;}
		}

		private uint _PARA2;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PARA2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint PARA2
		{
			get {return _PARA2;}
			set {_PARA2 = value;}
		}

		private bool _bSale;
		/// <summary>
		/// Written as varint 0 or 1; being required, it appears even when false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"bSale", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSale
		{
			get {return _bSale;}
			set {_bSale = value;}
		}

		private uint _goodsid;
		/// <summary>
		/// The only optional field, with 0 as its default. A goodsid of 0 is not written, and a
		/// message without field 8 reads back as 0, so callers cannot tell a zero goodsid from an
		/// absent one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
		public uint goodsid
		{
			get {return _goodsid;}
			set {_goodsid = value;}
		}
	}
}
