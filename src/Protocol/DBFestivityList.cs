/*
 * Wraps DBFestivityInfo entries in repeated field 1, so the whole set is saved or sent as a single
 * protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBFestivityList")]
	public partial class DBFestivityList : global::ProtoBuf.IExtensible
	{
		public DBFestivityList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		/// <summary>
		/// Nothing prevents two entries with the same festivityId. The list keeps whatever is
		/// added, in order, and reading appends to any entries already present.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFestivityInfo> _FestivityList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFestivityInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"FestivityList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFestivityInfo> FestivityList
		{
			get { return _FestivityList; }
		}
	}
}
