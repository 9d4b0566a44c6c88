/*
 * Wraps DBGoodsList entries in repeated field 1, so every shop and its goods are stored or sent as
 * one protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBShopList")]
	public partial class DBShopList : global::ProtoBuf.IExtensible
	{
		public DBShopList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		/// <summary>
		/// Reading appends to this read-only list; entries are not merged by shopType.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBGoodsList> _shopList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBGoodsList>();
		[global::ProtoBuf.ProtoMember(1, Name=@"shopList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBGoodsList> shopList
		{
			get { return _shopList; }
		}
	}
}
