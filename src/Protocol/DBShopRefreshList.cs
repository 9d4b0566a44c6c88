/*
 * Carries a list of unsigned numbers as repeated field 1 of a protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBShopRefreshList")]
	public partial class DBShopRefreshList : global::ProtoBuf.IExtensible
	{
		public DBShopRefreshList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		private readonly global::System.Collections.Generic.List<uint> _RefreshList = new global::System.Collections.Generic.List<uint>();
		/// <summary>
		/// Not packed, so each number gets its own one-byte tag: three values cost three tag bytes
		/// plus their varints. Order is kept, and reading appends.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"RefreshList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> RefreshList
		{
			get { return _RefreshList; }
		}
	}
}
