/*
 * Holds the lobby's kick notice as a protobuf-net message with one required uint, type, at tag 2,
 * which is written even when 0. Its cmdId is preset to the kick packet id and is left off the wire
 * while unchanged.
 */
using System;
using ProtoBuf; 
using System.ComponentModel;

namespace Zenlavio.Protocol
{
    // 将玩家从大厅里踢下线
    [Serializable, ProtoContract(Name="LOBBY2CLIENT_KickNtf")]
    public class LOBBY2CLIENT_KickNtf : IExtensible
    {
	    private uint _type;
		IExtension extensionObject;
	
		private PacketDef _cmdId = PacketDef.LOBBY2CLIENT_KICK_NTF;
		[ProtoMember(1, IsRequired = false, Name="cmdId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(PacketDef.LOBBY2CLIENT_KICK_NTF)]
		public PacketDef cmdId
		{
			get { return _cmdId; }
			set { _cmdId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="type", DataFormat = DataFormat.TwosComplement)]
		public uint type
		{
			get { return _type; }
			set { _type = value; }
		}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
