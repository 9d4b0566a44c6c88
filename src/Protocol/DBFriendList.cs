/*
 * Groups three lists of DBFriendInfo (friendList, blackList and applyList) into one protobuf-net
 * message under field numbers 1, 2 and 3. All three lists share an element type, so on the wire
 * only the field number tells which list an entry belongs to. Swapping those numbers would move
 * stored entries between lists.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBFriendList")]
	public partial class DBFriendList : global::ProtoBuf.IExtensible
	{
		public DBFriendList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		/// <summary>
		/// The same character id can appear in more than one list. Adding an entry to one list does
		/// not remove it from another.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> _friendList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"friendList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> friendList
		{
			get { return _friendList; }
		}

		/// <summary>
		/// Like friendList, this list is read-only and never null, and reading appends to its
		/// existing contents.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> _blackList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"blackList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> blackList
		{
			get { return _blackList; }
		}

		/// <summary>
		/// Entries keep their insertion order on the wire; the class does not sort them or remove
		/// duplicates.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> _applyList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"applyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBFriendInfo> applyList
		{
			get { return _applyList; }
		}
	}
}
