/*
 * Declares three protobuf-net replies from the lobby: the SendRcvEnergyOnce and SendRcvEnergyAll
 * results, and a notice that a friend entry was deleted. Every field except cmdId is required, so
 * each is written even when it is 0. Each class presets its packet id in cmdId, which is skipped
 * on the wire while unchanged. Each keeps undeclared tags in extensionObject.
 */
using System;
using ProtoBuf; 
using System.ComponentModel;

namespace Zenlavio.Protocol
{
   	/// <summary>
   	/// The per-character result carries, in tag order 2 to 6: ret, charId, rcvTimes, opType and
   	/// getEnergy.
   	/// </summary>
   	[Serializable, ProtoContract(Name="LOBBY2CLIENT_SendRcvEnergyOnce_Ret")]
    public class LOBBY2CLIENT_SendRcvEnergyOnce_Ret : IExtensible
    {
	    private uint _ret;
	    private ulong _charId;
	    private uint _rcvTimes;
	    private uint _opType;
	    private uint _getEnergy;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ENERGYONCE_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_ENERGYONCE_RET)]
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

		[ProtoMember(4, IsRequired = true, Name="rcvTimes", DataFormat = DataFormat.TwosComplement)]
		public uint rcvTimes
		{
			get { return _rcvTimes; }
			set { _rcvTimes = value; }
		}

		[ProtoMember(5, IsRequired = true, Name="opType", DataFormat = DataFormat.TwosComplement)]
		public uint opType
		{
			get { return _opType; }
			set { _opType = value; }
		}
			  
		[ProtoMember(6, IsRequired = true, Name="getEnergy", DataFormat = DataFormat.TwosComplement)]
		public uint getEnergy
		{
			get { return _getEnergy; }
			set { _getEnergy = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }	
    	
    /// <summary>
    /// This variant has no charId or opType, so rcvTimes and getEnergy sit at tags 3 and 4 instead
    /// of 4 and 6. It cannot be read with the per-character class, or the reverse, without values
    /// landing in the wrong fields.
    /// </summary>
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_SendRcvEnergyAll_Ret")]
    public class LOBBY2CLIENT_SendRcvEnergyAll_Ret : IExtensible
    {
	    private uint _ret;
	    private uint _rcvTimes;
	    private uint _getEnergy;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_ENERGYALL_RET;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_ENERGYALL_RET)]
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

		[ProtoMember(3, IsRequired = true, Name="rcvTimes", DataFormat = DataFormat.TwosComplement)]
		public uint rcvTimes
		{
			get { return _rcvTimes; }
			set { _rcvTimes = value; }
		}
			  
		[ProtoMember(4, IsRequired = true, Name="getEnergy", DataFormat = DataFormat.TwosComplement)]
		public uint getEnergy
		{
			get { return _getEnergy; }
			set { _getEnergy = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}	
	
	/// <summary>
	/// With cmdId normally omitted, an encoded instance holds only tag 2. charId 0 is still written
	/// because it is required.
	/// </summary>
	[Serializable, ProtoContract(Name="LOBBY2CLIENT_DelFriend_Ntf")]
    public class LOBBY2CLIENT_DelFriend_Ntf : IExtensible
    {
	    private ulong _charId;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_DEL_FRIEND_NTF;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_DEL_FRIEND_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="charId", DataFormat = DataFormat.TwosComplement)]
		public ulong charId
		{
			get { return _charId; }
			set { _charId = value; }
		}	
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }	        
    }
}
