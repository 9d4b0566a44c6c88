/*
 * Declares the protobuf-net replies the lobby sends for the friend system: the full friend, black,
 * apply and recommand lists, a partial list notice, a recommand list, and the results of adding,
 * deleting, answering an apply and blacklisting. Each class only stores values, which the
 * serializer reads and fills by tag number. Every message has tag 1, cmdId, preset to its own
 * packet id. Each also keeps unknown fields in extensionObject, so they survive a decode and
 * re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf; 
using System.ComponentModel;

namespace Zenlavio.Protocol
{
    /// <summary>
    /// Full friend state in one reply. The four lists share one element type and are told apart
    /// only by tags 2 to 5, so swapping tags would file entries under another list.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_FriendList_Ret")]
    public class LOBBY2CLIENT_FriendList_Ret : IExtensible
    {
	    /// <summary>
	    /// The lists are readonly and created up front, so they are never null and need no setter.
	    /// protobuf-net decodes repeated fields by adding to the existing list, so decoding into a
	    /// reused instance appends to what it already holds.
	    /// </summary>
	    private readonly List<ClientFriendInfo> _friendList = new List<ClientFriendInfo>();
	    private readonly List<ClientFriendInfo> _blackList = new List<ClientFriendInfo>();
	    private readonly List<ClientFriendInfo> _applyList = new List<ClientFriendInfo>();
	    private readonly List<ClientFriendInfo> _recommandList = new List<ClientFriendInfo>();
	    private uint _rcvTimes;
		/// <summary>
		/// Holds fields whose tags this class does not declare. GetExtensionObject creates it only
		/// when called with createIfMissing true, so it stays null for messages without unknown
		/// fields.
		/// </summary>
		IExtension extensionObject;
	
		/// <summary>
		/// cmdId is optional and its DefaultValue matches this initializer. The id is therefore
		/// written only if changed, and a decoded message without it keeps the preset value.
		/// </summary>
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_FRIENDLIST_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_FRIENDLIST_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		/// <summary>
		/// Repeated fields carry no IsRequired flag. An empty list writes nothing, and the reader
		/// then sees an empty list rather than null.
		/// </summary>
		[ProtoMember(2, Name="friendList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> friendList
		{
			get { return _friendList; }
		}

		[ProtoMember(3, Name="blackList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> blackList
		{
			get { return _blackList; }
		}

		[ProtoMember(4, Name="applyList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> applyList
		{
			get { return _applyList; }
		}

		[ProtoMember(5, Name="recommandList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> recommandList
		{
			get { return _recommandList; }
		}

		/// <summary>
		/// IsRequired forces rcvTimes onto the wire even when it is 0, unlike optional fields,
		/// whose default values are dropped.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name="rcvTimes", DataFormat = DataFormat.TwosComplement)]
		public uint rcvTimes
		{
			get { return _rcvTimes; }
			set { _rcvTimes = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	  	  
    /// <summary>
    /// Smaller notice with only friend and apply lists plus rcvTimes. Its tags differ from the full
    /// reply (applyList is 3 here, 4 there), so the two classes cannot decode each other's bytes
    /// field for field.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_FriendInfo_Ntf")]
    public class LOBBY2CLIENT_FriendInfo_Ntf : IExtensible
    {
	    private readonly List<ClientFriendInfo> _friendList = new List<ClientFriendInfo>();
	    private readonly List<ClientFriendInfo> _applyList = new List<ClientFriendInfo>();
	    private uint _rcvTimes;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_FRIENDINFO_NTF;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_FRIENDINFO_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, Name="friendList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> friendList
		{
			get { return _friendList; }
		}
			         
		[ProtoMember(3, Name="applyList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> applyList
		{
			get { return _applyList; }
		}

		[ProtoMember(4, IsRequired = true, Name="rcvTimes", DataFormat = DataFormat.TwosComplement)]
		public uint rcvTimes
		{
			get { return _rcvTimes; }
			set { _rcvTimes = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	 	  
    /// <summary>
    /// opt is required, so a reply with opt 0 still carries tag 3 after the recommand entries at
    /// tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENTRecommandFriendListRet")]
    public class LOBBY2CLIENTRecommandFriendListRet : IExtensible
    {
	    private readonly List<ClientFriendInfo> _recommandList = new List<ClientFriendInfo>();
	    private uint _opt;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_RECOMMAND_FRIENDLIST_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, Name="recommandList", DataFormat = DataFormat.Default)]
		public List<ClientFriendInfo> recommandList
		{
			get { return _recommandList; }
		}
			  
		[ProtoMember(3, IsRequired = true, Name="opt", DataFormat = DataFormat.TwosComplement)]
		public uint opt
		{
			get { return _opt; }
			set { _opt = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	  
    /// <summary>
    /// Add and delete results share the same shape: required ret at tag 2 and required charId at
    /// tag 3. Because an unchanged cmdId is not written, both encode to the same bytes for the same
    /// values, and the bytes alone do not show which type they are.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_AddFriend_Ret")]
    public class LOBBY2CLIENT_AddFriend_Ret : IExtensible
    {
	    private uint _ret;
	    private ulong _charId;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_ADD_FRIEND_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="charId", DataFormat = DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	  
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_DelFriend_Ret")]
    public class LOBBY2CLIENT_DelFriend_Ret : IExtensible
    {
	    private uint _ret;
	    private ulong _charId;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_DEL_FRIEND_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="charId", DataFormat = DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	    
   	  
    /// <summary>
    /// Answers an apply request. bAgree at tag 4 is written as a 0 or 1 varint, and all three
    /// fields after cmdId are required, so false and 0 still go out.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_ApplyList_Ret")]
    public class LOBBY2CLIENT_ApplyList_Ret : IExtensible
    {
	    private uint _ret;
	    private ulong _charId;
	    private bool _bAgree;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_OP_APPLYLIST_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="charId", DataFormat = DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}

		[ProtoMember(4, IsRequired = true, Name="bAgree", DataFormat = DataFormat.Default)]
		public bool bAgree
		{
			get { return _bAgree; }
			set { _bAgree = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	
	
	  
    /// <summary>
    /// Blacklist result. ret, opType and charid are required, while charInfo is an optional nested
    /// message.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_AddBlackList_Ret")]
    public class LOBBY2CLIENT_AddBlackList_Ret : IExtensible
    {
	    private uint _ret;
	    private uint _opType;
	    private ulong _charid;
	    private ClientFriendInfo _charInfo;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_ADD_BLACKLIST_RET)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="ret", DataFormat = DataFormat.TwosComplement)]
		public uint ret
		{
			get { return _ret; }
			set { _ret = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="opType", DataFormat = DataFormat.TwosComplement)]
		public uint opType
		{
			get { return _opType; }
			set { _opType = value; }
		}

		[ProtoMember(4, IsRequired = true, Name="charid", DataFormat = DataFormat.TwosComplement)]
		public ulong charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// With a null default, a null charInfo is left out, and decoding leaves it null when tag 5
		/// is absent. When set, the whole nested ClientFriendInfo is written under tag 5.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name="charInfo", DataFormat = DataFormat.Default)]
		[DefaultValue(default(ClientFriendInfo))]
		public ClientFriendInfo charInfo
		{
			get { return _charInfo; }
			set { _charInfo = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	    
}
