/*
 * Wraps any number of DBArenaLog records in repeated field 1, so a whole set of logs can be stored
 * or sent as one protobuf-net message.
 */
namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBArenaLogList")]
	public partial class DBArenaLogList : global::ProtoBuf.IExtensible
	{
		public DBArenaLogList() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		/// <summary>
		/// Never null. Each record is written as its own length-prefixed sub-message, in list
		/// order, and an empty list writes no field at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaLog> _arenaLog = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaLog>();
		[global::ProtoBuf.ProtoMember(1, Name=@"arenaLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaLog> arenaLog
		{
			get { return _arenaLog; }
		}
	}
}
