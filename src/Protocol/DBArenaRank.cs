namespace Zenlavio.Protocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DBArenaRank")]
	public partial class DBArenaRank : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Wraps the ranked player list; it is never null and an empty ranking writes no bytes.
		/// </summary>
		public DBArenaRank() {}
    	ProtoBuf.IExtension extensionObject;
    	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }		
	
		/// <summary>
		/// Players are added in the order they arrive; this class does not sort or dedupe them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaPlayer> _arenaPlayerList = new global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaPlayer>();
		[global::ProtoBuf.ProtoMember(1, Name=@"arenaPlayerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::Zenlavio.Protocol.DBArenaPlayer> arenaPlayerList
		{
			get { return _arenaPlayerList; }
		}
	}
}
