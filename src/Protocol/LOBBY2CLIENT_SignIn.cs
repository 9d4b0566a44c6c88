/*
 * Declares protobuf-net messages for the lobby's sign-in: a status notice with signed entries and
 * counters, the sign-in result with a list of ClientSource entries, and the result of claiming a
 * VIP sign-in reward. Each class only stores values, which the serializer fills by tag number.
 * cmdId is preset to the class's packet id, and unknown tags are kept in extensionObject.
 */
using System;
using System.Collections.Generic;
using ProtoBuf; 
using System.ComponentModel;

namespace Zenlavio.Protocol
{    
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_SignInInfo_Ntf")]
    public class LOBBY2CLIENT_SignInInfo_Ntf : IExtensible
    {
	    /// <summary>
	    /// Never null and get-only, so decoding appends to it. Without IsPacked, each uint goes out
	    /// as its own tagged varint, and an empty list adds no bytes.
	    /// </summary>
	    private readonly List<uint> _signList = new List<uint>();
	    private bool _bSignToday;
	    private uint _oweSignNum;
	    private uint _compensationSignNum;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, Name="signList", DataFormat = DataFormat.TwosComplement)]
		public List<uint> signList
		{
			get { return _signList; }
		}
			  
		/// <summary>
		/// The required bool and the two counters after it are written even when false or 0, so a
		/// reader always receives all three.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name="bSignToday", DataFormat = DataFormat.Default)]
		public bool bSignToday
		{
			get { return _bSignToday; }
			set { _bSignToday = value; }
		}
		
		[ProtoMember(4, IsRequired = true, Name="oweSignNum", DataFormat = DataFormat.TwosComplement)]
		public uint oweSignNum
		{
			get { return _oweSignNum; }
			set { _oweSignNum = value; }
		}
		
		[ProtoMember(5, IsRequired = true, Name="compensationSignNum", DataFormat = DataFormat.TwosComplement)]
		public uint compensationSignNum
		{
			get { return _compensationSignNum; }
			set { _compensationSignNum = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name="LOBBY2CLIENT_SignIn_Ret")]
    public class LOBBY2CLIENT_SignIn_Ret : IExtensible
    {
	    private uint _ret;
	    /// <summary>
	    /// sources is declared before signType but serialized at tag 4, after signType at tag 3.
	    /// protobuf-net writes fields in tag order, not declaration order.
	    /// </summary>
	    private readonly List<ClientSource> _sources = new List<ClientSource>();
	    private uint _signType;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_SIGNIN_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_SIGNIN_RET)]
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
			  
		[ProtoMember(3, IsRequired = true, Name="signType", DataFormat = DataFormat.TwosComplement)]
		public uint signType
		{
			get { return _signType; }
			set { _signType = value; }
		}
		
		[ProtoMember(4, Name="sources", DataFormat = DataFormat.Default)]
		public List<ClientSource> sources
		{
			get { return _sources; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	   
	    
	/// <summary>
	/// VIP sign-in reward claim result. The required ret and signDay are written even at 0.
	/// </summary>
	[Serializable, ProtoContract(Name="LOBBY2CLIENT_GetVipSignInReward_Ret")]
    public class LOBBY2CLIENT_GetVipSignInReward_Ret : IExtensible
    {
	    private uint _ret;
	    private uint _signDay;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET)]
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
			  
		[ProtoMember(3, IsRequired = true, Name="signDay", DataFormat = DataFormat.TwosComplement)]
		public uint signDay
		{
			get { return _signDay; }
			set { _signDay = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	    
}
